using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
	/// <summary>
	/// Represents the attribute to specify the node/item ID template to map an entity to a OPC DA item.
	/// </summary>
	/// <seealso cref="DataAccess.LiveMapping.DAItemAttribute"/>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	[ComVisible(false)]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	public sealed class DAItemIdTemplateAttribute : Attribute
	{
		// Construction
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public DAItemIdTemplateAttribute([CanBeNull] string itemIdTemplateString)
		{
			// The node path stays null with this overload; null here means no template was given.
			this.ItemIdTemplateString = itemIdTemplateString;
		}

		/// <summary>
		/// Both templates may be null; they are stored as given, with no validation.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public DAItemIdTemplateAttribute([CanBeNull] string nodePathTemplateString, [CanBeNull] string itemIdTemplateString)
		{
			this.NodePathTemplateString = nodePathTemplateString;
			this.ItemIdTemplateString = itemIdTemplateString;
		}

		/// <summary>
		/// Template string for the item ID.
		/// </summary>
		[CanBeNull]
		public string ItemIdTemplateString { get; private set; }

		/// <summary>
		/// Template string for the node path.
		/// </summary>
		[CanBeNull]
		public string NodePathTemplateString { get; private set; }
	}
}
