/*
 * Wraps a notification's handle and the dialog result it closed with as event data. The handle is
 * checked for null when the object is built, and neither value can change afterwards.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    // ReSharper disable once RedundantNameQualifier
    [System.Runtime.InteropServices.ComVisible(false)]
    // ReSharper disable once RedundantNameQualifier
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class NotifierEventArgs : System.EventArgs
    {
        public NotifierEventArgs([NotNull] object handle, System.Windows.Forms.DialogResult result)
        {
            // Rejects a null handle before any property is set, so Handle is non-null on every
            // instance.
            Diagnostics.Always.RequiresNotNull(handle, nameof(handle));

            Handle = handle;
            Result = result;
        }

        [NotNull]
        public object Handle { get; }

        public System.Windows.Forms.DialogResult Result { get; }

        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
