using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.ObjectSpace
{
	/// <summary>
	/// Branch back end.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ContractClass(typeof(IBranchBackEndContract))]
	public interface IBranchBackEnd : INodeBackEnd, IDisposable
	{
		/// <summary>
		/// Gets the branch back end of a child branch of the given name,
		/// newly creates and adds it to the <see cref="IBranch.Nodes"/> collection if it does not exist.
		/// </summary>
		/// <param name="name">The name of the child node.</param>
		/// <returns>
		/// Branch back end of a child node of the given <paramref name="name"/>.
		/// </returns>
		[NotNull]
		IBranchBackEnd AddBranch([NotNull] string name);

		/// <summary>
		/// Gets the leaf back end of a child leaf of the given name,
		/// newly creates and adds it to the <see cref="IBranch.Nodes"/> collection if it does not exist.
		/// </summary>
		/// <param name="name">The name of the child node.</param>
		/// <returns>
		/// Leaf back end of a child node of the given <paramref name="name"/>.
		/// </returns>
		[NotNull]
		ILeafBackEnd AddLeaf([NotNull] string name);

		/// <summary>
		/// Removes all child nodes, both branches and leaves, from the <see cref="IBranch.Nodes"/> collection.
		/// </summary>
		void RemoveAllNodes();

		/// <summary>
		/// Removes the child branch of the given name from the <see cref="IBranch.Nodes"/> collection,
		/// if it exists.
		/// </summary>
		/// <param name="name">The name of the child branch to remove.</param>
		void RemoveBranch([NotNull] string name);

		/// <summary>
		/// Removes the child leaf of the given name from the <see cref="IBranch.Nodes"/> collection,
		/// if it exists.
		/// </summary>
		/// <param name="name">The name of the child leaf to remove.</param>
		void RemoveLeaf([NotNull] string name);
	}
}
