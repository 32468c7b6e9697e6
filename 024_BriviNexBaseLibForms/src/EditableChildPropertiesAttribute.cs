using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Indicates that child properties of an expandable parent property are editable.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When <see cref="ChildEditable"/> is set to true, child properties of a property having this attribute will
    /// appear as editable, just like the parent property.
    /// </para>
    /// <para>
    /// Note that what is editable is each child property corresponding to a simple property of a struct or a class
    /// of the parent property. It does not recursively allow editing more child classes of these child properties.
    /// </para>
    /// </remarks>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    public sealed class EditableChildPropertiesAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of <see cref="EditableChildPropertiesAttribute"/>.
        /// </summary>
        /// <param name="childEditable">A value of true/nonzero indicates that child properties of an expandable
        /// parent property are editable; false/zero otherwise.
        /// Specify <see cref="Boolean.TrueString"/> when instantiating this class from XAML.
        /// </param>
        public EditableChildPropertiesAttribute(bool childEditable)
        {
            // ExpandableStructConverter looks for this on the descriptor of the property being
            // expanded. A value of false has the same effect as leaving the attribute off.
            this.ChildEditable = childEditable;
        }

        /// <summary>
        /// Gets a value indicating whether child properties of an expandable parent property are editable.
        /// </summary>
        public bool ChildEditable { get; private set; }
    }
}
