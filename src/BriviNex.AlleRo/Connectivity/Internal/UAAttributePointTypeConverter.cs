using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

#region Used Namespaces

using BriviNex.BaseLib.Extensions;

#endregion

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    #region UAAttributePointTypeConverter

/// <summary>
/// Internal type converter for <see cref="UAAttributePoint"/>.
/// </summary>
/// <threadsafety static="true" instance="false"/>
internal
class UAAttributePointTypeConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert an object to the specified destination type.
    /// </summary>
    /// <param name="context">Context.</param>
    /// <param name="destinationType">Destination type.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // Claiming InstanceDescriptor lets the designer serializer ask this converter for code
        // that constructs a UAAttributePoint, instead of falling back to a string or a resource.
        if (destinationType == typeof(InstanceDescriptor))
            return true;

        // Every other destination type is left to ExpandableObjectConverter, so the point still
        // expands into its properties in a property grid.
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value to the type of this converter.
    /// </summary>
    /// <param name="context">Context.</param>
    /// <param name="culture">Culture.</param>
    /// <param name="value">Value to convert.</param>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Decode from string
        string stringValue = value as string;
        // Only an empty string, as tested by IsEmpty, is decoded here, into a default point; a
        // null value or any other string goes to the base converter.
        if ((stringValue != null) && (stringValue.IsEmpty()))
            return new UAAttributePoint();

        // Decode from anything else
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context">Context.</param>
    /// <param name="culture">Culture.</param>
    /// <param name="value">Value to convert.</param>
    /// <param name="destinationType">Destination type.</param>
    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public
override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
{
// Enforce type of value:
UAAttributePoint point = value as UAAttributePoint;
// A non-null value of any other type is rejected before the destination type is looked at, so no
// conversion is ever attempted on a foreign object.
if ((value != null) && (point == default(UAAttributePoint)))
    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.UAAttributePointTypeConverter_ConvertTo_UAAttributePoint, value.GetType()), nameof(value));
        // To InstanceDescriptor
        if (destinationType == typeof(InstanceDescriptor))
        {
            // We could have an instance descriptor created only for string representation. However, this is meant to look like an
            // auto-generated code - that is, to be understood by the user and reasonably close what is shown at the designer.
            if (value == null)
                return string.Empty;

            // The parameterless constructor is the only one used, so UAAttributePoint must keep a
            // public constructor with no arguments or designer serialization breaks.
            ConstructorInfo constructor = typeof(UAAttributePoint).GetConstructor(Type.EmptyTypes);
            // isComplete is false, so the serializer must also emit the property assignments after
            // the constructor call; the empty argument array has to match the constructor chosen
            // above.
            return new InstanceDescriptor(constructor, new object[] { }, false);
        }

        // Encode anything else
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

    #endregion
}
