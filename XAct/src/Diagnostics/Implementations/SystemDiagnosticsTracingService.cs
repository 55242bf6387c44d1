using System.Diagnostics;
using System.Timers;

namespace XAct.Diagnostics.Implementations
{
    // http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.aspx


    //http://msdn.microsoft.com/en-us/library/system.diagnostics.traceevent.traceeventtype.aspx
    //http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.traceevent.aspx
    //http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.traceinformation.aspx
    //http://msdn.microsoft.com/en-us/library/system.diagnostics.tracesource.tracedata.aspx

    //http://stackoverflow.com/questions/2982607/log-file-per-thread
    //http://stackoverflow.com/questions/1871237/simultaneously-output-single-debug-trace-to-multiple-listeners


    //http://msdn.microsoft.com/en-us/library/system.runtime.compilerservices.methodimploptions.aspx



    /// <summary>
    /// Implementation of <see cref="ITracingService"/> 
    /// and <see cref="IDiagnosticsTracingService"/>
    /// that allows tracing events to
    /// be written out via System.Diagnostics 
    /// listeners.
    /// </summary>
    /// <internal>
    /// Diagnostics.TraceSwitch uses Web.config section to define settings.
    /// https://stackoverflow.com/questions/1081716/how-can-i-programmatically-access-my-loggingconfiguration-in-the-web-config
    /// </internal>
    public class SystemDiagnosticsTracingService : TracingServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDiagnosticsTracingService"/> class.
        /// </summary>
        /// <param name="traceSwitchService">The trace switch service.</param>
        public SystemDiagnosticsTracingService(ITraceSwitchService traceSwitchService) : base(traceSwitchService)
        {
        }

        /// <summary>
        /// Level None and any other value not listed write nothing.
        /// </summary>
        protected override void WriteLine(TraceLevel traceLevel, string message)
        {
            switch (traceLevel)
            {
                case TraceLevel.Verbose:
                    // Verbose goes through WriteLine, so it carries no event type and listeners
                    // cannot filter it by severity.
                    System.Diagnostics.Trace.WriteLine(message);
                    break;
                case TraceLevel.Info:
                    System.Diagnostics.Trace.TraceInformation(message);
                    break;
                case TraceLevel.Warning:
                    System.Diagnostics.Trace.TraceWarning(message);
                    break;
                case TraceLevel.Error:
                    System.Diagnostics.Trace.TraceError(message);
                    break;
            }
        }


        /// <summary>
        /// Occurs the <see cref="_timer"/> has elapsed. Flushes any custom listeners.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        protected override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Flushes every listener in Trace.Listeners, not only those this service writes to.
            System.Diagnostics.Trace.Flush(); //No hurt in getting a bit of a flush in!
        }
    }
}
