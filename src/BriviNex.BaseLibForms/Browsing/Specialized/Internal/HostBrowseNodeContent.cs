using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Represents a content for a <see cref="HostBrowseNode"/> object.
    /// </summary>
    [ComVisible(false)]
    public class HostBrowseNodeContent : ContentObject<HostBrowseNode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HostBrowseNodeContent"/> class.
        /// </summary>
        /// <param name="hostBrowseNode">The browse node.</param>
        /// <param name="context">The context.</param>
        public HostBrowseNodeContent([NotNull] HostBrowseNode hostBrowseNode, [CanBeNull] object context)
            : base(Always.PassThroughNonNull(hostBrowseNode, nameof(hostBrowseNode)))
        {
        }

        /// <summary>
        /// When overridden in the derived class, gets the dictionary of media types supported by <see cref="ContentObject{T}.GetMedia"/>.
        /// </summary>
        /// <remarks>
        /// It is not recommended to modify the returned collection.
        /// </remarks>
        public override ISet<string> MediaTypes
        {
            get
            {
                // A new set is returned on every call, so changes by one caller never reach
                // another.
                return new HashSet<string>()
                {
                    "application/rtf"
                };
            }
        }

        /// <summary>
        /// Returns a content in the specified <see cref="ContentObject{T}.MediaTypes">media type</see>.
        /// </summary>
        /// <param name="mediaType"></param>
        /// <param name="rendering">If null, it uses <see cref="PresentationScheme.Default"/>.</param>
        /// <returns></returns>
        public override object GetMedia([NotNull] string mediaType, object rendering)
        {
            Always.RequiresNotNull(mediaType, nameof(mediaType));

            switch (mediaType)
            {
                case "application/rtf":
                    // A rendering that is null or not a PresentationScheme uses the default
                    // scheme.
                    return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);

                default:
                    return null;
            }
        }

        /// <summary>
        ///
        /// </summary>
        /// <param name="presentationScheme"></param>
        /// <returns></returns>
        [NotNull]
        public string GetRichText([NotNull] PresentationScheme presentationScheme)
        {
            Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

            using (var builder = new RichTextBuilder())
            {
                bool later = false;
                // The any-host check comes first and never shows a host name line, even if the
                // node is also local.
                if (Data.IsAny)
                {
                    builder
                        .SetStyle(presentationScheme.TextStyle)
                        .AppendTextLine(GetAnyHostText());
                }
                else
                if (Data.IsLocal)
                {
                    builder
                        .SetStyle(presentationScheme.TextStyle)
                        .AppendTextLine(GetLocalhostText());
                    // A local entry named something other than "localhost", such as the machine
                    // name, also shows its name. The comparison is case-sensitive, so "LOCALHOST"
                    // still shows the name line.
                    later = Data.HostName != "localhost";
                }
                else
                    later = true;

                // Entries that are neither any-host nor local always show the host name. An
                // any-host entry leaves "later" false.
                if (later)
                {
                    builder
                        .AppendLabel(presentationScheme.LabelStyle, GetHostNameLabel())
                        .SetStyle(presentationScheme.DataStyle)
                        .AppendCopyableTextLine(Data.HostName, false);
                }

                return builder.ToString();
            }
        }

        /// <summary>
        ///
        /// </summary>
        [NotNull]
        protected virtual string GetAnyHostText()
        {
            // These texts are virtual so derived classes can replace the resource strings without
            // changing the layout in GetRichText.
            return Resource1.HostNodePresentation_AnyHost;
        }

        /// <summary>
        ///
        /// </summary>
        [NotNull]
        protected virtual string GetHostNameLabel()
        {
            return Resource1.HostNodePresentation_HostNameLabel;
        }

        /// <summary>
        ///
        /// </summary>
        [NotNull]
        protected virtual string GetLocalhostText()
        {
            return Resource1.HostNodePresentation_LocalHost;
        }

    }
}
