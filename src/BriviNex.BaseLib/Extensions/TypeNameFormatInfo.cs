/*
 * Holds the settings for turning type names into text: a TypeNameFormat choice and a list of
 * imported namespaces that the QualifiedAsNeeded format may omit. Each property setter stores the
 * value and then raises PropertyChanged with the property name, so a property grid or other
 * listener sees every assignment, even one that repeats the current value. The constructor sets
 * QualifiedAsNeeded and an empty namespace list through those setters.
 */
using BriviNex.BaseLib.Reflection.Extensions;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensions
{

/// <summary>
/// Specifies formatting of type names in the format as a strings.
/// </summary>

[CLSCompliant(true)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.51.465.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[System.Runtime.InteropServices.ComVisible(false)]
public class TypeNameFormatInfo : INotifyPropertyChanged
{
    #region TypeNameFormat
    // ------------------------------------------------------------------------

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TypeNameFormat _typeNameFormat;

    [DisplayName("Type Name Format")]
    [Description("Determines type name format.")]
    [DefaultValue(TypeNameFormat.QualifiedAsNeeded)]
    public TypeNameFormat TypeNameFormat
    {
        get { return _typeNameFormat; }
        set
        {
            _typeNameFormat = value;
            OnPropertyChanged("TypeNameFormat");
        }
    }

    #endregion

    #region ImportedNamespaces
    // ------------------------------------------------------------------------

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    [DisplayName("Imported Namespaces")]
    [Description("Specifies namespaces that is not displayed in type name if TypeNameFormat is set to TypeNameFormat.QualifiedAsNeeded.")]
    [Editor("BriviNex.BaseLib.Design.StringEnumerableEditor, BriviNex.BaseLibVSDesign, Version=5.51.465.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(TypeConverter))]
    public System.Collections.Generic.IEnumerable<string> ImportedNamespaces
    {
        get { return _importedNamespaces; }
        set
        {
            // Null is rejected, which keeps the field non-null for
            // ShouldSerializeImportedNamespaces and GetHashCode, both of which call members on it.
            Always.RequiresNotNull(value, nameof(value));
            _importedNamespaces = value;
            OnPropertyChanged("ImportedNamespaces");
        }
    }

    [NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Collections.Generic.IEnumerable<string> _importedNamespaces;

    /// <summary>
    /// Reset and ShouldSerialize methods named after the property are picked up by the
    /// component-model designer: reset restores an empty list, and the list is persisted only when
    /// it has at least one entry.
    /// </summary>
    private void ResetImportedNamespaces()
    {
        ImportedNamespaces = Enumerable.Empty<string>();
    }

    private bool ShouldSerializeImportedNamespaces()
    {
        return _importedNamespaces.Any();
    }

    #endregion

    public TypeNameFormatInfo()
    {
        TypeNameFormat = TypeNameFormat.QualifiedAsNeeded;
        // Assigning through the setters rather than the fields keeps the non-null rule; no handler
        // can be attached yet, so the events raised here reach nobody.
        ImportedNamespaces = Enumerable.Empty<string>();
    }

    /// <summary>
    /// The NonSerialized field target keeps the event's delegate out of serialized state, and
    /// Browsable(false) hides the event from property grids.
    /// </summary>
    [Browsable(false)]
    [field: NonSerialized]
    // ReSharper disable once EventNeverSubscribedTo.Global
    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([NotNull] string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>

    public override int GetHashCode()
    {
        // Combines the enumerable's own hash code with the format's; the namespace strings
        // themselves are not hashed item by item.
        return ImportedNamespaces.GetHashCode() ^ TypeNameFormat.GetHashCode();
    }

    /// <summary>
    /// Returns a <see cref="string"/> that represents the current <see cref="TypeNameFormat"/>.
    /// </summary>

    public override string ToString()
    {
        // Only the format name is returned, so two instances differing only in their namespaces
        // print the same text.
        return TypeNameFormat.ToString();
    }
}

}
