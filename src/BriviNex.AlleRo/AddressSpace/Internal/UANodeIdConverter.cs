/*
 * Converts whole UANodeId values for type-descriptor based editing and design-time serialization.
 * An empty string converts to a freshly constructed UANodeId rather than null, and other inputs go
 * to the base converter. ConvertTo first rejects any non-null value that is not a UANodeId. For an
 * InstanceDescriptor target, it then describes how to rebuild the node id from one of two public
 * constructors. Other targets fall back to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.AddressSpace.Internal
{
    /// <summary>
    /// <see cref="UANodeId"/> converter data for <see cref="PropertyDescriptor"/> attributes.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UANodeIdConverter : ExpandableObjectConverter
    {
        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext? context, Type destinationType)
        {
            // InstanceDescriptor is advertised so that code serializers can ask for a constructor
            // call that recreates the value; ConvertTo implements that target.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object? ConvertFrom(ITypeDescriptorContext? context, System.Globalization.CultureInfo? culture, object value)
        {
            // Allow empty string to be interpreted as null
            if ((value is string text) && (text == ""))
            {
                // A default-constructed node id is returned, so the property receives an object
                // rather than a null reference.
                return new UANodeId();
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <inheritdoc />
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object? ConvertTo(
            [CanBeNull] ITypeDescriptorContext? context, [CanBeNull] System.Globalization.CultureInfo? culture,
            [CanBeNull] object? value, Type destinationType)
        {
            var uaNodeIdValue = value as UANodeId;
            // This type check runs before the target is examined, so a non-UANodeId value fails
            // for every destination, string included, while null passes through.
            if ((value != null) && (uaNodeIdValue == null))
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.UANodeIdConverter_ConvertTo_NotAUANodeId, value.GetType()), nameof(value));
            }

            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value == null)
                {
                    return string.Empty;
                }

                // A non-null node id is written through the (int, string, object) constructor with its
                // namespace index, namespace URI string and identifier, so all parts survive reloading.
                if (!uaNodeIdValue!.IsNull)
                {
                    // The null-forgiving operator assumes the (int, string, object) constructor
                    // exists; changing that signature would make GetConstructor return null here,
                    // and that null would then be passed to InstanceDescriptor.
                    var constructorInfo = typeof(UANodeId).GetConstructor(new Type[] { typeof(int), typeof(string), typeof(object) })!;
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo,
                        new object?[] { uaNodeIdValue.NamespaceIndex, uaNodeIdValue.NamespaceUriString, uaNodeIdValue.Identifier });
                }

                // A null node id is described through the parameterless constructor with an empty
                // argument array, so reloading produces the same value as new UANodeId().
                var defaultConstructorInfo = typeof(UANodeId).GetConstructor(Type.EmptyTypes)!;
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(defaultConstructorInfo, new object[0]);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
