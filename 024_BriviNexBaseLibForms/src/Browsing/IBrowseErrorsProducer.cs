using System;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Generate events concerns to process of the browsing control.
    /// </summary>
    internal interface IBrowseErrorsProducer
    {
        /// <summary>
        /// Occures when an error is detected during node processing.
        /// </summary>
        event EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent;
    }
}
