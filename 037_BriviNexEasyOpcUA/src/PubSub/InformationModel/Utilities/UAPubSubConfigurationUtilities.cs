/*
 * Formats a data set folder path as text with a leading slash and slash separators.
 */
namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.Utilities
{
    internal static class UAPubSubConfigurationUtilities
    {
        #region Conversions

        /// <summary>
        /// For example, [A, B] gives /A/B, and an empty path gives just /.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static string
        MakeDataSetFolderPathString(
            [JetBrains.Annotations.NotNull] System.Collections.Generic.IEnumerable<string> dataSetFolderPath)
            => "/" + string.Join("/", dataSetFolderPath);

        #endregion
    }
}
