using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
	/// <summary>
	/// Represents a node in the tree.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ContractClass(typeof(INodeContract))]
	public interface INode
	{
		/// <summary>
		/// Gets the declaration string.
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		string DeclarationString { get; }

		/// <summary>
		/// Gets an indication that the node is a branch (it has child nodes).
		/// </summary>
		bool IsBranch { get; }

		/// <summary>
		/// Gets an indication that the node is a leaf (it has no child nodes, it is a terminal node).
		/// </summary>
		bool IsLeaf { get; }

		/// <summary>
		/// Gets an indication that the node is a root (it has no parent node).
		/// </summary>
		bool IsRoot { get; }

		/// <summary>
		/// Gets the leaf name (the last component of the declaration string).
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		string Name { get; }
	}
}
