using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
	/// <summary>
	/// Encapsulation of the data pertaining to an <see cref="IAENodeBrowseNode"/>,
	/// using multiple Content standards (and including context, if any).
	/// </summary>
	[TestCategory(TestCategoryNames.OpcAlarmsAndEvents, TestCategoryNames.OpcClassic)]
	internal class IAENodeBrowseNodeContent : BriviNex.BaseLib.ContentObject<IAENodeBrowseNode>
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="nodeBrowseNode">Object used as the source of data for this instance.</param>
		/// <param name="context">Context associated with the data.</param>
		public IAENodeBrowseNodeContent([NotNull] IAENodeBrowseNode nodeBrowseNode, [CanBeNull] object context)
			: base(Check.PassThroughNonNull(nodeBrowseNode, nameof(nodeBrowseNode)))
		{
		}

		#endregion

		#region Utility methods for machine-to-human consumption

		/// <summary>
		/// Gets a representation of the specified <paramref name="nodeBrowseNode"/>
		/// using a subset of Rich Text Format (RTF).
		/// </summary>
		/// <param name="nodeBrowseNode">OPC AE area or source browse node.</param>
		/// <param name="presentationScheme">Presentation scheme.</param>
		/// <returns>
		/// String containing an RTF document describing the specified <paramref name="nodeBrowseNode"/>.
		/// </returns>
		[NotNull]
		public static string GetRichText([NotNull] IAENodeBrowseNode nodeBrowseNode, [NotNull] PresentationScheme presentationScheme)
		{
			using (var builder = new RichTextBuilder())
			{
				// NodeElement can be null. Then only the qualified-name line is written, and the
				// indent is sized from that label alone.
				var node = nodeBrowseNode.NodeElement;

				// Hanging indent
				builder.SetHangingIndentBy(presentationScheme.LabelStyle.Font,
					Resource1.AEAreasAndSourcesNodePresentation_QualifiedNameLabel,
					node == null ? null : Resource1.AEAreasAndSourcesNodePresentation_FlagsLabel
					);

				var qualifiedName = nodeBrowseNode.NodeDescriptor.QualifiedName;

				// A null qualified name is written as an empty string, so the label line is always
				// present.
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.AEAreasAndSourcesNodePresentation_QualifiedNameLabel)
					.SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(qualifiedName ?? "");
				if (node != null)
				{
					// Flags are listed in a fixed order (area, root, source) and joined with the
					// localized separator. If none is set, the Flags line carries only its label.
					var infoStrings = new List<string>();

					if (node.IsArea)
						infoStrings.Add(Resource1.AEAreaOrSourceNodePresentation_GetInfoText_Area);
					if (node.IsRoot)
						infoStrings.Add(Resource1.AEAreaOrSourceNodePresentation_GetInfoText_Root);
					if (node.IsSource)
						infoStrings.Add(Resource1.AEAreaOrSourceNodePresentation_GetInfoText_Source);

					builder
						.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.AEAreasAndSourcesNodePresentation_FlagsLabel)
						.SetStyle(presentationScheme.DataStyle).AppendTextLine(String.Join(Resource1.AEAreaOrSourceNodePresentation_GetInfoText_Separator, infoStrings));
				}

				return builder.ToString();
			}
		}

		#endregion

		#region Interface IContentObject

		/// <inheritdoc/>
		/// <remarks>
		/// The set contains "application/rtf".
		/// </remarks>
		public override ISet<string> MediaTypes
		{
			// A new set is built on every get, so a caller that changes the returned set does not
			// affect other callers.
			get { return new HashSet<string> { "application/rtf" }; }
		}

		/// <inheritdoc/>
		public override object GetMedia(string mediaType, object rendering)
		{
			// Any media type other than "application/rtf" yields null. A rendering that is not a
			// PresentationScheme falls back to PresentationScheme.Default.
			return mediaType switch
			{
				"application/rtf" => GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default),
				_ => null,
			};
		}

		#endregion
	}
}
