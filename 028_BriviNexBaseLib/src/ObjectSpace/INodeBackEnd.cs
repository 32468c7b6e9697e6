using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
	/// <summary>
	/// The back-end implementation for a node.
	/// </summary>
	[CLSCompliant(true)]
	[ComVisible(false)]
	[ContractClass(typeof(INodeBackEndContract))]
	public interface INodeBackEnd : IDisposable
	{
		/// <summary>
		/// Gets the leaf name (the last component of the declaration string).
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		string Name { get; }
	}
}
