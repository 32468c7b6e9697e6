using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.NodeSpace
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// An interface that allows to work with a node (a node exists at every level of node hierarchy).
	/// </summary>
	/// <remarks>
	/// Instances of classes that derive this interface are usually obtained as a result of browsing,
	/// which uses the external data source to get an actual list of nodes. This list may not be stable
	/// due to the nature of the external data source. The state of an object is not updated when changes
	/// occur in the external data source. In order to eliminate the risk of obsolete information, never
	/// store instances of classes that derive this interface across program restarts. For the same reason,
	/// it is not safe to use those instances from multiple threads.
	/// </remarks>
	/// ----------------------------------------------------------------------------------------------------

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(true)]
	[ExceptionContractAnnotation(true)]
	public interface INode
	{
		/// <content>The full, formatted declaration of the node.</content>
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		[ThrowsNothing]
        string DeclarationString { get; }

		/// <summary>Determines if the node is a branch of the hierarchy.</summary>
		[ThrowsNothing]
        bool IsBranch { get; }

		/// <summary>Determines if the node is a leaf of the hierarchy.</summary>
		[ThrowsNothing]
        bool IsLeaf { get; }

		/// <summary>Determines if the node is the root of the hierarchy.</summary>
		[ThrowsNothing]
        bool IsRoot { get; }

		/// <summary>Name of the node.</summary>
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		[ThrowsNothing]
        string Name { get; }

		/// <summary>A read-only collection of child nodes.</summary>
		/// <returns>
		/// A node list containing child nodes for the current node. If the current node does
		/// not allow child nodes, then an empty object (not a null reference) is returned.
		/// </returns>
		/// <remarks>
		/// The Nodes list is a new object every time the property is queried, so if you need to access the
		/// list repeatedly, you must copy the reference to your own variable.
		/// </remarks>
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[ItemNotNull]
		[NotNull]
		[ThrowsNothing]
		NodeCollection Nodes { get; }

		/// <summary>Gets an arbitrary object associated with the Node.</summary>
		[CanBeNull]
		[ThrowsNothing]
		object State { get; }
	}
}
