using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.ComponentModel
{
/// <summary>
/// Declares whether properties of the child object (which is local to the parent) are editable or read-only.
/// </summary>
/// <remarks>
/// <para>If the parent object implements <see cref="ILocalInstanceCreation"/>, then <see cref="EditableChildPropertiesAttribute"/> can be applied on a
/// class that implements <see cref="ILocalInstance"/>, which will thus be considered to be a local instance. The virtual property of such object
/// will be displayed expandable and can be either editable or read-only, which is declared by the <see cref="EditableChildPropertiesAttribute"/>
/// instance.</para>
/// </remarks>
[System.AttributeUsage(System.AttributeTargets.Property)]
[ComVisible(false)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public sealed class EditableChildPropertiesAttribute : System.Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="childEditable">
    /// Use <strong>true</strong> if child properties are editable, or <strong>false</strong> is child properties are only readable.
    /// </param>
    public EditableChildPropertiesAttribute(bool childEditable)
    {
        // ChildEditable has a private setter, and this is its only assignment. The value is fixed
        // once the attribute is constructed. The attribute applies to properties only.
        ChildEditable = childEditable;
    }

    /// <summary>
    /// Returns a value indicating whether properties of the child object are editable.
    /// </summary>
    /// <value>
    /// <strong>true</strong> if and only if properties of the child object are editable.
    /// </value>
    public bool ChildEditable { get; private set; }
}
}
