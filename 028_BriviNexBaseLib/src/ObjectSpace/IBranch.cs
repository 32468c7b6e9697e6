using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
	/// <summary>
	/// Represents a branch in the tree.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ContractClass(typeof(IBranchContract))]
	public interface IBranch
	{
		/// <summary>
		/// Gets the child nodes.
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		NodeCollection Nodes { get; }
	}
}
