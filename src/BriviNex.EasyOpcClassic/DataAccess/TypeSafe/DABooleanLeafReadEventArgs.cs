/*
 * Specializes the generic read event arguments for bool, giving a bool leaf a concrete type to use
 * as TLeafReadEventArgs so handlers get a DAVtq<bool>.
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
public class DABooleanLeafReadEventArgs : DALeafReadEventArgs<bool>
{
    /// <summary>
    /// The parameterless form meets the new() constraint; the leaf's factory then sets Vtq and
    /// ErrorCode with an object initializer.
    /// </summary>
    public DABooleanLeafReadEventArgs() : this(new DAVtq<bool>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DABooleanLeafReadEventArgs([NotNull] DAVtq<bool> vtq, int errorCode) : base(vtq, errorCode)
    {
        // Checked after base(vtq, errorCode) has run.
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
