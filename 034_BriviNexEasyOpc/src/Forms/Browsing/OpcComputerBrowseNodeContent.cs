using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.Browsing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Provides the content of <see cref="OpcComputerBrowseNode"/> objects for the purposes of visualization.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class provides the content of <see cref="OpcComputerBrowseNode"/> objects in various media types.
    /// The supported media types are: <c>text/richtext.</c>
    /// </para>
    /// <para>
    /// The intended use of this field is to form a uniform way of easily specifying the content of the node for various visualization methods
    /// and libraries - WinForms, WPF, ASP.NET, RAD Studio, etc.
    /// </para>
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OpcComputerBrowseNodeContent : ContentObject<OpcComputerBrowseNode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpcComputerBrowseNodeContent"/> class.
        /// </summary>
        public OpcComputerBrowseNodeContent([NotNull] OpcComputerBrowseNode opcComputerBrowseNode)
            : base(opcComputerBrowseNode)
        {
            // Runs after the base constructor, so the base receives the argument before this null
            // check.
            ContractUtils.RequiresNotNull(opcComputerBrowseNode, "opcComputerBrowseNode");
        }

        /// <summary>
        /// Gets the rich text for the specified node, rendered using the specified prersentation scheme.
        /// </summary>
        /// <param name="opcComputerBrowseNode">
        /// The node whose rich text to obtain.
        /// </param>
        /// <param name="presentationScheme">
        /// The presentation scheme to use for rendering.
        /// </param>
        /// <returns>
        /// The rich text string.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText(
            [NotNull] OpcComputerBrowseNode opcComputerBrowseNode, [NotNull] PresentationScheme presentationScheme)
        {
            // Both arguments are checked before the non-null result is promised; GetMedia always
            // passes a non-null scheme.
            ContractUtils.RequiresNotNull(opcComputerBrowseNode, "opcComputerBrowseNode");
            ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
            // Declares the postcondition for callers.
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// Gets the collection of all media types supported by the <see cref="GetMedia"/> method.
        /// </summary>
        public override ISet<string> MediaTypes
        {
            // A new set on every call, so callers can change the set they get without touching the
            // content object.
            get { return new HashSet<string> { "text/richtext" }; }
        }

        /// <summary>
        /// Obtains the media content for the current content object depending on media type.
        /// </summary>
        /// <param name="mediaType">
        /// The requested media type.
        /// </param>
        /// <param name="rendering">
        /// Rendering context.
        /// Currently supported contexts: <see cref="PresentationScheme"/>.
        /// </param>
        /// <returns>
        /// The media content according to the specified media type.
        ///</returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            // The comparison is ordinal and case-sensitive, so "Text/RichText" falls through and
            // returns null.
            if (mediaType == "text/richtext")
            {
                // A rendering that is null or of another type falls back to the default scheme
                // instead of failing.
                var presentationScheme = rendering as PresentationScheme ?? PresentationScheme.Default;

                // The actual work
                return GetRichText(Data, presentationScheme);
            }
            // else
            return null;
        }
    }
}
