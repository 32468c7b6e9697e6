namespace BriviNex.BaseLib.ComInterop.Database
{
    /// <summary>
    /// Names of registry keys used in COM class registration.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The name of the key under the classes root that holds the COM class registrations.
        /// </summary>
        internal const string ClsidRegistryKeyName = "CLSID";
    }
}
