namespace XAct.Diagnostics.SharedState
{
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Contract for the shared cache of <see cref="TraceSwitch"/>es, by switch name.
    /// </summary>
    public interface ITraceSwitchServiceState : IDictionary<string, TraceSwitch>
    {
    }
}
