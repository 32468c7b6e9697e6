namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation
{
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.NodeSpace;

/// <summary>
/// Type converter for <see cref="UAServerVariable" /> class.
/// Provides conversion not handled directly by the <see cref="ExpandableObjectConverter" /> class.
/// </summary>
/// <remarks>
/// According to the MSDN documentation,
/// if the <see cref="ExpandableObjectConverter"/> is used as a base class,
/// its methods <c>CanConvertFrom</c>, <c>CanConvertTo</c>, <c>ConvertFrom</c>, and <c>ConvertTo</c>
/// must be overriden to provide any conversion that is not handled directly by the <c>ExpandableObjectConverter</c>.
/// </remarks>
internal class UAServerVariableConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert the object to the specified type, using the
    /// specified context.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you want to convert to.</param>
    /// <returns>
    /// true if this converter can perform the conversion; otherwise, false.
    /// </returns>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // Reporting InstanceDescriptor support allows the designer to request constructor-call
        // code for a variable.
        if (destinationType == typeof(InstanceDescriptor))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context
    /// and culture information.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param>
    /// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
    /// <returns>
    /// An <see cref="T:System.Object"></see> that represents the converted value.
    /// </returns>
    /// <exception cref="T:System.NotSupportedException">
    /// The conversion cannot be performed.
    /// </exception>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // An empty or null string gives a default variable (empty name, Null built-in type,
        // default access levels); other strings go to the base converter.
        if (value is string stringValue && string.IsNullOrEmpty(stringValue))
        {
            return new UAServerVariable();
        }

        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and
    /// culture information.
    /// </summary>
    /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
    /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param>
    /// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
    /// <param name="destinationType">The <see cref="T:System.Type"></see> to convert the value parameter to.</param>
    /// <returns>
    /// An <see cref="T:System.Object"></see> that represents the converted value.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// The destinationType parameter is null.
    /// </exception>
    /// <exception cref="T:System.NotSupportedException">
    /// The conversion cannot be performed.
    /// </exception>
    /// <PermissionSet>
    /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
    /// 	version="1"
    /// 		Flags="UnmanagedCode" />
    /// </PermissionSet>
    [SecuritySafeCritical]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
    {
        // Check parameters
        UAServerVariable serverVariable = value as UAServerVariable;

        // We really need a to convert a UAServerVariable object, because this is what we are.
        // If the value is not null, yet we did not get a UAServerVariable object,
        // this is a sign of somebody calling us with wrong parameters.
        if (value != null && serverVariable == null)
        {
            // Only the wrong type throws; a null value is allowed and handled below.
            throw new ArgumentException("The value passed to a type converter is not a UAServerVariable, but a '" + value.GetType() + "'.", nameof(value));
        }

        if (destinationType == typeof(InstanceDescriptor))
        {

            // If the source value is null, just produce an empty string
            if (value == null)
            {
                // A null variable produces an empty string instead of an InstanceDescriptor.
                return string.Empty;
            }

            // Generate code of a constructor invocation;
            // choose constructor overload based on which properties have non-default values.
            if (serverVariable.AccessLevels == UAServerVariable.DefaultAccessLevels)
            {
                if (serverVariable.BuiltInType == UAServerVariable.DefaultBuiltInType)
                {
                    // Name is checked only when both other properties are defaults, because every
                    // longer overload passes the name anyway.
                    if (string.IsNullOrEmpty(serverVariable.Name))
                    {
                        return new InstanceDescriptor(
                            typeof(UAServerVariable).GetConstructor(Type.EmptyTypes),
                            Array.Empty<object>());
                    }
                    return new InstanceDescriptor(
                        typeof(UAServerVariable).GetConstructor(new[] {typeof(string)}),
                        new object[] {serverVariable.Name});
                }
                return new InstanceDescriptor(
                    typeof(UAServerVariable).GetConstructor(new[] {typeof(string), typeof(UABuiltInType)}),
                    new object[] {serverVariable.Name, serverVariable.BuiltInType});
            }
            return new InstanceDescriptor(
                typeof(UAServerVariable).GetConstructor(new[] { typeof(string), typeof(UABuiltInType), typeof(UAAccessLevels) }),
                new object[] { serverVariable.Name, serverVariable.BuiltInType, serverVariable.AccessLevels });
        }

        // For any other conversion, call the base implementation.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
}
