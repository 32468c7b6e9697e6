using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities;

/// <summary>
/// Various static helper methods for developers of configuration support for OPC UA PubSub.
/// </summary>
[ComVisible(false)]
public static class UAPubSubConfigurationUtilities
{
    /// <summary>
    /// Creates a string, which is identifying given data set folder path.
    /// </summary>
    /// <param name="dataSetFolderPath">Collection of names identifying the data set folder.</param>
    /// <returns>Data set folder path string.</returns>
    [NotNull]
    public static string MakeDataSetFolderPathString([NotNull] IEnumerable<string> dataSetFolderPath)
    {
        // The result always starts with a slash: {"A", "B"} gives "/A/B", and an empty sequence
        // gives "/". Names are joined exactly as given.
        return "/" + string.Join("/", Always.PassThroughAllNonNull(dataSetFolderPath, "dataSetFolderPath"));
    }
}
