using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Node of the property tree; identity is the pair of descriptor and component together with the
/// whole parent chain.
/// </summary>
[Designable(false)]
internal class PropertyTreeNode : Object2
{
	#region Construction and destruction

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="propertyDescriptor">Property descriptor to use.</param>
	/// <param name="component">Component on which the property resides.</param>
	/// <param name="parent">Parent node.</param>
	public PropertyTreeNode([NotNull] PropertyDescriptor propertyDescriptor, [NotNull] object component,
		[CanBeNull] PropertyTreeNode? parent)
	{
		Component = component;
		PropertyDescriptor = propertyDescriptor;
		Parent = parent;
	}

	#endregion

	#region Public Properties

	/// <summary>
	/// Component.
	/// </summary>
	[NotNull]
	public object Component { get; }

	/// <summary>
	/// Parent node.
	/// </summary>
	[CanBeNull]
	public PropertyTreeNode? Parent { get; }

	/// <summary>
	/// Property descriptor.
	/// </summary>
	[NotNull]
	public PropertyDescriptor PropertyDescriptor { get; }

	#endregion

	#region Public Methods

	/// <summary>
	/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
	/// </summary>
	/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
	/// <returns><b>true</b> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <b>false</b>.</returns>
	/// <remarks>Note that the default value of a nullable type instance is <b>null</b>, not an instance of the type.</remarks>
	public override bool Equals(object? obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((PropertyTreeNode)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>A hash code for the current Object.</returns>
	public override int GetHashCode()
	{
		unchecked
		{
			// The parent hash is folded in recursively, so hashing costs time proportional to the
			// node depth; a root contributes 0.
			var hashCode = Parent?.GetHashCode() ?? 0;
			// Plain XOR is used, so swapping which value comes from the descriptor and which from
			// the component gives the same hash.
			hashCode = hashCode ^ PropertyDescriptor.GetHashCode();
			hashCode = hashCode ^ Component.GetHashCode();
			return hashCode;
		}
	}

	/// <summary>
	/// Returns a <see cref="System.String" /> that represents this instance.
	/// </summary>
	/// <returns>
	/// A <see cref="System.String" /> that represents this instance.
	/// </returns>
	public override string ToString()
	{
		return FormattableString.Invariant($"{PropertyDescriptor.Name}");
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// Determines whether the specified <see cref="PropertyTreeNode" /> instance is equal to this instance.
	/// </summary>
	/// <param name="other">The <see cref="PropertyTreeNode" /> instance to compare with this instance.</param>
	/// <returns><b>true</b> if the specified <see cref="PropertyTreeNode" /> instance is equal to this instance; otherwise, <b>false</b>.</returns>
	/// <remarks>Note that the default value of a nullable type instance is <b>null</b>, not an instance of the type.</remarks>
	protected bool Equals([NotNull] PropertyTreeNode other)
	{
		// Parent comparison recurses up the chain, so two nodes are equal only when their full
		// paths to the root match.
		return
			Equals(Parent, other.Parent) &&
			PropertyDescriptor.Equals(other.PropertyDescriptor) &&
			Equals(Component, other.Component);
	}

	#endregion

	#region Private Methods

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion
}
