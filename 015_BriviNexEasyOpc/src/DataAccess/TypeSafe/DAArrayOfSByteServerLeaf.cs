/*
 * Declares the type-safe server leaf whose value is an sbyte array, by closing the generic
 * DAServerLeaf over sbyte[] and its matching read and write event-argument types. It is marked
 * non-CLS-compliant, kept out of COM, and converted through DAServerLeafConverter.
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
/// TSDA: A server leaf with canonical type "Array of Signed Byte".
/// </summary>
[CLSCompliant(false)]     // non-standard type "sbyte"
[DesignableAttribute]
[ComVisible(false)]
[TypeConverter(typeof(DAServerLeafConverter<DAArrayOfSByteServerLeaf>))]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
public partial class DAArrayOfSByteServerLeaf : DAServerLeaf<sbyte[], DAArrayOfSByteLeafReadEventArgs,
    DAArrayOfSByteLeafWriteEventArgs>
{
    /// <summary>
    /// Chains with an empty string, so a leaf built this way starts with no name.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfSByteServerLeaf()
        : this(String.Empty)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfSByteServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
        : base(name, accessRights)
    {
        // A null name or null access rights ends construction with ArgumentNullException naming
        // that parameter.
        if (name == null) throw new ArgumentNullException(nameof(name));
        if (accessRights == null) throw new ArgumentNullException(nameof(accessRights));
    }
}

}
