/*
 * Swallows all trace output. WriteLine writes nothing, and each trace, debug and exception
 * overload below has an empty body, so none of the base class's work runs: no switch lookup, no
 * stack walk, no message formatting and no flush timer reset. TimerElapsed is also empty, so a
 * timer tick flushes nothing. The constructor still needs a trace switch service, because the base
 * constructor takes one.
 */
using System;
using System.Timers;
using XAct.Diagnostics;


namespace XAct.Diagnostics.Implementations
{
    /// <summary>
    /// <see cref="ITracingService"/> implementation that doesn't
    /// actually do anything.
    /// </summary>
    public class NullTracingService : TracingServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NullTracingService"/> class.
        /// </summary>
        /// <param name="traceSwitchService">The trace switch service.</param>
        public NullTracingService(ITraceSwitchService traceSwitchService)
            : base(traceSwitchService)
        {
        }

        #region Overrides of TracingServiceBase

        /// <summary>
        /// Write the log line if the traceLevel is supported.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        protected override void WriteLine(TraceLevel traceLevel, string message)
        {
            //Nothing to do...
        }

        #endregion


        /// <summary>
        /// Empty, so the frame offset is never used and no stack trace is taken.
        /// </summary>
        public override void DebugTrace(int stackTraceFrameOffset, TraceLevel traceLevel, string message,
                                        params object[] arguments)
        {
        }

        public override void DebugTrace(TraceLevel traceLevel, string message, params object[] arguments)
        {
        }

        /// <summary>
        /// Exceptions passed here are dropped, with no walk of their inner exceptions and no stack
        /// trace.
        /// </summary>
        public override void DebugTraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception,
                                                 string message, params object[] arguments)
        {
        }

        public override void DebugTraceException(TraceLevel traceLevel, Exception exception, string message,
                                                 params object[] arguments)
        {
        }

        /// <summary>
        /// Skipping the base body also skips the stack-frame lookup and signature formatting that
        /// QuickTrace would do before it traces.
        /// </summary>
        public override void QuickTrace(string message, params object[] arguments)
        {
        }

        /// <summary>
        /// Nothing is buffered, so there is nothing to flush when the timer fires.
        /// </summary>
        protected override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Both Trace overloads return at once, so a null or empty message needs no handling here.
        /// </summary>
        public override void Trace(int stackTraceFrameOffset, TraceLevel traceLevel, string message, params object[] arguments)
        {
        }

        public override void Trace(TraceLevel traceLevel, string message, params object[] arguments)
        {
        }

        /// <summary>
        /// The exception, message and arguments are all ignored.
        /// </summary>
        public override void TraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception,
                                            string message, params object[] messageArguments)
        {
        }

        public override void TraceException(TraceLevel traceLevel, Exception exception, string message,
                                                 params object[] messageArguments)
        {
        }

    }
}
