namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browse node that represents a folder (a named grouping node) created under a base node.
/// </summary>
/// <remarks>
/// The nodes under a folder are those of its base node: a browseable that handles folders passes the base node to
/// its inner browseable.
/// </remarks>
[ComVisible(false)]
public class FolderBrowseNode : IServiceProvider
{
	/// <summary>
	/// Initializes a new instance with the base node and the folder name.
	/// </summary>
	/// <param name="baseNode">The node under which the folder has been created.</param>
	/// <param name="name">The name of the folder.</param>
	public FolderBrowseNode([NotNull] object baseNode, [NotNull] string name)
	{
		Always.RequiresNotNull(baseNode, nameof(baseNode));
		Always.RequiresNotNull(name, nameof(name));

		BaseNode = baseNode;
		Name = name;
	}

	/// <summary>
	/// The node under which the folder has been created.
	/// </summary>
	[NotNull]
	public object BaseNode { get; }

	/// <summary>
	/// The name of the folder.
	/// </summary>
	[NotNull]
	public string Name { get; }

	/// <summary>
	/// Adds a service that the folder offers (such as the root browse node of the parameters its content is browsed with).
	/// </summary>
	public void AddService([NotNull] Type serviceType, [NotNull] object serviceInstance) => _services.AddService(serviceType, serviceInstance);

	/// <summary>
	/// Returns a service the folder offers, or <see langword="null"/>.
	/// </summary>
	[CanBeNull]
	public object GetService([NotNull] Type serviceType) => _services.GetService(serviceType);

	[NotNull] private readonly System.ComponentModel.Design.ServiceContainer _services = new();

	/// <summary>
	/// Determines whether the object is a folder node with the same name under an equal base node.
	/// </summary>
	public override bool Equals([CanBeNull] object? obj)
	{
		if (ReferenceEquals(this, obj))
			return true;
		return obj is FolderBrowseNode other && obj.GetType() == GetType() &&
		       string.Equals(Name, other.Name, StringComparison.Ordinal) && Equals(BaseNode, other.BaseNode);
	}

	/// <inheritdoc />
	public override int GetHashCode() => (Name.GetHashCode() * 397) ^ BaseNode.GetHashCode();

	/// <summary>
	/// Returns the name of the folder.
	/// </summary>
	public override string ToString() => Name;
}
