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
	/// A representation of the <see cref="AEAttributeBrowseNode"/> class 
	/// in the object content interface.
	/// </summary>
	[ComVisible(false)]
    public class AEAttributeBrowseNodeContent : ContentObject<AEAttributeBrowseNode>
	{
		/// <summary>
		/// Creates a new instance with the specified underlying object.
		/// </summary>
		/// <param name="attributeBrowseNode">The attribute browse node that this content represents.</param>
		public AEAttributeBrowseNodeContent([NotNull] AEAttributeBrowseNode attributeBrowseNode)
            : base(attributeBrowseNode)
		{
            // Restates the NotNull precondition for contract tooling after the base constructor
            // has already taken the node.
            ContractUtils.RequiresNotNull(attributeBrowseNode, nameof(attributeBrowseNode));
        }

		/// <summary>
		/// Gets the content of the node as rich text.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static string GetRichText([NotNull] AEAttributeBrowseNode attributeBrowseNode, [NotNull] PresentationScheme presentationScheme)
		{
            // Both arguments are required. GetMedia supplies PresentationScheme.Default whenever
            // no scheme is given.
            ContractUtils.RequiresNotNull(attributeBrowseNode, nameof(attributeBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            // Postcondition: the rich text result is never null.
            ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }


        /// <summary>
        /// Gets the set of supported media types.
        /// </summary>
		 public override System.Collections.Generic.ISet<string> MediaTypes
		 {
			 // Returns a fresh set on each call, so edits by a caller do not alter the supported
			 // types.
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
			 // Case-sensitive comparison. Any rendering that is not a PresentationScheme falls
			 // back to the default scheme.
			 if (mediaType == "text/richtext")
				 return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);

			 // Unsupported media types, including null, produce null instead of an exception.
			 return null;
		 }
	}

	#endregion	// Supplied Text
}
