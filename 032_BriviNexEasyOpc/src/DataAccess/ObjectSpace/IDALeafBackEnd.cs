using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
// ReSharper restore CheckNamespace

//! A DA leaf back-end interface.
[ContractClass(typeof(IDALeafBackEndContract))]
internal interface IDALeafBackEnd : ILeafBackEnd, IDANodeBackEnd
{
    /// <summary>
    /// Access rights.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    DAAccessRight AccessRights { get; set; }

    /// <summary>
    /// Canonical data type.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    VarType CanonicalDataType { get; set; }

    /// <summary>
    /// Occurs when the node is read.
    /// </summary>
    event EventHandler<DALeafReadEventArgs> Read;

    /// <summary>
    /// Occurs when value is written to the node.
    /// </summary>
    event EventHandler<DALeafWriteEventArgs> Write;
}

}
