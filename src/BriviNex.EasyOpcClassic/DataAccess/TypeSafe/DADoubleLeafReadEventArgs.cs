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
/// Specializes the generic read event arguments for double, so a double leaf can use this class as
/// TLeafReadEventArgs and handlers get a DAVtq&lt;double&gt;.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[System.Runtime.InteropServices.ComVisible(false)]
public class DADoubleLeafReadEventArgs : DALeafReadEventArgs<double>
{
    /// <summary>
    /// Satisfies the new() constraint; the default DAVtq&lt;double&gt; and error code 0 are
    /// placeholders that the leaf's factory replaces through an object initializer.
    /// </summary>
    public DADoubleLeafReadEventArgs() : this(new DAVtq<double>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DADoubleLeafReadEventArgs([NotNull] DAVtq<double> vtq, int errorCode) : base(vtq, errorCode)
    {
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
