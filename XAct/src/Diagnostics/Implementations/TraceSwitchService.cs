using System;
using System.Diagnostics;
using System.Reflection;
using XAct.Diagnostics.SharedState;
using XAct.Services;

namespace XAct.Diagnostics.Implementations
{
    /// <summary>
    /// Low priority lets another ITraceSwitchService binding replace this one.
    /// </summary>
    [DefaultBindingImplementation(typeof(ITraceSwitchService), BindingLifetimeType.Undefined, Priority.Low /* OK: Overridable */)]
    public class TraceSwitchService : ITraceSwitchService
    {
        /// <summary>
        /// Name of the switch consulted for every trace, and the only one used when the caller type
        /// is unknown.
        /// </summary>
        public const string ApplicationTraceSwitchName = "Application";

        /// <summary>
        /// Shared by name across lookups; with caching on, the first switch created for a name
        /// wins.
        /// </summary>
        private readonly ITraceSwitchServiceState _traceSwitchCache;
        private readonly ITraceSwitchServiceConfiguration _traceSwitchServiceConfiguration;

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public ITraceSwitchServiceConfiguration Configuration { get { return this._traceSwitchServiceConfiguration; } }

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>
        /// The enabled.
        /// </value>
        public bool Enabled { get { return this._traceSwitchServiceConfiguration.Enabled; } set { this._traceSwitchServiceConfiguration.Enabled = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [reflection enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [reflection enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ReflectionEnabled { get { return this._traceSwitchServiceConfiguration.ReflectionEnabled; } set { this._traceSwitchServiceConfiguration.ReflectionEnabled = value; } }

        /// <summary>
        /// Gets or sets the default  <see cref="TraceLevel"/>.
        /// </summary>
        /// <value>
        /// The default  <see cref="TraceLevel"/>.
        /// </value>
        public TraceLevel DefaultTraceLevel { get { return this._traceSwitchServiceConfiguration.DefaultTraceLevel; } set { this._traceSwitchServiceConfiguration.DefaultTraceLevel = value; } }




        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="TraceSwitchService"/> class.
        /// </summary>
        /// <param name="traceSwitchCache">The trace switch cache.</param>
        /// <param name="traceSwitchServiceConfiguration">The trace switch service configuration.</param>
        public TraceSwitchService(ITraceSwitchServiceState  traceSwitchCache, ITraceSwitchServiceConfiguration traceSwitchServiceConfiguration)
        {
            // Both dependencies are stored without null checks; null fails on first use.
            this._traceSwitchCache = traceSwitchCache;
            this._traceSwitchServiceConfiguration = traceSwitchServiceConfiguration;
        }




        #region Implementation of ITraceSwitchService

        /// <summary>
        /// Gets the <see cref="TraceSwitch" /> with the specified trace switch name.
        /// </summary>
        /// <value></value>
        public TraceSwitch this[string traceSwitchName]
        {
            get
            {
                // The indexer uses the per-type default level, not the application default, for
                // names not yet cached.
                return this.GetNamedTraceSwitch(traceSwitchName,this._traceSwitchServiceConfiguration.DefaultTraceLevel);
            }
        }

        /// <summary>
        /// Gets a named instance of a <see cref="TraceSwitch"/>.
        /// <para>
        /// The value of the TraceLevel as per configuration is 
        /// resolved here.
        /// </para>
        /// </summary>
        /// <param name="traceSwitchName">Name of the trace switch.</param>
        /// <param name="defaultTraceLevel">The default trace level.</param>
        /// <returns></returns>
        public TraceSwitch GetNamedTraceSwitch(string traceSwitchName, TraceLevel defaultTraceLevel)
        {
            TraceSwitch traceSwitch;

            // A missing name leaves traceSwitch null, which triggers creation below.
            this._traceSwitchCache.TryGetValue(traceSwitchName, out traceSwitch);

            if (traceSwitch == null)
            {
                // The level string is only used if no configured level for this name exists; a
                // configured switch level overrides it. It is System.Diagnostics' name of the
                // level (None is Off there).
                traceSwitch = new TraceSwitch(traceSwitchName, string.Empty, ((System.Diagnostics.TraceLevel)defaultTraceLevel).ToString());
                // With caching off, a new switch is built on every lookup and each reads
                // configuration again.
                if (this._traceSwitchServiceConfiguration.CacheTraceSwitches)
                {
                    // Indexer assignment overwrites rather than throwing, so concurrent creation
                    // of the same name is tolerated, though the dictionary itself is not
                    // thread-safe.
                    this._traceSwitchCache[traceSwitchName] = traceSwitch;
                }
            }

            return traceSwitch;
        }

        /// <summary>
        /// Gets the default application <see cref="TraceSwitch"/>.
        /// </summary>
        /// <returns></returns>
        public TraceSwitch GetApplicationTraceSwitch()
        {
            // The application switch defaults to Warning, unlike type and assembly switches.
            return this.GetNamedTraceSwitch(ApplicationTraceSwitchName, this._traceSwitchServiceConfiguration.DefaultApplicationTraceLevel);
        }

        /// <summary>
        /// Determines whether the system is configured to to trace specific traceLevel 
        /// called from a method in the specified Type.
        /// </summary>
        /// <remarks>
        /// The ultimate choice of whether to call trace is made based on the configuration options
        /// as stored inside the TraceSwitch instances.
        /// </remarks>
        /// <param name="traceLevel">The trace level.</param>
        /// <param name="classInstanceType">Type of the invoking class instance.</param>
        /// <returns>
        /// 	<c>true</c> if it [should trace] the specified trace level; otherwise, <c>false</c>.
        /// </returns>
        public bool ShouldTrace(TraceLevel traceLevel, Type classInstanceType)
        {
            // None is never traced, even if a switch is set to Verbose.
            if (traceLevel == TraceLevel.None)
            {
                return false;
            }

            // Checked again here so direct callers of ShouldTrace also honour the flag.
            if (!this.Enabled)
            {
                return false;
            }

            // Fetched before the type check because both branches use it.
            TraceSwitch applicationTraceSwitch = this.GetApplicationTraceSwitch();

            //Maybe we're asking without paraeters
            if (classInstanceType == null)
            {
                // TraceLevel values grow with verbosity, so a switch at Warning allows Warning and
                // Error.
                return (int)applicationTraceSwitch.Level >= (int)traceLevel;
            }

            //Get TraceSource based on invoking type.
            //This will either use the Configuration named by the type,
            //in-der-in-der-hee case to fail miserably if there is no mathcing in an given app.config/web.config...
            //So first do the CurrentAssembly one.
            TraceSwitch typeTraceSwitch = this.GetTraceSwitchByType(classInstanceType);


            //Check assembly the type belongs to:
            TraceSwitch assemblyTraceSwitch = this.GetAssemblyTraceSwitch(classInstanceType.Assembly);

            // The most permissive of the type, application and assembly switches wins; with type
            // None, application Warning and assembly Info, Info is allowed.
            var runtimeTraceLevel = (TraceLevel)XAct.Diagnostics.TraceSwitchExtensions.Max(typeTraceSwitch, applicationTraceSwitch, assemblyTraceSwitch);

            // The max TraceLevel from the 3 candidates.
            return runtimeTraceLevel >= traceLevel;
        }

        /// <summary>
        /// Finds the <see cref="TraceSwitch"/> with the name of the 
        /// current assembly.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns></returns>
        public TraceSwitch GetAssemblyTraceSwitch(Assembly assembly)
        {
            //Use the name of the DLL as a TraceSource identifier.

            string traceSwitchName = assembly.GetName().Name;

            // Assembly switches are keyed by simple assembly name, so two types in one assembly
            // share it.
            return this.GetNamedTraceSwitch(traceSwitchName, this.DefaultTraceLevel);
        }

        /// <summary>
        /// Gets the trace switch based on the calling type (could be a Class, could be wrapped up in an extension method, 
        /// which is why we do the stackTraceFrameOffset(.
        /// <para>
        /// The first instance is the one invoking the
        /// method directly, but because you may also use this from
        /// extensions methods, for example, it helps to be able
        /// to set an offset.
        /// </para>
        /// </summary>
        /// <returns></returns>
        public TraceSwitch GetTraceSwitch(int stackTraceFrameOffset)
        {
            try
            {
                // Offset 0 is this method's own frame, so callers must pass at least 1 for their
                // own type; an offset past the stack makes GetFrame return null and throws here.
                Type instanceType = new StackTrace().GetFrame(stackTraceFrameOffset).GetMethod().DeclaringType;

                return this.GetTraceSwitchByType(instanceType);

            }
            catch (Exception exception)
            {
                // Failures only go to debug output and the method returns null.
                Debug.WriteLine(exception.Message);    
            }
            // A null result here differs from GetTraceSwitchByType, which falls back to the
            // Application switch.
            return null;
        }

        /// <summary>
        /// Gets the trace switch for this invokingInstanceType.
        /// </summary>
        /// <param name="instanceType">Type of the invoking class instance.</param>
        /// <returns></returns>
        public TraceSwitch GetTraceSwitchByType(Type instanceType)
        {
            // A null type maps to the Application switch instead of a type-named one.
            if (instanceType == null)
            {
                return this.GetApplicationTraceSwitch();
            }


            //IT'LL ALWAYS USE FULLNAME
            string typeName = instanceType.FullName;

            // FullName is null for open generic parameters; the assert fires only in Debug builds.
            Debug.Assert(typeName != null);
            // Switches are named by full type name, so config entries must use the
            // namespace-qualified name.
            return this.GetNamedTraceSwitch(typeName, this._traceSwitchServiceConfiguration.DefaultTraceLevel);
        }

        #endregion
    }
}
