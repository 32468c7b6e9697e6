using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComInterop.Automation;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Browsing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presents a <see cref="ComputerBrowseNode"/> object to a wide variety of user-interface components, using a number of standard media types.
    /// </summary>
    [ComVisible(false)]
    public class ComputerBrowseNodeContent : ContentObject<ComputerBrowseNode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComputerBrowseNodeContent"/> class.
        /// </summary>
        /// <param name="computerBrowseNode">A <see cref="ComputerBrowseNode"/>.</param>
        public ComputerBrowseNodeContent(
            [NotNull] ComputerBrowseNode computerBrowseNode)
            : base(computerBrowseNode)
        {
            // The null check runs after the base constructor has already received the node, so the
            // base sees a null before this throws.
            if (computerBrowseNode == null) throw new ArgumentNullException("computerBrowseNode");
            Contract.EndContractBlock();
        }


        /// <summary>
        /// Provides a media of type "text/richtext" that contains rich text representation of the content.
        /// </summary>
        /// <param name="mediaType">A <see cref="String"/> containing the media type.</param>
        /// <param name="rendering">An extra object that may impact the produced media.</param>
        /// <returns>Requested media, or <c>null</c>.</returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            if (mediaType == null) throw new ArgumentNullException("mediaType");
            Contract.EndContractBlock();

            // Only rich text is produced; any other media type, including one listed nowhere,
            // yields null rather than an exception.
            switch (mediaType)
            {
                case MediaTypeExtension.RichText:
                    // A rendering that is not a PresentationScheme, or is null, falls back to the
                    // default scheme instead of failing.
                    return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a value that identifies the set of media types that 
        /// are provided by the <see cref="ContentObject{TObject}" /> or its descendant.
        /// </summary>
        /// <value>A <see cref="ISet{TValue}"/>.</value>
        /// <remarks>
        /// <para>
        /// Media type names are in the MIME-like style in format like "text/richtext" (all lower-case).
        /// </para>
        /// </remarks>
        public override ISet<string> MediaTypes
        {
            get
            {
                // A new set is built on every read, so callers may modify the result without
                // affecting later reads.
                var result = new HashSet<string>();
                result.Add(MediaTypeExtension.RichText);
                return result;
            }
        }

        /// <summary>
        /// Returns a rich-text representation of the object.
        /// </summary>
        /// <param name="computerBrowseNode">A <see cref="ComputerBrowseNode"/> object.</param>
        /// <param name="presentationScheme">A <see cref="PresentationScheme"/> object.</param>
        /// <returns>
        /// A <see cref="String"/> representing the object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [NotNull]
        public static string GetRichText([NotNull] ComputerBrowseNode computerBrowseNode, [NotNull] PresentationScheme presentationScheme)
        {
            if (computerBrowseNode == null) throw new ArgumentNullException("computerBrowseNode");
            if (presentationScheme == null) throw new ArgumentNullException("presentationScheme");
            Contract.EndContractBlock();

            using (var retval = new RichTextBuilder())
            {
                // IsAny is tested before IsLocal, so a node that reports both is shown as "any
                // computer".
                if (computerBrowseNode.IsAny)
                {
                    retval
                        .SetStyle(presentationScheme.TextStyle)
                        .AppendTextLine(Resource1.ComputerBrowseNodeContent_GetRichText_AnyComputer);
                }
                else if (computerBrowseNode.IsLocal)
                {
                    retval
                        .SetStyle(presentationScheme.TextStyle)
                        .AppendTextLine(Resource1.ComputerBrowseNodeContent_GetRichText_LocalComputer);
                }
                else
                {
                    // Only a named machine gets a label and data style pair; the two special cases
                    // use the plain text style.
                    retval
                        .SetStyle(presentationScheme.LabelStyle)
                        .AppendText(Resource1.ComputerBrowseNodeContent_GetRichText_MachineNameLabel)
                        .SetStyle(presentationScheme.DataStyle)
                        .AppendTextLine(computerBrowseNode.MachineName);
                }
                // The string is taken before the builder is disposed at the end of the using
                // block.
                return retval.ToString();
            }
        }
    }
}
