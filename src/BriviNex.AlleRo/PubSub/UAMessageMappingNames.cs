#region Using Directives

using System.Runtime.InteropServices;

#endregion

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Holds the constant strings with names of different PubSub transport message mappings.
    /// </summary>
    [ComVisible(false)]
// ReSharper disable InconsistentNaming
    public static class UAMessageMappingNames
// ReSharper restore InconsistentNaming
    {
        #region Constants

        /// <summary>
        /// Name of the "Json" transport message mapping.
        /// </summary>
        public const string Json = "Json";

        /// <summary>
        /// Name of the "Uadp" transport message mapping.
        /// </summary>
        public const string Uadp = "Uadp";

        #endregion
    }
}
