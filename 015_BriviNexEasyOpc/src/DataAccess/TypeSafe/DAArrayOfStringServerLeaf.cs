/*
 * Declares the type-safe server leaf whose value is a string array, built by closing DAServerLeaf
 * over string[] and the string-array read and write event arguments. Component-model conversion
 * goes through DAServerLeafConverter for this type, and COM cannot see it.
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
/// TSDA: A server leaf with canonical type "Array of String".
/// </summary>
[DesignableAttribute]
[ComVisible(false)]
[TypeConverter(typeof(DAServerLeafConverter<DAArrayOfStringServerLeaf>))]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
public partial class DAArrayOfStringServerLeaf : DAServerLeaf<string[], DAArrayOfStringLeafReadEventArgs,
    DAArrayOfStringLeafWriteEventArgs>
{
    /// <summary>
    /// Supplies an empty name through constructor chaining, giving an unnamed leaf.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfStringServerLeaf()
        : this(String.Empty)
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfStringServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
        : base(name, accessRights)
    {
        // Both arguments must be non-null; either null throws ArgumentNullException with that
        // parameter's name.
        if (name == null) throw new ArgumentNullException(nameof(name));
        if (accessRights == null) throw new ArgumentNullException(nameof(accessRights));
    }
}

}
