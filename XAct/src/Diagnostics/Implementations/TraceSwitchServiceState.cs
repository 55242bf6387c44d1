using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using XAct.Diagnostics.SharedState;
using XAct.Services;

namespace XAct.Diagnostics.Implementations
{
    /// <summary>
    /// Our implementation of:
    /// <para>
    /// A dictionary indexed by the name of the 
    /// switch, containing <see cref="TraceSwitch"/> instances.
    /// </para>
    /// <para>
    /// Stored in SharedState, as the embedded TraceSwitches
    /// need to be static.
    /// </para>
    /// </summary>
    [ComVisible(false)]
	[DefaultBindingImplementation(typeof(ITraceSwitchServiceState), BindingLifetimeType.Singleton, Priority.Low)]

	public class TraceSwitchServiceState : 
        Dictionary<string, TraceSwitch>,
        ITraceSwitchServiceState
	{

	}
}
