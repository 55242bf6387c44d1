namespace XAct.Environment
{
    using System;

    /// <summary>
    /// Contract for a service that tells the time.
    /// </summary>
    public interface IDateTimeService
    {
        /// <summary>
        /// Gets the current date and time, in UTC.
        /// </summary>
        DateTime NowUTC { get; }
    }
}
