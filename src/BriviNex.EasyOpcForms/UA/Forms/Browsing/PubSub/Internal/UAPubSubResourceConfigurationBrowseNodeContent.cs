namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Forms.Common;
	using BriviNex.BaseLib.Media;

	using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

	////#region UAPubSubResourceConfigurationBrowseNodeContent class
	/// <summary>
	/// An <see cref="IContent"/> facet of a UA PubSub resource configuration browse node.
	/// </summary>
	[ComVisible(false)]
	public class UAPubSubResourceConfigurationBrowseNodeContent : BriviNex.BaseLib.ContentObject<UAPubSubResourceConfigurationBrowseNode>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pubSubResourceConfigurationBrowseNode">The UA PubSub resource configuration browse node this content comes from.</param>
		/// <param name="context">Context for the content.</param>
		public UAPubSubResourceConfigurationBrowseNodeContent([NotNull] UAPubSubResourceConfigurationBrowseNode pubSubResourceConfigurationBrowseNode,
			[CanBeNull] object context)
			: base(pubSubResourceConfigurationBrowseNode.PassThroughNonNull(nameof(pubSubResourceConfigurationBrowseNode)))
		{
		}

		/// <summary>
		/// Media types this content supports.
		/// </summary>
		/// <returns>Collections of mutually disjunct media types this content supports.</returns>
		public override ISet<string> MediaTypes
		{
			// A fresh set is returned on every call, holding only the type GetMedia handles.
			get { return new HashSet<string>() { "application/rtf" }; }
		}

		/// <summary>
		/// Gets the content as the specified media type; must be one of the supported non-null types
		/// </summary>
		/// <param name="mediaType">The media type requested.</param>
		/// <param name="rendering">Rendering specification; for example, <see cref="PresentationScheme"/> for a rich text.</param>
		/// <returns>
		/// The content.
		/// If the specified media type is not supported, returns null.
		/// </returns>
		public override object GetMedia(string mediaType, object rendering)
		{
			mediaType.RequiresNotNull(nameof(mediaType));

			switch (mediaType)
			{
				case "application/rtf":
					// A missing or foreign rendering object falls back to the default scheme.
					return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);
			}

			// Any other media type yields null.
			return null;
		}

		/// <summary>
		/// Returns content as rich text.
		/// </summary>
		[NotNull]
		public string GetRichText([NotNull] PresentationScheme presentationScheme)
		{
			presentationScheme.RequiresNotNull(nameof(presentationScheme));

			using (var builder = new RichTextBuilder())
			{
				// Only one line is written, so no hanging indent is computed. AppendLabel writes
				// the label in the label style, and the URL that follows switches to the code
				// style and can be copied.
				builder
					.AppendLabel(presentationScheme.LabelStyle, "Resource URL:\t")
					.SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(Data.ResourceDescriptor.UrlString);
				return builder.ToString();
			}
		}
	}
	////#endregion
}
