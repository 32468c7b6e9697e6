using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    #region Class ExpandableStructConverter

    /// <summary>
    /// A type converter for structures (value types).
    /// </summary>
    /// <remarks>
    /// This type is interface-compatible with <see cref="ExpandableObjectConverter"/>.
    /// </remarks>
    /// <seealso cref="ExpandableObjectConverter"/>
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ExpandableStructConverter : TypeConverter
    {
        /// <summary>
        /// Returns a collection of properties for the given object value.
        /// </summary>
        /// <returns>
        /// The property descriptor collection.
        /// </returns>
        /// <remarks>
        /// This is the reason this class is here. Otherwise it does the same as the base implementation.
        /// </remarks>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> object, representing the context to which the
        /// property belongs.</param>
        /// <param name="value">The object value to get the properties of.</param>
        /// <param name="attributes">An <see cref="Attribute"/> array that specifies the property attributes to
        /// include in the property collection.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
            // Copied from base implementation to here...
            bool allowExpansion = false;
            // This follows the base expansion rule. Child members stay editable only when the
            // value is the grid's own instance, or when the owning property's
            // EditableChildPropertiesAttribute allows child edits. Otherwise every member is
            // created read-only.
            if (context != null)
            {
                if (context.Instance != null && context.Instance == value)
                {
                    allowExpansion = true;
                }
                else if (context.PropertyDescriptor != null)
                {
                    EditableChildPropertiesAttribute editableChildPropertiesAttribute =
                        context.PropertyDescriptor.Attributes.OfType<EditableChildPropertiesAttribute>()
                            .FirstOrDefault();

                    if (editableChildPropertiesAttribute != null && editableChildPropertiesAttribute.ChildEditable)
                    {
                        allowExpansion = true;
                    }
                }
            }
            // A null value throws here, because GetType is called on it directly.
            return PropertyDescriptorExtension.GetInstancePropertiesAndFields(value.GetType(), attributes,
                !allowExpansion);
        }

        /// <summary>
        /// Returns a value indicating whether this object supports properties.
        /// By default, this is false.
        /// </summary>
        public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
        {
            // Always true, so the grid offers expansion for every struct value.
            return true;
        }
    }

    #endregion
}
