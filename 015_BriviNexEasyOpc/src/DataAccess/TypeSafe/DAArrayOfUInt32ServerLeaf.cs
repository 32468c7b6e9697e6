/*
 * Declares the type-safe server leaf whose value is a uint array by closing DAServerLeaf over
 * uint[] and its read and write event-argument types. Since uint is outside the CLS it carries
 * CLSCompliant(false); it is not COM-visible and uses DAServerLeafConverter for conversion.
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
/// TSDA: A server leaf with canonical type "Array of Unsigned 32-bit Integer".
/// </summary>
[CLSCompliant(false)]     // non-standard type "uint"
[DesignableAttribute]
[ComVisible(false)]
[TypeConverter(typeof(DAServerLeafConverter<DAArrayOfUInt32ServerLeaf>))]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
public partial class DAArrayOfUInt32ServerLeaf : DAServerLeaf<uint[], DAArrayOfUInt32LeafReadEventArgs,
    DAArrayOfUInt32LeafWriteEventArgs>
{
    /// <summary>
    /// Passes an empty string as the name along the constructor chain, yielding an unnamed leaf.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfUInt32ServerLeaf()
        : this(String.Empty)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfUInt32ServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
        : base(name, accessRights)
    {
        // Either argument being null raises ArgumentNullException naming it.
        if (name == null) throw new ArgumentNullException(nameof(name));
        if (accessRights == null) throw new ArgumentNullException(nameof(accessRights));
    }
}

}
