using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities
{
    /// <summary>
    /// A collection of utility methods related to PubSub configuration management.
    /// </summary>
    [ComVisible(false)]
    public static class UAPubSubConfigurationUtilities
    {
        /// <summary>
        /// Makes a unique string representing the folder path supplied.
        /// </summary>
        /// <param name="dataSetFolderPath">Path to the folder (array of strings).</param>
        /// <returns>Unique string representing the folder path specified by <paramref name="dataSetFolderPath"/>.</returns>
        [NotNull]
        public static string MakeDataSetFolderPathString([NotNull] IEnumerable<string> dataSetFolderPath)
        {
            // A leading slash is always added. For example, segments "A" and "B" give "/A/B", and
            // an empty sequence gives "/". Null elements are rejected rather than joined as empty
            // text.
            return "/" + string.Join("/", Always.PassThroughAllNonNull(dataSetFolderPath, nameof(dataSetFolderPath)));
        }
    }
}
