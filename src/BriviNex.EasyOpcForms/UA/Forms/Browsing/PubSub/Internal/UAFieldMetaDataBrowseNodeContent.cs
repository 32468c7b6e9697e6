namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Forms.Common;
	using BriviNex.BaseLib.Media;

	using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
	using BriviNex.EasyOpc.UA.Forms.Implementation;
	using BriviNex.EasyOpc.UA.PubSub.Configuration;

	////#region UAFieldMetaDataBrowseNodeContent class
	/// <summary>
	/// An <see cref="IContent"/> facet of a UA field metadata browse node.
	/// </summary>
	[ComVisible(false)]
	public class UAFieldMetaDataBrowseNodeContent : BriviNex.BaseLib.ContentObject<UAFieldMetaDataBrowseNode>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataSetFolderBrowseNode">The UA field metadata browse node this content comes from.</param>
		/// <param name="context">Context for the content.</param>
		public UAFieldMetaDataBrowseNodeContent([NotNull] UAFieldMetaDataBrowseNode dataSetFolderBrowseNode,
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
			// A new set is built on every call, so a caller that changes the returned set does not
			// affect later calls. The one type listed must match the case handled in GetMedia.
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
			// A null media type is rejected before the switch, so only unsupported non-null types
			// reach the null return.
			mediaType.RequiresNotNull(nameof(mediaType));

			switch (mediaType)
			{
				case "application/rtf":
					// A rendering that is not a PresentationScheme, including null, falls back to
					// the default scheme instead of failing.
					return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);
			}

			// Callers must be ready for null here for any type other than rich text.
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
			string descriptionT = "Description:\t";
			string valueSpecsT = "Value specs:\t";
			string dataTypeIdT = "Data type Id:\t";
			string maximumStringLengthT = "Max. string length:\t";
			string dataSetFieldIdT = "DataSet field Id:\t";
			string dataSetFieldFlagsT = "Flags:\t";

			using (var builder = new RichTextBuilder())
			{
				// The indent is measured from every label in the label font, so all values start
				// at the same tab position. A label added below must also be added here, or its
				// value will not line up.
				builder.SetHangingIndentBy(presentationScheme.LabelStyle.Font, descriptionT, valueSpecsT, dataTypeIdT, maximumStringLengthT, dataSetFieldIdT, dataSetFieldFlagsT);
				// Custom fields

				var fieldMetaData = Data.Wrapped;

				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(descriptionT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(fieldMetaData.Description);
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(valueSpecsT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(UAUtilities.ValueSpecsToString(fieldMetaData.BuiltInType, fieldMetaData.ValueRank, fieldMetaData.ArrayDimensions));
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(dataTypeIdT)
					.SetStyle(presentationScheme.DataStyle);
				// No AppendTextLine follows, so the helper is relied on to write the node Id and
				// end the line. It renders in the data style set just above.
				IUANodeBrowseNodeContent.AppendNodeIdLine(builder, fieldMetaData.DataTypeId);
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(maximumStringLengthT)
					.SetStyle(presentationScheme.DataStyle).AppendTextLine(fieldMetaData.MaximumStringLength.ToString());
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(dataSetFieldIdT)
					.SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(fieldMetaData.DataSetFieldIdString);
				// The last field uses AppendText rather than AppendTextLine, so the text ends
				// without a trailing line break.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(dataSetFieldFlagsT)
					.SetStyle(presentationScheme.DataStyle).AppendText(fieldMetaData.DataSetFieldFlags.ToString());
				return builder.ToString();
			}
		}
	}
	////#endregion
}
