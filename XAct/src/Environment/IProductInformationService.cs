namespace XAct.Environment
{
    /// <summary>
    /// Contract for a service that describes the application's product.
    /// </summary>
    public interface IProductInformationService
    {
        /// <summary>
        /// Gets the name of the product.
        /// </summary>
        string ProductName(ProductInformationType productInformationType);

        /// <summary>
        /// Gets the name of the company.
        /// </summary>
        string CompanyName(ProductInformationType productInformationType);
    }
}
