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
    #region UAAttributePointWriteParametersTypeConverter

/// <summary>
/// Internal type converter for <see cref="UAAttributePointWriteParameters"/>.
/// </summary>
/// <threadsafety static="true" instance="false"/>
internal
class UAAttributePointWriteParametersTypeConverter : ExpandableObjectConverter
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
        // that constructs the write parameters.
        if (destinationType == typeof(InstanceDescriptor))
            return true;

        // Other destination types are left to ExpandableObjectConverter, which keeps the
        // parameters expandable in a property grid.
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
        // Only an exact empty string decodes to default write parameters; null and non-empty
        // strings go to the base converter.
        if ((stringValue != null) && (stringValue == String.Empty))
            return new UAAttributePointWriteParameters();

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
UAAttributePointWriteParameters point = value as UAAttributePointWriteParameters;
// A non-null value of any other type is rejected before the destination type is checked.
if ((value != null) && (point == default(UAAttributePointWriteParameters)))
    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.UAAttributePointWriteParametersTypeConverter_ConvertTo_UAAttributePointWriteParameters, value.GetType()), nameof(value));
        // To InstanceDescriptor
        if (destinationType == typeof(InstanceDescriptor))
        {
            // We could have an instance descriptor created only for string representation. However, this is meant to look like an
            // auto-generated code - that is, to be understood by the user and reasonably close what is shown at the designer.
            if (value == null)
                return string.Empty;

            // Relies on a public parameterless constructor of UAAttributePointWriteParameters;
            // removing it breaks designer serialization.
            ConstructorInfo constructor = typeof(UAAttributePointWriteParameters).GetConstructor(Type.EmptyTypes);
            // isComplete is false, so the serializer also emits the property assignments; the
            // empty argument array matches the parameterless constructor.
            return new InstanceDescriptor(constructor, new object[] { }, false);
        }

        // Encode anything else
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

    #endregion
}
