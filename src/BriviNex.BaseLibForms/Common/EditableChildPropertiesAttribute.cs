using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// (<i>Implementation</i>)<br />
    /// Enables or disables editing of child properties in a PropertyGrid, similar to the
    /// VS .Net Property Grid. This attribute is useful only in a nested PropertyGrid, i.e.
    /// in the Property Grid that displays the properties of another Property Grid.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Property)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class EditableChildPropertiesAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditableChildPropertiesAttribute"/> class.
        /// </summary>
        public EditableChildPropertiesAttribute(bool childEditable)
        {
            // Fixed at construction because the setter is private. Each property that carries the
            // attribute decides once whether its child properties are editable in the
            // PropertyGrid.
            this.ChildEditable = childEditable;
        }

        /// <summary>
        /// Enables or disables editing of child properties.
        /// </summary>
        public bool ChildEditable { get; private set; }
    }
}
