/*
 * Maps a TraceLevel onto the TraceEventType of the same severity, so that a level-based setting
 * can drive event-type based tracing.
 */
namespace XAct.Diagnostics
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Extension methods to <see cref="TraceLevel"/>
    /// </summary>
    public static class TraceLevelExtensions
    {
        /// <summary>
        /// Translates this TraceLevel to equivalent TraceEventType.
        /// </summary>
        /// <param name="traceLevel"></param>
        /// <returns></returns>
        public static TraceEventType ToTraceEventType(this TraceLevel traceLevel)
        {
            switch (traceLevel)
            {
                case TraceLevel.Error:
                    return TraceEventType.Error;
                case TraceLevel.Warning:
                    return TraceEventType.Warning;
                case TraceLevel.Info:
                    return TraceEventType.Information;
                case TraceLevel.Verbose:
                    return TraceEventType.Verbose;
                // Off means no tracing at all, so it has no event type and is rejected rather than
                // mapped.
                case TraceLevel.Off:
                    throw new ArgumentOutOfRangeException("traceLevel");
                // Any value outside the named members, such as one cast from an int, falls back to
                // the most detailed type, Verbose.
                default:
                    return TraceEventType.Verbose;
            }
        }
    }
}
