using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Interface implemented by instances capable of holding a <see cref="LicensingContext"/>.
/// </summary>
[ComVisible(false)]
[ContractClass(typeof(LicensingContextHolderContract))]
[InterfaceCompositor(typeof(LicensingContextHolderCompositor))]
public interface ILicensingContextHolder
{
    /// <summary>
    /// The <see cref="LicensingContext"/> instance.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    LicensingContext Context { get; set; }
}
