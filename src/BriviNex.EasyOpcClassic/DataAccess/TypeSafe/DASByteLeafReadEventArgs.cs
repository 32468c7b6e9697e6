using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Generic;

#pragma warning disable 1591

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.TypeSafe
// ReSharper restore CheckNamespace
{

/// <summary>
/// Specializes the generic read event arguments for SByte; it is marked CLSCompliant(false) because
/// sbyte is not a CLS-compliant type, and handlers receive a DAVtq&lt;SByte&gt;.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[CLSCompliant(false)]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DASByteLeafReadEventArgs : DALeafReadEventArgs<SByte>
{
    /// <summary>
    /// Meets the new() constraint; the leaf's factory then replaces the default DAVtq and error
    /// code 0 by object initializer.
    /// </summary>
    public DASByteLeafReadEventArgs() : this(new DAVtq<SByte>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DASByteLeafReadEventArgs([NotNull] DAVtq<SByte> vtq, int errorCode) : base(vtq, errorCode)
    {
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
