/*
 * Specializes the generic read event arguments for DateTime, letting a DateTime leaf use this
 * class as TLeafReadEventArgs so handlers see a DAVtq<DateTime>.
 */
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

[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DADateTimeLeafReadEventArgs : DALeafReadEventArgs<DateTime>
{
    /// <summary>
    /// Exists for the new() constraint; the default-constructed DAVtq and error code 0 are
    /// overwritten when the leaf's factory assigns Vtq and ErrorCode.
    /// </summary>
    public DADateTimeLeafReadEventArgs() : this(new DAVtq<DateTime>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DADateTimeLeafReadEventArgs([NotNull] DAVtq<DateTime> vtq, int errorCode) : base(vtq, errorCode)
    {
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
