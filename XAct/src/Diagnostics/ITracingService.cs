namespace XAct.Diagnostics
{
    using System;

    /// <summary>
    /// Contract for a service that traces messages and exceptions,
    /// when the trace switches allow their level.
    /// </summary>
    public interface ITracingService
    {
        /// <summary>
        /// Traces the message.
        /// </summary>
        void Trace(TraceLevel traceLevel, string message, params object[] arguments);

        /// <summary>
        /// Traces the message, for a caller the offset's number of frames further up.
        /// </summary>
        void Trace(int stackTraceFrameOffset, TraceLevel traceLevel, string message, params object[] arguments);

        /// <summary>
        /// Traces the message, then the exception and its inner exceptions.
        /// </summary>
        void TraceException(TraceLevel traceLevel, Exception exception, string message, params object[] messageArguments);

        /// <summary>
        /// Traces the message, then the exception and its inner exceptions,
        /// for a caller the offset's number of frames further up.
        /// </summary>
        void TraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception, string message, params object[] messageArguments);

        /// <summary>
        /// Traces the message in a Debug build only.
        /// </summary>
        void DebugTrace(TraceLevel traceLevel, string message, params object[] arguments);

        /// <summary>
        /// Traces the message in a Debug build only, for a caller the offset's number of frames further up.
        /// </summary>
        void DebugTrace(int stackTraceFrameOffset, TraceLevel traceLevel, string message, params object[] arguments);

        /// <summary>
        /// Traces the message and the exception in a Debug build only.
        /// </summary>
        void DebugTraceException(TraceLevel traceLevel, Exception exception, string message, params object[] arguments);

        /// <summary>
        /// Traces the message and the exception in a Debug build only,
        /// for a caller the offset's number of frames further up.
        /// </summary>
        void DebugTraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception, string message, params object[] arguments);

        /// <summary>
        /// Traces the message at Verbose level, prefixed with the calling method's signature.
        /// </summary>
        void QuickTrace(string message, params object[] arguments);
    }
}
