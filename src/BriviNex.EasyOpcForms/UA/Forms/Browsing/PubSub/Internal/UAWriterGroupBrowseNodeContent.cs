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

	////#region UAWriterGroupBrowseNodeContent class
	/// <summary>
	/// An <see cref="IContent"/> facet of a UA writer group browse node.
	/// </summary>
	[ComVisible(false)]
	public class UAWriterGroupBrowseNodeContent : BriviNex.BaseLib.ContentObject<UAWriterGroupBrowseNode>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataSetFolderBrowseNode">The UA writer group browse node this content comes from.</param>
		/// <param name="context">Context for the content.</param>
		public UAWriterGroupBrowseNodeContent([NotNull] UAWriterGroupBrowseNode dataSetFolderBrowseNode,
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
					// A rendering that is not a PresentationScheme, including null, uses the
					// default scheme.
					return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);
			}

			// Unsupported media types yield null.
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
			var element = Data.Wrapped;

			// Custom field texts
			string enabledT = "Enabled:\t";
			string securityModeT = "Security mode:\t";
			string writerGroupIdT = "Writer group Id:\t";
			string publishingIntervalT = "Publishing interval:\t";
			string transportParametersT = "Transport parameters:\t";
			string headerLayoutUriT = "Header layout URI:\t";

			using (var builder = new RichTextBuilder())
			{
				// The indent is sized from all six labels, so a field added below needs its label
				// added here too.
				builder.SetHangingIndentBy(presentationScheme.LabelStyle.Font, enabledT, securityModeT, writerGroupIdT, publishingIntervalT, transportParametersT, headerLayoutUriT);
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(enabledT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(element.Enabled.ToYesOrNoStringCapitalized());
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(securityModeT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(element.SecurityMode.ToString());
				// Only the writer group Id can be copied among these values.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(writerGroupIdT)
					.SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(element.WriterGroupId.ToString());
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(publishingIntervalT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(element.PublishingInterval.ToString());
				// The transport parameters may be null; the null-conditional call then passes null
				// to AppendTextLine.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(transportParametersT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(element.TransportParameters?.ToString());
				// This is the last field, written with AppendText, so the text has no trailing
				// line break.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(headerLayoutUriT)
					.SetStyle(presentationScheme.DataStyle).AppendText(element.HeaderLayoutUriString);
				return builder.ToString();
			}
		}
	}
	////#endregion
}
