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
/// Specializes the generic read event arguments for Int32, letting an int leaf use this class as
/// TLeafReadEventArgs so handlers receive a DAVtq&lt;Int32&gt;.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DAInt32LeafReadEventArgs : DALeafReadEventArgs<Int32>
{
    /// <summary>
    /// Parameterless form for the new() constraint; the default DAVtq&lt;Int32&gt; and error code 0
    /// are replaced when the leaf's factory sets Vtq and ErrorCode.
    /// </summary>
    public DAInt32LeafReadEventArgs() : this(new DAVtq<Int32>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAInt32LeafReadEventArgs([NotNull] DAVtq<Int32> vtq, int errorCode) : base(vtq, errorCode)
    {
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
