using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Identifies an level on which the error occurred in the browsing process.
    /// </summary>
    /// <remarks>
    /// See the description of <see cref="BrowseErrorEventHandler"/> for the description of the browsing process.
    /// </remarks>
    [ComVisible(false)]
    public enum BrowseErrorLevel
    {
        /// <summary>
        /// An internal consistency error has been found.
        /// </summary>
        /// <remarks>
        /// This error level indicates a serious problem. Usually, this error can be caused by erroneous custom add-ins,
        /// e.g. by a branch not returning any children or returning a child node with a type different from
        /// the one requested.
        /// </remarks>
        CodeContractViolation = 0,

        /// <summary>
        /// An exception occurred at getting browse node information.
        /// </summary>
        /// <remarks>
        /// This error level represents exceptions coming from the underlying libraries when retrieving child nodes
        /// for the parent nodes.
        /// </remarks>
        BrowsingException = 1,

        /// <summary>
        /// An error occurred while determining presentation semantics from the Node Presentation component.
        /// </summary>
        /// <remarks>
        /// This error level means there is a problem with the add-in components implementing the logic of the node
        /// presentation.
        /// </remarks>
        SemanticsDataError = 2,

        /// <summary>
        /// An error occurred while retrieving presentation data.
        /// </summary>
        /// <remarks>
        /// This error happens as a result of a <see cref="SemanticsDataError"/>, i.e. as a downstream consequence,
        /// related to a particular item, such as an image.
        /// </remarks>
        PresentationDataError = 3
    }
}
