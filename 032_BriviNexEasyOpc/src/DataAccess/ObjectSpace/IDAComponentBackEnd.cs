using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
// ReSharper restore CheckNamespace

//! A DAComponent object-space back-end interface.
[ComVisible(false)]
[ContractClass(typeof(IDAComponentBackEndContract))]
public interface IDAComponentBackEnd : IDisposable
{
    /// <summary>
    /// Root node back-end.
    /// </summary>
    [NotNull]
    IDABranchBackEnd RootBackEnd { get; }
}

}
