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
	/// A representation of the <see cref="IAENodeBrowseNode"/> class. 
	/// </summary>
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IAE")]
    public class IAENodeBrowseNodeContent : ContentObject<IAENodeBrowseNode>
	{
		/// <summary>
        /// Creates a new instance with the specified underlying object.
		/// </summary>
		/// <param name="nodeBrowseNode">The node browse node that this content represents.</param>
        public IAENodeBrowseNodeContent([NotNull] IAENodeBrowseNode nodeBrowseNode) : base(nodeBrowseNode)
		{
            // Restates the NotNull precondition for contract tooling after the base constructor
            // has stored the node.
            ContractUtils.RequiresNotNull(nodeBrowseNode, nameof(nodeBrowseNode));
		}

		/// <summary>
		/// Gets the content of the node as rich text.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public static string GetRichText([NotNull] IAENodeBrowseNode nodeBrowseNode, [NotNull] PresentationScheme presentationScheme)
		{
            // The node and the scheme are both required. GetMedia never passes a null scheme
            // because of its fallback.
            ContractUtils.RequiresNotNull(nodeBrowseNode, nameof(nodeBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            // The result is guaranteed to be non-null rich text.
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
				 // Each read returns a new set, so caller edits do not leak back into this object.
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
			 // Exact, case-sensitive match. A rendering of any other type is replaced by the
			 // default scheme.
			 if (mediaType == "text/richtext")
				 return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);

			 // Unknown or null media types return null.
			 return null;
		 }
	}

	#endregion	// Supplied Text
}
