namespace XAct.Environment
{
    /// <summary>
    /// The form in which product information is wanted.
    /// </summary>
    public enum ProductInformationType
    {
        /// <summary>
        /// As given with the application's semantic version.
        /// </summary>
        SemanticVersion
    }
}
