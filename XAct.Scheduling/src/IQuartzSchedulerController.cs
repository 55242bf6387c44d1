namespace XAct.Scheduling
{
    /// <summary>
    /// Contract for the <see cref="ISchedulerController"/> on Quartz,
    /// whose inner item is the Quartz IScheduler.
    /// </summary>
    public interface IQuartzSchedulerController : ISchedulerController, IHasInnerItemReadOnly
    {
    }
}
