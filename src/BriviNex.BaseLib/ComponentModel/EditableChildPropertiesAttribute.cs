using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComponentModel
{

#region Class EditableChildPropertiesAttribute

/// <summary>
/// Specifies whether child properties are editable.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
[ComVisible(false)]
public sealed class EditableChildPropertiesAttribute : Attribute
{

#region Construction

/// <summary>
/// Initializes a new instance.
/// </summary>
/// <param name="childEditable"> Determines whether child properties are editable. </param>
public EditableChildPropertiesAttribute(bool childEditable)
{
    // Set once here. There is no parameterless constructor, so every use of the attribute must
    // state the flag explicitly.
    ChildEditable = childEditable;
}

#endregion // Construction

/// <summary>
/// Gets whether child properties are editable.
/// </summary>
public bool ChildEditable { get; }

} // public sealed class EditableChildPropertiesAttribute

#endregion // Class EditableChildPropertiesAttribute

} // namespace BriviNex.BaseLib.ComponentModel
