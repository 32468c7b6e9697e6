/*
 * Declares the COM-visible, IUnknown-based interface for member information of an abstract data
 * type. It holds object-level members (string forms, equality, hash, type, clone) plus the three
 * naming properties Name, DisplayName and Description. Unlike the data type interfaces in this
 * document, it has no FullName, kind or field members. Its MembersFrom attributes name
 * IFormattable and _Info rather than a data type interface.
 */
namespace BriviNex.BaseLib.DataTypeModel.ComTypes;

/// <summary>
/// Member information of an abstract data type.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1716:Identifiers should not match keywords", MessageId = "ToString")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Member information of an abstract data type.")]
[System.Runtime.InteropServices.GuidAttribute("D62AD75B-EB06-4C9B-996A-B59DD73303EE")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(System.IFormattable))]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
public interface _TypeMemberInfo
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Same shape as IFormattable.ToString, matching the MembersFrom(typeof(System.IFormattable))
    /// attribute; only this overload carries VBScriptCompatible(false).
    /// </summary>
    [System.ComponentModel.Description("Formats the value of the current instance using the specified format.")]
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] System.IFormatProvider formatProvider);

    [System.ComponentModel.Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    [JetBrains.Annotations.NotNull]
    string ToString([JetBrains.Annotations.CanBeNull] string format);

    /// <summary>
    /// Returns object and is declared non-null, so callers cast the copy to the type they need.
    /// </summary>
    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Getter declared non-null, setter accepting null; DisplayName and Name below follow the same
    /// contract.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string Description
    {
        [System.ComponentModel.Description("Human-readable description of the member or data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    [JetBrains.Annotations.NotNull]
    string DisplayName
    {
        [System.ComponentModel.Description("Specifies the display name for a member or data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }

    [JetBrains.Annotations.NotNull]
    string Name
    {
        [System.ComponentModel.Description("The short descriptive name of the member or data type.")]
        get;
        [JetBrains.Annotations.CanBeNull]
        set;
    }
}
