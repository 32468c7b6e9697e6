/*
 * Back-end contract behind a node. It supplies the node's name and its child back-ends, creates
 * child back-ends from a NodeFrontEnd, removes one child by name or all of them, and reports
 * rejected nodes through an event. It is disposable, so its owner has to dispose it when finished.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.NodeSpace.Internal
{
	/// ----------------------------------------------------------------------------------------------------
	/// <summary>
	/// An interface that provides node implementation back-end.
	/// </summary>
	/// <remarks>
	/// This interface should never be exposed to users.
	/// </remarks>
	/// ----------------------------------------------------------------------------------------------------

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(true)]
	public interface INodeBackEnd : IDisposable
	{
		[InvalidValue(null, typeof(System.ArgumentNullException))]
		[NotNull]
		string Name { get; }

		[NotNull]
		[ItemNotNull]
		IEnumerable<INodeBackEnd> NodeBackEndList { get; }

		/// <summary>
		/// Returns the back-end for the added child, or null. A null argument throws
		/// ArgumentNullException, and other invalid input throws ArgumentException.
		/// </summary>
		[CanBeNull]
		[Throws(typeof(System.ArgumentNullException))]
		[Throws(typeof(System.ArgumentException))]
		INodeBackEnd AddNode([NotNull] NodeFrontEnd nodeFrontEnd);

		void RemoveAllNodes();

		void RemoveNode([NotNull] string name);

		event EventHandler<NodeRejectedErrorEventArgs> NodeRejectedError;
	}
}
