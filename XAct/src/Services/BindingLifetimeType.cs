namespace XAct.Services
{
    /// <summary>
    /// How long an instance built for a binding is kept by the <see cref="DependencyResolver"/>.
    /// </summary>
    public enum BindingLifetimeType
    {
        /// <summary>
        /// Not kept: a new instance is built on every request.
        /// </summary>
        Undefined,

        /// <summary>
        /// One instance of the bound class.
        /// </summary>
        Singleton,

        /// <summary>
        /// One instance of the bound class per application domain.
        /// </summary>
        SingletonPerDomain,

        /// <summary>
        /// One instance per web request; outside a web request, one instance of the bound class.
        /// </summary>
        SingletonPerWebRequestScope
    }
}
