namespace XAct
{
    using System;
    using System.Timers;

    /// <summary>
    /// Extension methods to the <see cref="Timer"/> type.
    /// </summary>
    public static class TimerExtensions
    {
        /// <summary>
        /// One shared instance, so timers adjusted in quick succession don't draw from identically
        /// seeded generators.
        /// </summary>
        private static readonly Random random = new Random();


        /// <summary>
        /// To avoid multiple timers starting at the same moment in the case of a MultiInstance implementation
        /// of this, the time interval will be randomly modified to throw the polls off.
        /// <para>
        /// Up to a maximum of 25% over or under (with a maximum of +/- 1000 ms) the default polling interval
        /// <example>
        ///  min: Min(250)=>(250 - 1000) => Max(-750,0)
        ///  max: Max(250)=>(250 + 1000) => Max(1250,500)
        /// </example>
        /// <example>
        ///  min: Min(800)=>(800 - 200) => Max(600,500)
        ///  max: Max(800)=>(800 + 200) => Max(1000,1500)
        /// </example>
        /// <example>
        ///  min: Min(1250)=>(1250 - 1000) => Max(250,500)
        ///  max: Max(1250)=>(1250 + 1000) => Max(2250,1500)
        /// </example>
        /// </para>
        /// </summary>
        /// <param name="timer">The timer.</param>
        /// <param name="pollInterval">The requested poll interval (in ms).</param>
        public static void AddRandonmessToTimerInterval(this Timer timer, int pollInterval)
        {
            // The random step is applied to the timer's current Interval, not to pollInterval, and
            // is then clamped around pollInterval.
            double thisPollInterval = timer.Interval;

            // The maximum shift is a quarter of the requested interval, capped at 1000 ms: 800
            // gives 200, and 8000 gives 2000, which is capped to 1000.
            int iRandWithMaxAdjust = pollInterval/4;

            if (iRandWithMaxAdjust > 1000)
            {
                iRandWithMaxAdjust = 1000;
            }
            // Next(2) gives 0 or 1, which picks whether to shorten or lengthen.
            int rand = random.Next(2);

            // Next(n) returns 0 to n-1. A pollInterval below 4 gives n = 0 and no shift. A
            // negative pollInterval makes Next throw.
            int iRandAdjust = random.Next(iRandWithMaxAdjust);
            thisPollInterval += (rand == 0) ? -iRandAdjust : iRandAdjust;

            // Example: current 1000, poll 800, shift +150 gives 1150, which is clamped to 800 +
            // 200 = 1000.
            if (thisPollInterval > (pollInterval + iRandWithMaxAdjust))
            {
                thisPollInterval = (pollInterval + iRandWithMaxAdjust);
            }
            if (thisPollInterval < (pollInterval - iRandWithMaxAdjust))
            {
                thisPollInterval = (pollInterval - iRandWithMaxAdjust);
            }

            // Timer.Interval must be positive. A pollInterval of 0 clamps the result to 0, and
            // setting that throws ArgumentException.
            timer.Interval = thisPollInterval;
        }
    }
}
