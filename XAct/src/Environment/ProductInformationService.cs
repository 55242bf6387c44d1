namespace XAct.Environment
{
    using System.Reflection;
    using XAct.Services;

    /// <summary>
    /// Implementation of <see cref="IProductInformationService"/> that reads the
    /// attributes of the application's assembly (the entry assembly, else this one).
    /// </summary>
    [DefaultBindingImplementation(typeof(IProductInformationService), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable */)]
    public class ProductInformationService : IProductInformationService
    {
        private static Assembly ApplicationAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? typeof(ProductInformationService).Assembly; }
        }

        /// <summary>
        /// Gets the name of the product: the assembly's product attribute, else its name.
        /// </summary>
        public string ProductName(ProductInformationType productInformationType)
        {
            AssemblyProductAttribute attribute = ApplicationAssembly.GetCustomAttribute<AssemblyProductAttribute>();
            return (attribute != null) && !attribute.Product.IsNullOrEmpty()
                       ? attribute.Product
                       : ApplicationAssembly.GetName().Name;
        }

        /// <summary>
        /// Gets the name of the company: the assembly's company attribute, else empty.
        /// </summary>
        public string CompanyName(ProductInformationType productInformationType)
        {
            AssemblyCompanyAttribute attribute = ApplicationAssembly.GetCustomAttribute<AssemblyCompanyAttribute>();
            return (attribute != null) ? attribute.Company ?? string.Empty : string.Empty;
        }
    }
}
