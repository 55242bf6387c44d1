using XAct.Services;
using XAct.Diagnostics.Implementations;

namespace XAct.Diagnostics.Implementations
{
    /// <summary>
    /// The default implementation of the 
    /// <see cref="ITracingService"/> service.
    /// <para>
    /// It depends on the <see cref="ITraceSwitchService"/> 
    /// to do the logging.
    /// </para>
    /// </summary>
    [DefaultBindingImplementation(typeof(ITracingService), BindingLifetimeType.Undefined, Priority.VeryLow /* OK: Overridable*/ )]
    public class DefaultTracingService : SystemDiagnosticsTracingService 
    {
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="DefaultTracingService"/> class.
        /// </summary>
        /// <param name="traceSwitchService">The trace switch service.</param>
        public DefaultTracingService(ITraceSwitchService traceSwitchService):base(traceSwitchService)
        {
        }
    }
}
