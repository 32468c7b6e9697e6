namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Extensions.Internal;
	using BriviNex.BaseLib.Forms.Common;
	using BriviNex.BaseLib.Media;

	using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

	////#region UAPubSubConnectionBrowseNodeContent class
	/// <summary>
	/// An <see cref="IContent"/> facet of a UA PubSub connection browse node.
	/// </summary>
	[ComVisible(false)]
	public class UAPubSubConnectionBrowseNodeContent : BriviNex.BaseLib.ContentObject<UAPubSubConnectionBrowseNode>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataSetFolderBrowseNode">The UA PubSub connection browse node this content comes from.</param>
		/// <param name="context">Context for the content.</param>
		public UAPubSubConnectionBrowseNodeContent([NotNull] UAPubSubConnectionBrowseNode dataSetFolderBrowseNode,
			[CanBeNull] object context)
			: base(dataSetFolderBrowseNode.PassThroughNonNull(nameof(dataSetFolderBrowseNode)))
		{
		}

		/// <summary>
		/// Media types this content supports.
		/// </summary>
		/// <returns>Collections of mutually disjunct media types this content supports.</returns>
		public override ISet<string> MediaTypes
		{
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
					// A rendering that is not a PresentationScheme, including null, uses the
					// default scheme.
					return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);
			}

			// Unsupported media types yield null, as the contract documents.
			return null;
		}

		/// <summary>
		/// Returns content as rich text.
		/// </summary>
		[NotNull]
		public string GetRichText([NotNull] PresentationScheme presentationScheme)
		{
			presentationScheme.RequiresNotNull(nameof(presentationScheme));

			// Custom fields
			var connectionElement = Data.Wrapped;

			// Custom field texts
			string enabledT = "Enabled:\t";
			string networkAddressT = "Network address:\t";
			string publisherIdT = "Publisher Id:\t";
			string transportProfileUriT = "Transport profile URI:\t";
			string transportParametersT = "Transport parameters:\t";

			using (var builder = new RichTextBuilder())
			{
				// The indent is sized from all five labels, so every label written below must
				// appear in this list.
				builder.SetHangingIndentBy(presentationScheme.LabelStyle.Font, enabledT, networkAddressT, publisherIdT,
					transportProfileUriT, transportParametersT);
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(enabledT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(connectionElement.Enabled.ToYesOrNoStringCapitalized());
				// The network address and publisher Id can be copied; the other values are plain
				// text.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(networkAddressT)
					.SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(connectionElement.NetworkAddress.ToString());
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(publisherIdT)
					.SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(connectionElement.PublisherId.ToString());
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(transportProfileUriT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(connectionElement.TransportProfileUriString);
				// The transport parameters may be null; the null-conditional call then passes null
				// to AppendText. This is the last line and has no trailing break.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(transportParametersT)
					.SetStyle(presentationScheme.DataStyle).AppendText(connectionElement.TransportParameters?.ToString());
				return builder.ToString();
			}
		}
	}
	////#endregion
}
