using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;

[Designable(false)]
internal class UANamespaceMetadataKeyedCollection : SelectorDefinedKeyedCollection<string, UANamespaceMetadata>
{
	#region Construction

	/// <summary>
	/// Items are keyed by their namespace URI, so two metadata objects with the same URI cannot
	/// both be in the collection.
	/// </summary>
	public UANamespaceMetadataKeyedCollection() : base(metadata => metadata.NamespaceUriString)
	{
		// Nothing here
	}

	/// <summary>
	/// Copies the given collection through the base constructor; a null argument is rejected before
	/// the base runs.
	/// </summary>
	public UANamespaceMetadataKeyedCollection([NotNull][ItemNotNull] SelectorDefinedKeyedCollection<string, UANamespaceMetadata> selectorKeyedCollection) :
		base(Check.PassThroughAllNonNull(selectorKeyedCollection, "selectorKeyedCollection"))
	{
		// Nothing here
	}

	public UANamespaceMetadataKeyedCollection([NotNull][ItemNotNull] UANamespaceMetadataKeyedCollection other) :
		base(Check.PassThroughAllNonNull(other, "other"))
	{
		// Nothing here
	}

	#endregion

	#region ICloneable Members

	[SuppressMessage("Microsoft.Design", "CA1085:TypesThatAreValueTypesShouldImplementIComparableTOrOverrideEqualsOnComparisons")]
	public override object Clone()
	{
		return DeepClone();
	}

	#endregion

	#region Cloning Protocol

	/// <summary>
	/// Deep only as far as the base copy constructor clones each item; if items are not cloned, the
	/// copy shares metadata objects with this collection.
	/// </summary>
	[NotNull]
	private UANamespaceMetadataKeyedCollection DeepClone()
	{
		// We are relying on the constructor doing a deep cloning effectively (which it is, as long as the
		// item type implements the cloning protocol properly).
		return new UANamespaceMetadataKeyedCollection(this);
	}

	#endregion
}
