using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Timers;
using XAct.Diagnostics;

namespace XAct.Diagnostics.Implementations
{
    /// <summary>
    /// Base implementation class of
    /// <see cref="ITracingService"/> and <see cref="IDiagnosticsTracingService"/>.
    /// </summary>
    public abstract partial class TracingServiceBase : ITracingService
    {
        /// <summary>
        /// May be null; every write path checks it and then silently skips tracing.
        /// </summary>
        private readonly ITraceSwitchService _traceSwitchService;

        /// <summary>
        /// Static, so the last flush time is shared by all tracing service instances in the
        /// process.
        /// </summary>
        private static DateTime _lastDateTimeReseted;
        /// <summary>
        /// Occurs <see cref="_timer"/> elapses, allowing
        /// objects requring flushing to do so.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        protected abstract void TimerElapsed(object sender, ElapsedEventArgs e);

        /// <summary>
        /// Wrappers support for <see cref="ITracingService"/>'s 
        /// <see cref="Trace"/>.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        protected abstract void WriteLine(TraceLevel traceLevel, string message);

        /// <summary>
        /// Used to flush after a burst of traces; restarted on each write by ResetFlushTimer.
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// Added to every caller-supplied offset so stack walks skip this class's own frames.
        /// </summary>
        private int baseTraceOffsetAmount;

        #region IDebugService methods

        /// <summary>
        /// Traces the specified message in a Debug build only.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void DebugTrace(TraceLevel traceLevel, string message, params object[] arguments)
        {
            // Offset 0 means the direct caller; DebugTraceInternal adds one frame for its own
            // call.
            this.DebugTraceInternal(0, traceLevel, message, arguments);
        }

        /// <summary>
        /// Traces the specified message with the style of a Debug statement (in Debug builds only of course)
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset, in case
        ///     you're wrapping this up in another method call, as you'll need
        ///     to account for the extra frame.</param>
        ///<param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void DebugTrace(int stackTraceFrameOffset, TraceLevel traceLevel, string message, params object[] arguments)
        {
            this.DebugTraceInternal(stackTraceFrameOffset, traceLevel, message, arguments);
        }

        /// <summary>
        /// Traces the exception in Debug mode only.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void DebugTraceException(TraceLevel traceLevel, Exception exception, string message, params object[] arguments)
        {
            this.DebugTraceExceptionInternal(0, traceLevel, exception, message, arguments);
        }

        /// <summary>
        /// Traces the exception in Debug mode only.
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void DebugTraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception, string message, params object[] arguments)
        {
            this.DebugTraceExceptionInternal(stackTraceFrameOffset, traceLevel, exception, message, arguments);
        }

        /// <summary>
        /// A perpetual trick to quickly add a trace line, prefixed by method signature automatically.
        /// <para>
        /// Example: 
        /// </para>
        /// <para>
        /// QuickTrace("--{0}", @"Some message  with embedded information: {0}"); 
        /// </para>
        /// <para>
        /// Output: 
        /// </para>
        /// <para>
        /// "
        /// <see cref="DefaultTracingService.SomeMethod"/>(): Some message  
        /// with embedded information: this string"
        /// </para>
        /// <para>
        /// Example: 
        /// </para>
        /// <para>
        /// <code>
        /// QuickTrace("--Use trick as__Tracing.Trace()/UnTrace()");
        /// 
        /// [...]
        /// 
        /// UnTrace();
        /// </code>
        /// </para>
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void QuickTrace(string message, params object[] arguments)
        {
            // The method name is taken from a fixed stack frame, so adding a wrapper around this
            // call shifts which method is named.
            message = this.PrefixMessageWithMethodName(message, arguments);

            // QuickTrace always uses Verbose, so it is written only when a matching switch is at
            // Verbose; the offset of 1 judges it by the switches of QuickTrace's caller, and the
            // already formatted message is passed as an argument so it is not formatted again.
            this.Trace(1, TraceLevel.Verbose, "{0}", message);
        }


        #endregion
        #region Implementation of ITracingService

        /// <summary>
        /// Trace the specified Message
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void Trace(TraceLevel traceLevel, string message, params object[] arguments)
        {
            // Null is turned into an empty string so formatting below never sees null.
            if (message.IsNullOrEmpty())
            {
                message = string.Empty;
            }

            // A message at level None never reaches a listener because ShouldTrace rejects it.
            this.WriteLineIf(this.baseTraceOffsetAmount, traceLevel, message, arguments);
            // ResetFlushTimer may run twice per write: here and after a successful WriteLine.
            this.ResetFlushTimer();
        }

        /// <summary>
        /// Trace the specified Message at the offset desired.
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        public virtual void Trace(int stackTraceFrameOffset, TraceLevel traceLevel, string message, params object[] arguments)
        {
            if (message.IsNullOrEmpty())
            {
                message = string.Empty;
            }
            // Caller offset and base offset add; for a wrapper one level deep pass 1, giving 1 +
            // baseTraceOffsetAmount.
            this.WriteLineIf(stackTraceFrameOffset + this.baseTraceOffsetAmount, traceLevel, message, arguments);

            this.ResetFlushTimer();
        }




        #endregion




        #region Private IDebugService methods

        /// <summary>
        /// Traces the specified message with the style of a Debug statement (in Debug builds only of course)
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset, in case
        ///     you're wrapping this up in another method call, as you'll need
        ///     to account for the extra frame.</param>
        ///<param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="arguments">The arguments.</param>
        [Conditional("DEBUG")]
        private void DebugTraceInternal(int stackTraceFrameOffset, TraceLevel traceLevel, string message, params object[] arguments)
        {
            // Checks only null, unlike the public paths, but the result is the same empty string.
            if (message == null)
            {
                message = string.Empty;
            }

            // The extra 1 skips the public DebugTrace frame that forwarded here.
            this.WriteLineIf(stackTraceFrameOffset + this.baseTraceOffsetAmount + 1, traceLevel, message, arguments);

            this.ResetFlushTimer();
        }

        #endregion

        #region Private ITracingService methods

        /// <summary>
        /// Occurs the <see cref="_timer"/> reset its interval count;
        /// </summary>
        private void ResetFlushTimer()
        {
            // Measures time since the last flush finished; before any flush this is far larger
            // than one second.
            double elapsedTimeSinceTraceMilliseconds = DateTime.UtcNow.Subtract(_lastDateTimeReseted).TotalMilliseconds;

            // The timer is restarted only within one second after a flush; later writes leave it
            // as is.
            if (elapsedTimeSinceTraceMilliseconds > C_FLUSH_TIMER_INTERVAL)
            {
                return;
            }

            // Stop then Start restarts the interval, delaying the next flush while traces keep
            // arriving.
            this._timer.Stop();
            this._timer.Start();
        }

        /// <summary>
        /// Occurs as the <see cref="_timer"/> elapses.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void TimerElapsedInternal(object sender, ElapsedEventArgs e)
        {
            // Subclass flush runs before the timestamp update; if it throws, the timestamp stays
            // stale.
            this.TimerElapsed(sender, e);
            // Marks when a flush happened so ResetFlushTimer can tell a fresh burst from idle
            // time.
            _lastDateTimeReseted = DateTime.UtcNow;
        }

        /// <summary>
        /// Writes the log if permitted
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="messageArguments">The message arguments.</param>
        /// <internal>
        /// http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.aspx
        /// </internal>
        private void WriteLineIf(int stackTraceFrameOffset, TraceLevel traceLevel, string message,
                                 params object[] messageArguments)
        {
            //If it's null, just don't trace and leave...
            if (this._traceSwitchService == null || !this._traceSwitchService.Enabled)
            {
                // Returning here skips the stack walk entirely when tracing is off.
                return;
            }



            //Get the type of the instance invoking the TraceSwitchService.Trace() method:
            //Is used to figure out the per-class trace switch.
            Type classInstanceType = this._traceSwitchService.ReflectionEnabled
                                     ? StackTraceExtensions.CurrentMethodDeclaringType(new StackTrace(), stackTraceFrameOffset)
                                     : null;

            // A null type here makes ShouldTrace use only the Application switch.
            this.WriteLineIf(classInstanceType, traceLevel, message, messageArguments);
        }

        /// <summary>
        /// Writes the log if permitted
        /// </summary>
        /// <param name="classInstanceType">Type of the invoking class instance.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The args.</param>
        /// <internal>
        /// http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.aspx
        /// </internal>
        private void WriteLineIf(Type classInstanceType, TraceLevel traceLevel, string message, params object[] args)
        {
            try
            {
                //If it's null, just don't trace and leave...
                if (this._traceSwitchService == null || !this._traceSwitchService.Enabled)
                {
                    return;
                }

                // Level None and a disabled service are both rejected inside ShouldTrace as well.
                if (!this._traceSwitchService.ShouldTrace(traceLevel, classInstanceType))
                {
                    return;
                }


                // Formatting happens only after the level check, so filtered messages cost no
                // string work.
                this.WriteLine(traceLevel, this.StringFormatMessage(message, args));

                this.ResetFlushTimer();
            }
            catch (Exception exception)
            {
                // Any failure in tracing is swallowed and only reported to the debugger output, so
                // tracing never throws to callers.
                Debug.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Returns a safely formatted string.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageArguments">The message arguments.</param>
        /// <returns></returns>
        private string StringFormatMessage(string message, params object[] messageArguments)
        {
            string result;
            try
            {
                // Arguments are formatted with the culture chosen by FormatStringExceptionCulture.
                result = message.FormatStringExceptionCulture(messageArguments);
            }
            catch (Exception exception)
            {
                // A bad format string such as "{1}" with one argument still yields a logged line
                // describing the failure.
                result =
                    "[ERR: string.Format() failed while building Message to Log] Msg:{0} MessageArguments:{1}, Exception:{2}".
                        FormatStringExceptionCulture(message, messageArguments, exception.Message);
            }
            return result;
        }

        /// <summary>
        /// Prefixes the message with some generic safe information.
        /// </summary>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        private string PrefixMessage(TraceLevel traceLevel, string message)
        {
            string result;

            // Empty or null messages get no prefix and are returned as an empty string.
            if (message.IsNullOrEmpty())
            {
                result = string.Empty;
            }
            else
            {
                try
                {
                    // The layout is process file name, padded level, a fixed id of 0, local time
                    // and the message, for example "app.exe Info...: 0: [03-14 09:30:00] text".
                    result =
                        "{0} {1}: {2}: [{3}] {4}".FormatStringInvariantCulture(
                            //z0) Process name
                            Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName),

                            //z1) trace level (should be 7 chars wide):
                            traceLevel.ToString().PadRight(7, '.'),

                            //z2) id
                            "0",

                            //z3) Date/Time as txt
                            DateTime.Now.ToString("MM-dd HH:mm:ss"),

                            //z4) message
                            message
                            );

                }
                catch (Exception)
                {
                    // If reading the process module fails, the bare message is used so the line is
                    // not lost.
                    result = message;
                }
            }

            return result;
        }



        /// <summary>
        /// Prefixes the message with the method signature.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageArgs">The message args.</param>
        /// <returns></returns>
        private string PrefixMessageWithMethodName(string message, params object[] messageArgs)
        {
            StackTrace stackTrace = new StackTrace();
            // Frame 1 is QuickTrace itself, so frame 2 is its caller, which may be a constructor.
            MethodBase methodInfo = stackTrace.GetFrame(2).GetMethod();
            // The message is formatted with the current culture, unlike Trace, which uses
            // FormatStringExceptionCulture.
            return methodInfo.ToStringSignature(true) + ":" +
                   StringExtensions.FormatStringCurrentCulture(message, messageArgs);
        }




        /// <summary>
        /// Traces the exception.
        /// <para>
        /// Not to be used on its own: rather, used
        /// in conjunction with WriteLine.
        /// See Debug, or AssertException and WarnException.
        /// </para>
        /// </summary>
        /// <param name="stackTraceFrameOffset">The stack trace frame offset.</param>
        /// <param name="traceLevel">Level of the trace.</param>
        /// <param name="exception">The exception.</param>
        private void TraceException(int stackTraceFrameOffset, TraceLevel traceLevel, Exception exception)
        {
            //Get the type of the instance invoking the TraceSwitchService.Trace() method:
            //Is used to figure out the per-class trace switch.
            Type classInstanceType = this._traceSwitchService != null && this._traceSwitchService.ReflectionEnabled
                                     ? StackTraceExtensions.CurrentMethodDeclaringType(new StackTrace(), stackTraceFrameOffset)
                                     : null;

            this.TraceException(classInstanceType, traceLevel, exception);
        }

        /// <summary>
        /// Traces the exception.
        /// </summary>
        /// <param name="invokingClassInstance">Type of the invoking class instance.</param>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="exception">The exception.</param>
        /// <internal>
        /// http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.aspx
        /// </internal>
        private void TraceException(Type invokingClassInstance, TraceLevel traceLevel, Exception exception)
        {
            // Counts inner exception levels written; it caps output at five messages.
            int i = 0;

            Exception currentException = exception;

            //Go through and Trace out max 5 inner names:
            while (currentException != null)
            {
                //no more than 5 levels of inner nesting. 
                if (i == 5)
                {
                    // Deeper nesting beyond five levels is dropped silently.
                    break;
                }

                //Prefix the message with the innerNesting marker:
                string innerNestingMarker = "InnerException (level:{0}): ".FormatStringInvariantCulture(i + 1);

                //Write Message:
                this.WriteLineIf(invokingClassInstance, traceLevel, "{0}", innerNestingMarker + currentException.Message);

                //Get next exception:
                currentException = currentException.InnerException;

                //Count the new one:
                i++;
            }


            // Only the outermost exception's stack trace is written, as an argument so its text is
            // kept as is; it is null, and written empty, when the exception was never thrown.
            this.WriteLineIf(invokingClassInstance, traceLevel, "{0}", exception.StackTrace);
        }

        #endregion
    }
}
