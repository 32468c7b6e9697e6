/*
 * Gathers messages and values into one shared MessageListForm. Each Show call appends an entry
 * through the Instance property and shows the form only when it is not already visible. Repeated
 * calls therefore add entries to the same window instead of opening new ones.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    [ComVisible(false)]
    public static class GlobalMessageBox
    {
        [CanBeNull]
        private static MessageListForm _instance;

        [NotNull]
        private static MessageListForm Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<MessageListForm>();
                return null;
            }
        }

        public static void Show([CanBeNull] string message, [CanBeNull] object value)
        {
            Instance.Add(message, value);
            if (!Instance.Visible)
                Instance.Show();
        }

        public static void Show([CanBeNull] object value)
        {
            Instance.Add(value);
            if (!Instance.Visible)
                Instance.Show();
        }
    }
}
