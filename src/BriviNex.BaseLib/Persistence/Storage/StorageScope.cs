using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Persistence.Storage
{
    /// <summary>
    /// Defines the storage scope.
    /// </summary>
    /// <remarks>
    /// Individual storage providers may recognize more members in derived declarations. They should use object values
    /// greater than 1000.
    ///
    /// Storage providers may handle unknown enumeration members by possibly throwing an exception. They should not
    /// treat unknown members as "unspecified".
    /// </remarks>
    [ComVisible(false)]
    public enum StorageScope
    {
        /// <summary>
        /// Only Default is defined here. Providers that add their own scopes use values above 1000
        /// so they do not clash with base values.
        /// </summary>
        Default = 0
    }
}
