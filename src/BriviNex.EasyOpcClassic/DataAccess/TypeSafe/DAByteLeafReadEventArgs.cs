/*
 * Specializes the generic read event arguments for byte, so a byte leaf can name this class as its
 * TLeafReadEventArgs and handlers receive a DAVtq<byte>.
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
public class DAByteLeafReadEventArgs : DALeafReadEventArgs<byte>
{
    /// <summary>
    /// Needed for the new() constraint; it starts from a default-constructed DAVtq&lt;byte&gt; and
    /// error code 0, both later replaced by the leaf's factory.
    /// </summary>
    public DAByteLeafReadEventArgs() : this(new DAVtq<byte>(), 0)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAByteLeafReadEventArgs([NotNull] DAVtq<byte> vtq, int errorCode) : base(vtq, errorCode)
    {
        Contract.Requires<ArgumentNullException>(vtq != null, "vtq");
    }
}

}  // namespace BriviNex.EasyOpc.DataAccess.TypeSafe
