/*
 * Adds a Clear overload to a control collection that removes every child and, when dispose is
 * true, disposes each one once it is out of the collection.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="Control.ControlCollection"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class ControlCollectionExtension
    {
        /// <summary>
        /// Removes all controls.
        /// </summary>
        [PublicAPI]
        public static void Clear([NotNull] [ItemNotNull] this Control.ControlCollection controlCollection, bool dispose)
        {
            Always.RequiresAllNotNull(controlCollection, nameof(controlCollection));

            // Walks from the end so RemoveAt never shifts an unvisited control; with three
            // controls it removes indexes 2, 1, then 0.
            for (int index = controlCollection.Count - 1; index >= 0; index--)
            {
                Control control = controlCollection[index];
                controlCollection.RemoveAt(index);
                if (dispose)
                    control.Dispose();
            }
        }
    }
}
