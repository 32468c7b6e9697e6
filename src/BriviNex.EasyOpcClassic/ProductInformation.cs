namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Information about the product that attribute arguments (tester and instance type names) are built from.
    /// </summary>
    internal static class ProductInformation
    {
        /// <summary>
        /// The product (assembly) version.
        /// </summary>
        public const string Version = "5.84.374.1";
    }
}
