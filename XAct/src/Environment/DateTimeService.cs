namespace XAct.Environment
{
    using System;
    using XAct.Services;

    /// <summary>
    /// Implementation of <see cref="IDateTimeService"/> that reads the system clock.
    /// </summary>
    [DefaultBindingImplementation(typeof(IDateTimeService), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable */)]
    public class DateTimeService : IDateTimeService
    {
        /// <summary>
        /// Gets the current date and time, in UTC.
        /// </summary>
        public DateTime NowUTC { get { return DateTime.UtcNow; } }
    }
}
