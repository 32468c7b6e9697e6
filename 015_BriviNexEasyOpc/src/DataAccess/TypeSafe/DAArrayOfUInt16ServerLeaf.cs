/*
 * Declares the type-safe server leaf whose value is a ushort array, closing DAServerLeaf over
 * ushort[] and the matching event-argument types. Because ushort appears in its public surface it
 * is marked non-CLS-compliant; it is also hidden from COM and converted through
 * DAServerLeafConverter.
 */
#nullable enable

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.DataAccess.Generic;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{

/// <summary>
/// TSDA: A server leaf with canonical type "Array of Unsigned 16-bit Integer".
/// </summary>
[CLSCompliant(false)]     // non-standard type "ushort"
[DesignableAttribute]
[ComVisible(false)]
[TypeConverter(typeof(DAServerLeafConverter<DAArrayOfUInt16ServerLeaf>))]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
public partial class DAArrayOfUInt16ServerLeaf : DAServerLeaf<ushort[], DAArrayOfUInt16LeafReadEventArgs,
    DAArrayOfUInt16LeafWriteEventArgs>
{
    /// <summary>
    /// Chains with an empty name, so the leaf is created unnamed.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfUInt16ServerLeaf()
        : this(String.Empty)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfUInt16ServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
        : base(name, accessRights)
    {
        // Rejects a null name or null access rights with ArgumentNullException for that parameter.
        if (name == null) throw new ArgumentNullException(nameof(name));
        if (accessRights == null) throw new ArgumentNullException(nameof(accessRights));
    }
}

}
