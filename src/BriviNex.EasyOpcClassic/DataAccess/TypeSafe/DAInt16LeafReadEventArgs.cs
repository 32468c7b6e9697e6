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
/// Specializes the generic read event arguments for Int16, so a short leaf can name this class as
/// TLeafReadEventArgs and handlers get a DAVtq&lt;Int16&gt;.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DAInt16LeafReadEventArgs : DALeafReadEventArgs<Int16>
{
    /// <summary>
    /// Required by the new() constraint; the leaf's factory overwrites the default-constructed
    /// DAVtq and error code 0 by object initializer.
    /// </summary>
    public DAInt16LeafReadEventArgs() : this(new DAVtq<Int16>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAInt16LeafReadEventArgs([NotNull] DAVtq<Int16> vtq, int errorCode) : base(vtq, errorCode)
    {
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
