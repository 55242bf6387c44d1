using System;
using System.Diagnostics;
using System.Timers;

namespace XAct.Diagnostics.Implementations
{
    public abstract partial class TracingServiceBase
    {
        /// <summary>
        /// The frames between the stack walk in WriteLineIf and the caller of a public method:
        /// WriteLineIf itself, then the public method.
        /// </summary>
        private const int C_BASE_TRACE_OFFSET_AMOUNT = 2;

        /// <summary>
        /// The interval (in ms) of the flush timer.
        /// </summary>
        private const double C_FLUSH_TIMER_INTERVAL = 1000;

        /// <summary>
        /// Initializes a new instance of the <see cref="TracingServiceBase"/> class,
        /// and starts the flush timer.
        /// </summary>
        /// <param name="traceSwitchService">The trace switch service.</param>
        protected TracingServiceBase(ITraceSwitchService traceSwitchService)
        {
            this._traceSwitchService = traceSwitchService;
            this.baseTraceOffsetAmount = C_BASE_TRACE_OFFSET_AMOUNT;

            this._timer = new Timer(C_FLUSH_TIMER_INTERVAL);
            this._timer.Elapsed += this.TimerElapsedInternal;
            this._timer.Start();
        }

        /// <summary>
        /// Traces the message, then the exception and its inner exceptions.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="messageArguments">The message arguments.</param>
        public virtual void TraceException(TraceLevel traceLevel, Exception exception, string message, params object[] messageArguments)
        {
            if (message.IsNullOrEmpty())
            {
                message = string.Empty;
            }
            this.WriteLineIf(this.baseTraceOffsetAmount, traceLevel, message, messageArguments);
            this.TraceException(this.baseTraceOffsetAmount, traceLevel, exception);

            this.ResetFlushTimer();
        }

        /// <summary>
        /// Traces the message, then the exception and its inner exceptions,
        /// for a caller the offset's number of frames further up.
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="messageArguments">The message arguments.</param>
        public virtual void TraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception, string message, params object[] messageArguments)
        {
            if (message.IsNullOrEmpty())
            {
                message = string.Empty;
            }
            this.WriteLineIf(stackTraceFrameOffset + this.baseTraceOffsetAmount, traceLevel, message, messageArguments);
            this.TraceException(stackTraceFrameOffset + this.baseTraceOffsetAmount, traceLevel, exception);

            this.ResetFlushTimer();
        }

        /// <summary>
        /// Traces the message and the exception with the style of a Debug statement (in Debug builds only of course)
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        [Conditional("DEBUG")]
        private void DebugTraceExceptionInternal(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception, string message, params object[] arguments)
        {
            if (message == null)
            {
                message = string.Empty;
            }

            // The extra 1 skips the public DebugTraceException frame that forwarded here.
            this.WriteLineIf(stackTraceFrameOffset + this.baseTraceOffsetAmount + 1, traceLevel, message, arguments);
            this.TraceException(stackTraceFrameOffset + this.baseTraceOffsetAmount + 1, traceLevel, exception);

            this.ResetFlushTimer();
        }
    }
}
