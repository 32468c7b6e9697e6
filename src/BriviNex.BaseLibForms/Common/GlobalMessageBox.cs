#region Using directives

using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

#endregion

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    ///    A highly capable message box.
    /// </summary>
    /// <remarks>
    ///    The purpose of this class is to provide a fully capable replacement for .NET's standard
    ///    <see cref="System.Windows.Forms.MessageBox"/> class.
    /// </remarks>
    [ComVisible(false)]
    public static class GlobalMessageBox
    {
        /// <summary>
        /// Null until the first message is shown; the list window is created lazily, not when the
        /// class loads.
        /// </summary>
        [CanBeNull]
        private static MessageListForm _instance;

        [NotNull]
        private static MessageListForm Instance
        {
            get
            {
                var result = _instance;
                // Closing the list window disposes it, so a disposed instance is replaced by a
                // fresh window instead of being reused.
                if ((result == null) || result.IsDisposed)
                {
                    _instance = new MessageListForm();
                }
                return _instance;
            }
        }

        /// <summary>
        ///    Displays a message box, using the specified message.
        /// </summary>
        /// <param name="message">
        ///    Text of the message box.
        /// </param>
        /// <param name="value">
        ///    Auxiliary object associated with the message box.
        /// </param>
        public static void Show([CanBeNull] string message, [CanBeNull] object value)
        {
            // Messages are appended to the one shared list, so repeated calls accumulate entries
            // in a single window rather than opening new ones.
            Instance.Add(message, value);
            // Show is called only when the window is hidden, so a window that is already open is
            // not shown again.
            if (!Instance.Visible)
            {
                Instance.Show();
            }
        }

        /// <summary>
        ///    Displays a message box, using the specified auxiliary object.
        /// </summary>
        /// <param name="value">
        ///    Auxiliary object associated with the message box.
        /// </param>
        /// <remarks>
        ///    This overload displays a message box using the specified auxiliary object. Since it
        ///    does not have any explicitely specified text, the text displayed in the given line
        ///    is derived from the auxiliary object, either by using its <see cref="Exception.Message"/>
        ///    if it is an instance of the <see cref="Exception"/> class, or by using its
        ///    <see cref="object.ToString"/> method otherwise.
        /// </remarks>
        public static void Show([CanBeNull] object value)
        {
            // The text of this entry comes from the value itself, as described in the remarks
            // above.
            Instance.Add(value);
            if (!Instance.Visible)
            {
                Instance.Show();
            }
        }
    }
}
