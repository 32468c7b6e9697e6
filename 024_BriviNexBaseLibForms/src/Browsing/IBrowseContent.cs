using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines methods for validating or discarding changes of content.
    /// </summary>
    [ComVisible(false)]
    public interface IBrowseContent
    {
        /// <summary>
        /// Changes component's content after validation correct values.
        /// </summary>
        bool ValidateContent();

        /// <summary>
        /// Changes component's content after cancellation of the changes (esc pressed).
        /// </summary>
        void InvalidateContent();
    }
}
