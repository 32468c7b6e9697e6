/*
 * Reports whether a non-null value is being browsed; kept out of COM.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IBrowseValueContext
    {
        bool AmBrowsing([NotNull] object value);
    }
}
