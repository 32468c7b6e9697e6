/*
 * Wraps a ServerDescriptor as a content object that offers exactly one media type, RTF. GetMedia
 * compares the requested type with that string and, on a match, passes the wrapped Data to the
 * static GetRichText together with a presentation scheme. The scheme is the rendering argument
 * when it is a PresentationScheme, otherwise PresentationScheme.Default. Any other media type
 * yields null.
 */
namespace BriviNex.EasyOpc.Forms.Internal
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Media;

    using BriviNex.BaseLib.Text;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.Common;

    [GeneratedTestCategory("OpcClassic")]
    internal class ServerDescriptorContent: ContentObject<ServerDescriptor>
    {
        public ServerDescriptorContent([NotNull] ServerDescriptor serverDescriptor)
            : base(serverDescriptor)
        {
            // Runs after the base constructor has already received the descriptor, so a null
            // argument is rejected only at this point.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        }

        #region Rich Text

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText([NotNull] ServerDescriptor serverDescriptor, [NotNull] PresentationScheme presentationScheme)
        {
            // Both arguments are required; GetMedia never passes a null scheme because it
            // substitutes the default.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }
        #endregion

        #region Overrides
        public override ISet<string> MediaTypes
        {
            // A new set is built on every get, so a caller that adds to or removes from it does
            // not affect later calls.
            get { return new HashSet<string> {"application/rtf"}; }
        }

        public override object GetMedia(string mediaType, object rendering)
        {
            // The == comparison is ordinal and case-sensitive, so "application/RTF" returns null;
            // a null rendering or a string rendering falls back to PresentationScheme.Default.
            return mediaType == "application/rtf"
                ? GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default)
                : null;
        }
        #endregion
    }
}
