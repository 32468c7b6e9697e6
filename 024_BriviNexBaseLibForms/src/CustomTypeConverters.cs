using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Converts a struct to an expandable list of properties, overriding the underlying struct's default converter.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    public class ExpandableStructConverter : TypeConverter
    {
        /// <summary>
        /// Gets a collection of the instance properties and fields of the struct given by the value parameter.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" />
        /// that provides a format context.
        /// </param>
        /// <param name="value">The struct value for which to get properties.
        /// </param>
        /// <param name="attributes"></param>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.PropertyDescriptorCollection" /> with the properties and fields
        /// of the struct.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
            // Indicates whether the child properties are editable.
            bool childEditable = false;

            // Determine whether the context instance is the value itself.
            if (context != null && context.Instance != null && context.Instance == value)
            {
                // Same instance
                childEditable = true;
            }
            // Now, is the child property editable?
            else if (context != null && context.PropertyDescriptor != null)
            {
                // Otherwise children are editable only when the expanded property carries
                // EditableChildPropertiesAttribute with ChildEditable true.
                EditableChildPropertiesAttribute editableChildPropertiesAttribute = context.PropertyDescriptor.Attributes.OfType<EditableChildPropertiesAttribute>().FirstOrDefault();
                if (editableChildPropertiesAttribute != null && editableChildPropertiesAttribute.ChildEditable)
                {
                    childEditable = true;
                }
            }

            // The == test above compares references. It holds only when the context instance is
            // the very same boxed struct, e.g. when the struct itself is the object being
            // inspected. Members are taken from the runtime type of the value.
            return value.GetType().GetInstancePropertiesAndFields(attributes, !childEditable);
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context">Ignored.</param>
        /// <returns>Always true.
        /// </returns>
        public override bool GetPropertiesSupported([CanBeNull]ITypeDescriptorContext context)
        {
            // Always true, whatever the context, so every value using this converter is offered as
            // expandable.
            return true;
        }
    }


    /// <summary>
    /// This class is used for passing a type of a generic object, so that <see cref="ExpandableStaticObjectConverter"/>
    /// class can expand it.
    /// </summary>
    [TypeConverter(typeof(ExpandableStaticObjectConverter))]
    [ComVisible(false)]
    public class StaticObject2
    {
        /// <summary>
        /// Initializes the instance with a specified type.
        /// </summary>
        /// <param name="type">The type for which to expand the static members.</param>
        public StaticObject2([NotNull] Type type)
        {
            // Rejecting null keeps the [NotNull] promise of ObjectType.
            Contract.Requires<ArgumentNullException>(type != null, "type");

            this.ObjectType = type;
        }

        /// <summary>
        /// Gets the object type.
        /// </summary>
        [NotNull]
        public Type ObjectType { get; private set; }
    }

    /// <summary>
    /// Converts an object provided as a static object to an expandable list of its static properties.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    public class ExpandableStaticObjectConverter : TypeConverter
    {
        /// <summary>
        /// Gets a collection of the static properties and fields of the type carried by the value parameter.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" />
        /// that provides a format context.
        /// </param>
        /// <param name="value">A <see cref="StaticObject2"/> that specifies the type
        /// for which to get static properties.
        /// </param>
        /// <param name="attributes"></param>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.PropertyDescriptorCollection" />
        /// with the static properties and fields of the type.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override PropertyDescriptorCollection GetProperties([CanBeNull]ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
            StaticObject2 staticObject = value as StaticObject2;
            // The value only carries the type. Static members need no instance, which is why
            // StaticObject2 wraps a Type. Any other value passes a null type to the extension
            // method.
            return (staticObject == null ? null : staticObject.ObjectType).GetStaticPropertiesAndFields(attributes, false, true);
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context">Ignored.</param>
        /// <returns>Always true.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool GetPropertiesSupported([CanBeNull]ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Converts an object to an expandable list of its properties and fields.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    public class ExpandableInstanceObjectConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Gets a collection of the properties and instance fields of the object specified by the value
        /// parameter, using the specified context and attributes.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" />
        /// that provides a format context.
        /// </param>
        /// <param name="value">The object for which to get properties and fields.
        /// </param>
        /// <param name="attributes"></param>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.PropertyDescriptorCollection" />
        /// with the properties and fields that are exposed for this object.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Properties come from the standard expandable converter. Fields are queried
            // separately from the runtime type of the value.
            var properties = base.GetProperties(context, value, attributes);
            // A null value passes a null type to the extension method.
            var fields = (value == null ? null : value.GetType()).GetInstanceMembers(attributes, false, System.Reflection.MemberTypes.Field);

            // If one of these collections is empty, there is nothing to do.
            if (properties.Count == 0)
                return fields;
            // When either part is empty, the other collection is returned as is, with no copy.
            if (fields.Count == 0)
                return properties;

            // At the moment, we use the old .NET Framework 1.1 PropertyDescriptorCollection collection,
            // for its ease in adding and removing items.
            var result = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            // A new collection is built because the ones returned by the type descriptor can be
            // read-only, and Add on them throws. Properties are added before fields, so fields
            // follow properties in the result.
            foreach (PropertyDescriptor descriptor in properties)
                result.Add(descriptor);
            foreach (PropertyDescriptor descriptor in fields)
                result.Add(descriptor);
            return result;
        }

        /// <summary>
        /// Returns whether this class supports properties, using the specified context.
        /// </summary>
        /// <param name="context">Ignored.</param>
        /// <returns>Always true.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool GetPropertiesSupported([CanBeNull]ITypeDescriptorContext context)
        {
            // Always true, whatever the context.
            return true;
        }
    }
}
