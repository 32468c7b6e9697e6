namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Forms.Common;
	using BriviNex.BaseLib.Media;

	using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
	using BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities;

	////#region UAPublishedDataSetBrowseNodeContent class
	/// <summary>
	/// An <see cref="IContent"/> facet of a UA published dataset browse node.
	/// </summary>
	[ComVisible(false)]
	public class UAPublishedDataSetBrowseNodeContent : BriviNex.BaseLib.ContentObject<UAPublishedDataSetBrowseNode>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataSetFolderBrowseNode">The UA published dataset browse node this content comes from.</param>
		/// <param name="context">Context for the content.</param>
		public UAPublishedDataSetBrowseNodeContent([NotNull] UAPublishedDataSetBrowseNode dataSetFolderBrowseNode,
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
					// A missing or foreign rendering object falls back to the default scheme.
					return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);
			}

			// Any media type other than rich text yields null.
			return null;
		}

		/// <summary>
		/// Returns content as rich text.
		/// </summary>
		[NotNull]
		public string GetRichText([NotNull] PresentationScheme presentationScheme)
		{
			presentationScheme.RequiresNotNull(nameof(presentationScheme));

			// Custom field texts
			string dataSetFolderPathT = "DataSet folder path:\t";
			string configurationVersionT = "Configuration version:\t";
			string dataSetClassIdT = "DataSet class Id:\t";

			using (var builder = new RichTextBuilder())
			{
				// The folder path may be null. In that case the folder path line is left out.
				var dataSetFolderPath = Data.DataSetFolderPath;
				var dataSetElement = Data.Wrapped;

				// Labels for lines that will be skipped are passed as null, so the indent is sized
				// only from labels actually shown. These conditions must stay the same as the if
				// statements below.
				builder.SetHangingIndentBy(presentationScheme.LabelStyle.Font,
					dataSetFolderPath != null ? dataSetFolderPathT : null, configurationVersionT, dataSetElement.HasDataSetClassId ? dataSetClassIdT : null);
				// Custom fields
				if (dataSetFolderPath != null)
				{
					builder
						.SetStyle(presentationScheme.LabelStyle).AppendText(dataSetFolderPathT)
						.SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(dataSetFolderPath));
				}

				// The configuration version is always shown and can be copied.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(configurationVersionT)
					.SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(dataSetElement.ConfigurationVersion.ToString());
				// The class Id line appears only when one is present. It is shown in code style
				// and can be copied.
				if (dataSetElement.HasDataSetClassId)
				{
					builder
						.SetStyle(presentationScheme.LabelStyle).AppendText(dataSetClassIdT)
						.SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(dataSetElement.DataSetClassIdString);
				}
				// Unlike the other contents, every line here ends with a line break, including the
				// last one.
				return builder.ToString();
			}
		}
	}
	////#endregion
}
