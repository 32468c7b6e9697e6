#region Supplied TextUsing directives

using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

#endregion

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
	#region Supplied Text

	/// <summary>
	/// A representation of the <see cref="AEConditionBrowseNode"/> class 
	/// in the object content interface.
	/// </summary>
	[ComVisible(false)]
    public class AEConditionBrowseNodeContent : ContentObject<AEConditionBrowseNode>
	{
		/// <summary>
		/// Creates a new instance with the specified underlying object.
		/// </summary>
		/// <param name="conditionBrowseNode">The condition browse node that this content represents.</param>
		public AEConditionBrowseNodeContent([NotNull] AEConditionBrowseNode conditionBrowseNode)
            : base(conditionBrowseNode)
		{
            // Repeats the null check declared by NotNull so that contract tooling sees the
            // precondition. It runs after the base constructor has stored the node.
            ContractUtils.RequiresNotNull(conditionBrowseNode, nameof(conditionBrowseNode));
        }

		/// <summary>
		/// Gets the content of the node as rich text.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static string GetRichText([NotNull] AEConditionBrowseNode conditionBrowseNode, [NotNull] PresentationScheme presentationScheme)
		{
            // Both arguments are mandatory. GetMedia never passes null here because it substitutes
            // PresentationScheme.Default.
            ContractUtils.RequiresNotNull(conditionBrowseNode, nameof(conditionBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            // Callers may use the result directly as rich text without a null check.
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// Gets the set of supported media types.
        /// </summary>
		 public override System.Collections.Generic.ISet<string> MediaTypes
		 {
			 // A new set is built on every read, so changing the returned set has no effect on
			 // this object.
			 get
			 {
				 return new System.Collections.Generic.HashSet<string>
				 {
					 "text/richtext",
				 };
			 }
		 }

        /// <summary>
        /// Gets the media for the specified media type and rendering.
        /// </summary>
		 public override object GetMedia(string mediaType, object rendering)
		 {
			 // Exact, case-sensitive match, so only "text/richtext" produces media.
			 if (mediaType == "text/richtext")
				 return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);

			 // Any other media type, including null, yields null, meaning it is unsupported.
			 return null;
		 }
	}

	#endregion	// Supplied Text
}
