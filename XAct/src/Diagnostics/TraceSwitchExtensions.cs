namespace XAct.Diagnostics
{
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Extensions to the <see cref="TraceSwitch"/>
    /// </summary>
    public static class TraceSwitchExtensions
    {
        /// <summary>
        /// Gets the max.
        /// </summary>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="traceSwitchs">The trace switchs.</param>
        /// <returns></returns>
        public static TraceLevel Max(this TraceSwitch traceSwitch, params TraceSwitch[] traceSwitchs)
        {

            byte tsLevel = (byte)traceSwitch.Level;
            byte maxSwitch = (byte)traceSwitchs.Select(ts => ts.Level).DefaultIfEmpty(traceSwitch.Level).Max();

            byte eff = System.Math.Max(tsLevel, maxSwitch);

            return (TraceLevel)eff;
        }


        /// <summary>
        /// Gets the effective trace level.
        /// </summary>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="traceSwitchs">The trace switchs.</param>
        /// <returns></returns>
        public static TraceLevel Min(this TraceSwitch traceSwitch, params TraceSwitch[] traceSwitchs)
        {

            byte tsLevel = (byte) traceSwitch.Level;
            byte minSwitch = (byte)traceSwitchs.Select(ts => ts.Level).DefaultIfEmpty(traceSwitch.Level).Min();

            byte eff = System.Math.Min(tsLevel, minSwitch);

            return (TraceLevel)eff;
        }


        /// <summary>
        /// Shoulds the trace.
        /// </summary>
        /// <param name="traceSwitch">The trace switch.</param>
        /// <param name="messsageTraceLevel">The messsage trace level.</param>
        /// <returns></returns>
        public static bool ShouldTrace(this TraceSwitch traceSwitch, TraceLevel messsageTraceLevel)
        {
            return messsageTraceLevel <= traceSwitch.Level;
        }
    }
}
