/*
 * Turns a sequence of security group folder names into one slash-separated path string.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Utilities
{
internal static class UAPubSubSecurityKeyServiceUtilities
{
    #region Public methods and properties

    [NotNull]
    public static string MakeSecurityGroupFolderPathString([NotNull] IEnumerable<string> dataSetFolderPath)
    {
        // A leading slash is always added: ["A","B"] gives "/A/B" and an empty sequence gives "/".
        // Null elements are rejected.
        return "/" +string.Join("/", Check.PassThroughAllNonNull(dataSetFolderPath, nameof(dataSetFolderPath)));
    }
    #endregion
}
}
