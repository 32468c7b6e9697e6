using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
	/// <summary>
	/// Content for an <see cref="IAECategoryBrowseNode"/>.
	/// </summary>
	[TestCategory(TestCategoryNames.OpcAlarmsAndEvents, TestCategoryNames.OpcClassic)]
	internal class IAECategoryBrowseNodeContent : BriviNex.BaseLib.ContentObject<IAECategoryBrowseNode>
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="categoryBrowseNode">Object used as the source of data for this instance.</param>
		/// <param name="context">Context associated with the data.</param>
		public IAECategoryBrowseNodeContent([NotNull] IAECategoryBrowseNode categoryBrowseNode, [CanBeNull] object context)
			: base(Check.PassThroughNonNull(categoryBrowseNode, nameof(categoryBrowseNode)))
		{
		}

		#endregion

		#region Utility methods for machine-to-human consumption

		/// <summary>
		/// Gets a representation of the specified <paramref name="categoryBrowseNode"/>
		/// using a subset of Rich Text Format (RTF).
		/// </summary>
		/// <param name="categoryBrowseNode">OPC AE category browse node.</param>
		/// <param name="presentationScheme">Presentation scheme.</param>
		/// <returns>
		/// String containing an RTF document describing the specified <paramref name="categoryBrowseNode"/>.
		/// </returns>
		[NotNull]
		public static string GetRichText([NotNull] IAECategoryBrowseNode categoryBrowseNode, [NotNull] PresentationScheme presentationScheme)
		{
			using (var builder = new RichTextBuilder())
			{
				// CategoryElement can be null. Then only the category ID line is written, and the
				// hanging indent is sized from the ID label alone, because the other labels are
				// passed as null.
				var category = categoryBrowseNode.CategoryElement;

				// Hanging indent
				builder.SetHangingIndentBy(presentationScheme.LabelStyle.Font,
					Resource1.OpcAECategoriesDialog_CategoryIdLabel,
					category == null ? null : Resource1.AECategoryNodePresentation_AttributesLabel,
					category == null ? null : Resource1.AECategoryNodePresentation_ConditionsLabel
					);

				// The category ID is shown twice, in decimal and as eight hex digits, and each
				// number can be copied on its own. For example, 42 gives "42 (0x0000002A)".
				builder
					.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoriesDialog_CategoryIdLabel)
					.SetStyle(presentationScheme.DataStyle).AppendCopyableText(
						String.Format(CultureInfo.CurrentCulture, "{0}", categoryBrowseNode.CategoryId)).AppendText(" (").AppendCopyableText(
						String.Format(CultureInfo.CurrentCulture, "0x{0:X8}", categoryBrowseNode.CategoryId)).AppendTextLine(")");
				if (category != null)
				{
					builder
						.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.AECategoryNodePresentation_AttributesLabel)
						.SetStyle(presentationScheme.DataStyle).AppendTextLine(String.Format(CultureInfo.CurrentCulture,
							"{0} total", category.AttributeElements.Count));
					// This last line uses AppendText, so the document ends without a trailing line
					// break.
					builder
						.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.AECategoryNodePresentation_ConditionsLabel)
						.SetStyle(presentationScheme.DataStyle).AppendText(String.Format(CultureInfo.CurrentCulture,
							"{0} total", category.ConditionElements.Count));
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
