using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{                                               
/// <summary>
/// Interfaces the engine <see cref="DANodeBackEnd"/> of an OPC-DA leaf to its front-end.
/// </summary>
public interface IDALeafBackEnd : ILeafBackEnd, IDANodeBackEnd
{
	/// <summary>
	/// Access rights.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	DAAccessRight AccessRights { get; set; }

	/// <summary>
	/// Canonical data type.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	VarType CanonicalDataType { get; set; }

	/// <summary>
	/// Occurs when the inner <see cref="ILeafBackEnd.ReadableReference"/> gets set.
	/// </summary>
	event EventHandler<DALeafReadEventArgs> Read;

	/// <summary>
	/// Occurs when the inner <see cref="ILeafBackEnd.WritableReference"/> gets set.
	/// </summary>
	event EventHandler<DALeafWriteEventArgs> Write;
}
}
