/*
 * Type converter for NodeFrontEnd that lets designer code serialization rebuild an instance
 * through one of its public constructors. It also turns an empty string back into a new blank
 * NodeFrontEnd. ConvertTo picks the parameterless constructor or the one taking a string,
 * depending on whether Name is set. Other values and destination types fall back to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.NodeSpace.Implementation
{
    internal class NodeFrontEndConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
        {
            // Advertising InstanceDescriptor is what lets a code serializer ask ConvertTo for a
            // constructor call.
            if (destinationType == typeof (InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
        {
            if (value is string sValue)
            {
                // Only a null or empty string is handled here; a non-empty string goes to the base
                // converter unchanged.
                if (string.IsNullOrEmpty(sValue))
                {
                    return new NodeFrontEnd();
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            // Null is allowed through, and any other type throws whatever the destination is, so
            // the cast below cannot fail.
            if (value is not null and not NodeFrontEnd)
            {
                throw new ArgumentException($"The value passed to a type converter is not a {nameof(NodeFrontEnd)}, but a '{value.GetType()}'.", nameof(value)).SetErrorId("BriviNex.{7FE76F5B}");
            }

            var nodeFrontEnd = (NodeFrontEnd?) value;

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (nodeFrontEnd is null)
                {
                    return string.Empty;
                }

                // With no name, the descriptor calls new NodeFrontEnd() with no arguments; with a
                // name such as "A", it calls new NodeFrontEnd("A").
                if (string.IsNullOrEmpty(nodeFrontEnd.Name))
                {
                    return new InstanceDescriptor(typeof(NodeFrontEnd).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
                }

                return new InstanceDescriptor(typeof(NodeFrontEnd).GetConstructor(new[] {typeof(string)}), new object[] {nodeFrontEnd.Name});
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
