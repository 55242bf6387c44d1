namespace XAct
{
    /// <summary>
    /// Contract for an object that can be executed without arguments.
    /// </summary>
    public interface IHasExecutableAction
    {
        /// <summary>
        /// Executes the action.
        /// </summary>
        void Execute();
    }
}
