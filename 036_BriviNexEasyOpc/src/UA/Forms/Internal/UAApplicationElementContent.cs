/*
 * Renders an OPC UA application element's discovery details as RTF text for display. The
 * constructor stores the element as this content's data. GetMedia accepts only the RTF media type
 * and passes that data and a presentation scheme to GetRichText. GetRichText writes six lines,
 * each a styled label followed by the element's value.
 */
namespace BriviNex.EasyOpc.UA.Forms.Internal
{
	#region Using directives

using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

using BriviNex.EasyOpc.UA.Discovery;

#endregion

	/// <summary>
	/// Content of a <see cref="UAApplicationElement"/>.
	/// </summary>
	[GeneratedTestCategory("OpcUA")]
	internal class UAApplicationElementContent : BriviNex.BaseLib.ContentObject<UAApplicationElement>
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="applicationElement">The <see cref="UAApplicationElement"/> this object represents.</param>
		public UAApplicationElementContent([NotNull] UAApplicationElement applicationElement)
			: base(Check.PassThroughNonNull(applicationElement, nameof(applicationElement)))
		{
		}

		#endregion

		#region Internal implementation

		/// <summary>
		/// Each line is a label run in the scheme's label style, then a value run that ends the
		/// line; the application type is the only value drawn in data style, via its ToString,
		/// while the URI strings use code style.
		/// </summary>
		[NotNull]
		public static string GetRichText([NotNull] UAApplicationElement applicationElement, [NotNull] PresentationScheme presentationScheme)
		{
			// The using block disposes the builder once the text is taken, or when an append
			// throws.
			using (var b = new RichTextBuilder())
			{
				b.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_ProductUriLabel);
				b.SetStyle(presentationScheme.CodeStyle).AppendTextLine(applicationElement.ProductUriString);

				b.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_ApplicationUriLabel);
				b.SetStyle(presentationScheme.CodeStyle).AppendTextLine(applicationElement.ApplicationUriString);

				b.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_ApplicationTypeLabel);
				b.SetStyle(presentationScheme.DataStyle).AppendTextLine(applicationElement.ApplicationType.ToString());

				b.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_DiscoveryUriLabel);
				b.SetStyle(presentationScheme.CodeStyle).AppendTextLine(applicationElement.DiscoveryUriString);

				b.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_DiscoveryProfileUriLabel);
				b.SetStyle(presentationScheme.CodeStyle).AppendTextLine(applicationElement.DiscoveryProfileUriString);

				b.SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_GatewayUriLabel);
				b.SetStyle(presentationScheme.CodeStyle).AppendTextLine(applicationElement.GatewayServerUriString);

				return b.ToString();
			}
		}

		#endregion

		#region Overridden members

		/// <summary>
		/// Returns media types the object can render data in.
		/// </summary>
		/// <value>Collection of media types.</value>
		[NotNull]
		public override ISet<string> MediaTypes
		{
			// A new set is built on every get, so a caller that changes the returned set does not
			// affect later calls.
			get { return new HashSet<string> { "application/rtf" }; }
		}

		/// <summary>
		/// Attempts to render the data in the specified media type.
		/// </summary>
		/// <param name="mediaType">Media type to render the data in.</param>
		/// <returns>The rendering, in the specified media type.</returns>
		[CanBeNull]
		public override object GetMedia(string mediaType, object rendering)
		{
			// The switch matches the exact string, so a request such as "application/RTF" falls to
			// the default case and gets null.
			switch (mediaType)
			{
				case "application/rtf":
					// A rendering that is null or not a PresentationScheme falls back to
					// PresentationScheme.Default.
					return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
				default:
					return null;
			}
		}

		#endregion
	}
}
