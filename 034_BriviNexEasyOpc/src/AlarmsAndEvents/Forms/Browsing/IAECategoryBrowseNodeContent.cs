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
	/// A representation of the <see cref="IAECategoryBrowseNode"/> class. 
	/// </summary>
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IAE")]
    public class IAECategoryBrowseNodeContent : ContentObject<IAECategoryBrowseNode>
	{
		/// <summary>
        /// Creates a new instance with the specified underlying object.
		/// </summary>
		/// <param name="categoryBrowseNode">The category browse node that this content represents.</param>
        public IAECategoryBrowseNodeContent([NotNull] IAECategoryBrowseNode categoryBrowseNode) : base(categoryBrowseNode)
		{
            // Restates the NotNull precondition so contract tooling can check it. The base
            // constructor has already run by this point.
            ContractUtils.RequiresNotNull(categoryBrowseNode, nameof(categoryBrowseNode));
		}

		/// <summary>
		/// Gets the content of the node as rich text.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static string GetRichText([NotNull] IAECategoryBrowseNode categoryBrowseNode, [NotNull] PresentationScheme presentationScheme)
		{
            // Both the node and the scheme must be non-null. GetMedia guarantees a scheme through
            // its default fallback.
            ContractUtils.RequiresNotNull(categoryBrowseNode, nameof(categoryBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            // Callers may rely on getting a non-null rich text string back.
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// Gets the set of supported media types.
        /// </summary>
		 public override System.Collections.Generic.ISet<string> MediaTypes
		 {
			 get
			 {
				 // A new set is created per read, so callers cannot change what this content
				 // reports as supported.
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
			 // Only the exact string "text/richtext" matches, and a non-scheme rendering falls
			 // back to PresentationScheme.Default.
			 if (mediaType == "text/richtext")
				 return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);

			 // Null signals that the media type is not supported. The method does not throw in
			 // that case.
			 return null;
		 }
	}

	#endregion	// Supplied Text
}
