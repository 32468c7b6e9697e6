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
/// Specializes the generic read event arguments for Single, so a float leaf can use this class as
/// TLeafReadEventArgs and handlers get a DAVtq&lt;Single&gt;.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DASingleLeafReadEventArgs : DALeafReadEventArgs<Single>
{
    /// <summary>
    /// Needed for the new() constraint; the default-constructed DAVtq&lt;Single&gt; and error code
    /// 0 are overwritten by the leaf's factory.
    /// </summary>
    public DASingleLeafReadEventArgs() : this(new DAVtq<Single>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DASingleLeafReadEventArgs([NotNull] DAVtq<Single> vtq, int errorCode) : base(vtq, errorCode)
    {
        // Checked after base(vtq, errorCode) has run.
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
