using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
/// <summary>
/// Interfaces the back-end <see cref="BaseLib.NodeSpace.ComponentModelCommon.NamedComponentBackEnd"/> of an OPC-DA
/// Component to its front-end.
/// </summary>
[ComVisible(false)]
public interface IDAComponentBackEnd : IDisposable
{
	/// <summary>
	/// The OPC-DA provider's root back end.
	/// </summary>
	[NotNull]
	IDABranchBackEnd RootBackEnd { get; }
}
}
