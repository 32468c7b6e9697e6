using BriviNex.BaseLib;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation;
using BriviNex.EasyOpc.Navigation;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.Browsing
// ReSharper restore CheckNamespace
{
	/// <summary>
	/// A browse node that identifies an OPC server and, optionally, an element of the server.
	/// </summary>
	[ComVisible(false)]
	[ContractClass(typeof(IServerBrowseNodeContract))]
	public interface IServerBrowseNode
	{
		/// <summary>
		/// Returns the server descriptor that is used the current browse operation.
		/// </summary>
		[NotNull]
		ServerDescriptor ServerDescriptor
		{
			// The getter is marked pure, so contract and analyzer checks may call it without side
			// effects. It is declared never to return null: every browse node names a server.
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get;
		}

		/// <summary>
		/// Returns the server element that is used the current browse operation.
		/// </summary>
		[CanBeNull]
		ServerElement ServerElement
		{
			// Null here means the node stands for the server itself and not for any element within
			// it.
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get;
		}

		/// <summary>
		/// Creates a duplicate of this browse node.
		/// </summary>
		/// <returns>The duplicate browse node.</returns>
		[NotNull]
		IServerBrowseNode Duplicate();
	}
}
