#if CONTRACTS_FULL
namespace BriviNex.BaseLib.Forms.Common
{
    using System.Diagnostics.Contracts;
    using System.Threading;
    using System.Windows.Forms;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Provides access to system Clipboard even for non-STA threads.
    /// </summary>
    internal static class ClipboardNoSTA
    {
        #region Public Methods

        /// <summary>
        /// Puts specified text on the Clipboard.
        /// </summary>
        /// <param name="text">Value to be put on the clipboard.</param>
        public static void SetText([NotNull] string text)
        {
            ContractUtils.RequiresNotNull(text, "text");
        }

        /// <summary>
        /// Gets text from the Clipboard.
        /// </summary>
        /// <returns>The text on the clipboard.</returns>
        [NotNull]
        public static string GetText()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        #endregion

        #region Private Methods

        private static bool IsSTAThread() => Thread.CurrentThread.GetApartmentState() == ApartmentState.STA;
        #endregion
    } // class ClipboardNoSTA
}
#endif
