namespace XAct.Services
{
    using System;

    /// <summary>
    /// Marks a class as the default implementation of a contract,
    /// for the <see cref="DependencyResolver"/> to build when the contract is asked for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DefaultBindingImplementationAttribute : Attribute
    {
        /// <summary>
        /// Gets the contract the class is bound to.
        /// </summary>
        public Type InterfaceType { get; private set; }

        /// <summary>
        /// Gets how long a built instance is kept.
        /// </summary>
        public BindingLifetimeType BindingLifetimeType { get; private set; }

        /// <summary>
        /// Gets the precedence of this binding over others of the same contract.
        /// </summary>
        public Priority Priority { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultBindingImplementationAttribute"/> class.
        /// </summary>
        /// <param name="interfaceType">The contract the class is bound to.</param>
        /// <param name="bindingLifetimeType">How long a built instance is kept.</param>
        /// <param name="priority">The precedence of this binding.</param>
        public DefaultBindingImplementationAttribute(Type interfaceType, BindingLifetimeType bindingLifetimeType = BindingLifetimeType.Undefined, Priority priority = Priority.Normal)
        {
            this.InterfaceType = interfaceType;
            this.BindingLifetimeType = bindingLifetimeType;
            this.Priority = priority;
        }
    }
}
