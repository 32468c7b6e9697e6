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
/// Specializes the generic read event arguments for decimal, so a decimal leaf can use this class
/// as TLeafReadEventArgs and handlers receive a DAVtq&lt;decimal&gt;.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DADecimalLeafReadEventArgs : DALeafReadEventArgs<decimal>
{
    /// <summary>
    /// Parameterless form required by the new() constraint; the leaf's factory sets Vtq and
    /// ErrorCode right after construction.
    /// </summary>
    public DADecimalLeafReadEventArgs() : this(new DAVtq<decimal>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DADecimalLeafReadEventArgs([NotNull] DAVtq<decimal> vtq, int errorCode) : base(vtq, errorCode)
    {
        // Runs after the base constructor has already taken vtq.
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
