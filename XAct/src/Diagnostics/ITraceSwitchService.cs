namespace XAct.Diagnostics
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Contract for a service that finds the trace switches which decide whether a message is traced.
    /// </summary>
    public interface ITraceSwitchService
    {
        /// <summary>
        /// Gets the configuration.
        /// </summary>
        ITraceSwitchServiceConfiguration Configuration { get; }

        /// <summary>
        /// Gets or sets a value indicating whether tracing is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the caller's type and assembly switches are consulted.
        /// </summary>
        bool ReflectionEnabled { get; set; }

        /// <summary>
        /// Gets or sets the default level of type and assembly switches.
        /// </summary>
        TraceLevel DefaultTraceLevel { get; set; }

        /// <summary>
        /// Gets the switch with the specified name.
        /// </summary>
        System.Diagnostics.TraceSwitch this[string traceSwitchName] { get; }

        /// <summary>
        /// Gets the switch with the specified name, created at the default level if new.
        /// </summary>
        System.Diagnostics.TraceSwitch GetNamedTraceSwitch(string traceSwitchName, TraceLevel defaultTraceLevel);

        /// <summary>
        /// Gets the application's switch.
        /// </summary>
        System.Diagnostics.TraceSwitch GetApplicationTraceSwitch();

        /// <summary>
        /// Determines whether a message of the level, from the type, is traced.
        /// </summary>
        bool ShouldTrace(TraceLevel traceLevel, Type classInstanceType);

        /// <summary>
        /// Gets the switch of the assembly.
        /// </summary>
        System.Diagnostics.TraceSwitch GetAssemblyTraceSwitch(Assembly assembly);

        /// <summary>
        /// Gets the switch of the type of the method at the stack frame offset.
        /// </summary>
        System.Diagnostics.TraceSwitch GetTraceSwitch(int stackTraceFrameOffset);

        /// <summary>
        /// Gets the switch of the type.
        /// </summary>
        System.Diagnostics.TraceSwitch GetTraceSwitchByType(Type instanceType);
    }
}
