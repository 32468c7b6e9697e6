/*
 * Declares the type-safe server leaf whose value is a float array, closing DAServerLeaf over
 * float[] with its own read and write event-argument types. Unlike the sbyte and unsigned variants
 * it needs no CLSCompliant(false), since float is CLS-compliant.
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
/// TSDA: A server leaf with canonical type "Array of Float".
/// </summary>
[DesignableAttribute]
[ComVisible(false)]
[TypeConverter(typeof(DAServerLeafConverter<DAArrayOfSingleServerLeaf>))]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
public partial class DAArrayOfSingleServerLeaf : DAServerLeaf<float[], DAArrayOfSingleLeafReadEventArgs,
    DAArrayOfSingleLeafWriteEventArgs>
{
    /// <summary>
    /// Delegates with an empty string as the name; the two-argument constructor is the one that
    /// names the leaf and sets its access rights.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfSingleServerLeaf()
        : this(String.Empty)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfSingleServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
        : base(name, accessRights)
    {
        // Either argument being null is refused with ArgumentNullException.
        if (name == null) throw new ArgumentNullException(nameof(name));
        if (accessRights == null) throw new ArgumentNullException(nameof(accessRights));
    }
}

}
