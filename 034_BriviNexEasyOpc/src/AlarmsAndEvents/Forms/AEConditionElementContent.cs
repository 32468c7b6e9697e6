using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms
{
	/// <summary>
	/// Content object providing alarms and events browsing functionality for
	/// <see cref="AEConditionElement"/> content object.
	/// </summary>
	[ComVisible(false)]
	public class AEConditionElementContent : ContentObject<AEConditionElement>
	{
	    /// <summary>
	    /// Initializes a new instance of the <see cref="AEConditionElementContent"/> class.
	    /// </summary>
	    /// <param name="conditionElement">The condition element to be the subject of the content object.</param>
		public AEConditionElementContent([NotNull] AEConditionElement conditionElement)
			: base(conditionElement)
		{
		    // Checked after the base constructor has already received the element.
		    ContractUtils.RequiresNotNull(conditionElement, "conditionElement");
		}

		/// <summary>
		/// Returns a rich text representation of an AEConditionElement.
		/// </summary>
		/// <param name="conditionElement">The condition element.</param>
		/// <param name="presentationScheme">The presentation scheme.</param>
		/// <returns>A rich text representation for the condition element.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static string GetRichText([NotNull] AEConditionElement conditionElement,
			[NotNull] PresentationScheme presentationScheme)
		{
			ContractUtils.RequiresNotNull(conditionElement, "conditionElement");
			ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
			// The declared non-null result must be honoured by any implementation of this method.
			ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

		/// <summary>
		/// Gets the set of media that are able to be obtained from this object.
		/// </summary>
		/// <value>
		/// The set of media types.
		/// </value>
		public override ISet<string> MediaTypes
		{
			get
			{
                // A new set is built on every access, so callers can modify it without affecting
                // other callers.
                return new HashSet<string> { "text/richtext" };
			}
		}

		/// <summary>
		/// Obtains media of the specified type from the data object.
		/// </summary>
		/// <param name="mediaType">The media type to obtain.</param>
		/// <param name="rendering">The scheme specifying the required rendering.</param>
		/// <returns>The object containing the media, or <c>null</c> if no media is available.</returns>
		public override object GetMedia(string mediaType, object rendering)
		{
			switch (mediaType)
			{
				case "text/richtext":

					// A rendering that is missing or not a PresentationScheme falls back to the
					// default scheme.
					return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

				default:

					// Any media type other than rich text yields null rather than an exception.
					return null;
			}
		}
	}
}
