namespace BriviNex.BaseLib.NodeSpace;

/// <summary>
/// The back-end of a leaf node, created by the back-end of its parent branch, and disposed of when
/// the leaf leaves the branch.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ILeafBackEnd : IDisposable
{
	/// <summary>
	/// The name of the leaf.
	/// </summary>
	[NotNull]
	string Name { get; }
}
