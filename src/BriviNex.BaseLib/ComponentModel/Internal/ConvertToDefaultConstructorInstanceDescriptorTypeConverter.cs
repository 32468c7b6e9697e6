using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Represents a type converter that converts any object to an <see cref="InstanceDescriptor" />.
/// </summary>
[ComVisibleAttribute(false)]
public class ConvertToDefaultConstructorInstanceDescriptorTypeConverter : ForwardingTypeConverter
{
    /// <summary>
    /// Values must be this type or a subclass of it. Its public parameterless constructor is what
    /// the instance descriptor points at.
    /// </summary>
    [NotNull]
    private readonly Type _destinationType;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerTypeConverter"></param>
    /// <param name="destinationType"></param>
    public ConvertToDefaultConstructorInstanceDescriptorTypeConverter(
        [NotNull] TypeConverter innerTypeConverter, [NotNull] Type destinationType)
        : base(Always.PassThroughNonNull(innerTypeConverter, nameof(innerTypeConverter)))
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        this._destinationType = destinationType;
    }

    /// <summary>
    /// Determines whether this converter can convert an object to the given destination type, using the specified context.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="destinationType">A System.Type that represents the type you want to convert to.</param>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // InstanceDescriptor is offered in every context, whatever the inner converter supports.
        if (destinationType == typeof(InstanceDescriptor))
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    /// <param name="destinationType"></param>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        Always.RequiresNotNull(destinationType, nameof(destinationType));

        // A null value skips the type check. A value of another type throws for every destination
        // type, not only InstanceDescriptor.
        if (value != null)
        {
            Type actualValueType = value.GetType();
            if (!actualValueType.IsSameOrSubclassOf(this._destinationType))
                throw new ArgumentException($"The value passed to a type converter is not '{this._destinationType.Name}', but a '{actualValueType}'.")
                    .SetErrorId("BriviNex.{DAAF192D}");
        }

        // The descriptor calls the parameterless constructor with no arguments. Passing false for
        // isComplete tells the serializer that the value's properties still have to be written
        // after construction.
        if (destinationType == typeof(InstanceDescriptor))
        {
            if (value == null)
                return string.Empty; // Let the serializer write nothing.

            // This requires a public parameterless constructor on the type; GetConstructor returns
            // null when there is none.
            ConstructorInfo constructorInfo = this._destinationType.GetConstructor(Type.EmptyTypes);
            return new InstanceDescriptor(constructorInfo, null, false);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
}
