/*
 * Converts UAQualifiedName values to and from text and to InstanceDescriptor, so designers and
 * property grids can show, edit and serialize them as code. Incoming text is parsed by the
 * standard qualified name parser, and empty text gives a default-constructed name. Outgoing text
 * is produced by Format, using the OPC-UA standard namespace URI as the default. For
 * InstanceDescriptor, ConvertTo picks a way to rebuild the value based on which parts it has: a
 * parameterless constructor, a predefined member, CreateStandard, or a constructor that matches
 * whether a namespace index and a URI string are present. A XAML context changes the answers for
 * string conversion.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Utilities.Internal;

#endregion

namespace BriviNex.EasyOpc.UA.AddressSpace.Implementation
{
    /// <summary>
    /// The tester type is given as an assembly-qualified string, so this assembly needs no
    /// compile-time reference to the assembly that defines it.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UAQualifiedNameConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Compares the namespace of the context object's runtime type with System.Xaml. A null
        /// context counts as not XAML.
        /// </summary>
        private static bool IsXamlContext([CanBeNull] ITypeDescriptorContext context)
        {
            return (context != null) && (context.GetType().Namespace == "System.Xaml");
        }

        /// <summary>
        /// Strings can be converted from in addition to whatever the base ExpandableObjectConverter
        /// accepts.
        /// </summary>
        public override bool CanConvertFrom([CanBeNull] ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// InstanceDescriptor is accepted in every context, which lets designer code serialization
        /// emit a constructor or member call.
        /// </summary>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            if (destinationType == typeof(string))
            {
                // Display as expandable object when shown in the Properties window (no context passed)
                // while display the expected text regardless in the Designer window
                if (IsXamlContext(context))
                    return false;
                else
                    return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Empty text becomes a default-constructed name and does not reach the parser. Any other
        /// string goes to UAQualifiedNameParser.Standard, and nothing here catches an exception the
        /// parser throws.
        /// </summary>
        public override object ConvertFrom([CanBeNull] ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string m_string)
                return (m_string == "")
                    ? new UAQualifiedName()
                    : UAQualifiedNameParser.Standard.Parse(m_string);

            // Values that are not strings are handled entirely by the base converter.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The checks run in this order: string pass-through, type check of value,
        /// InstanceDescriptor, formatting to string, and then the base converter. A null value
        /// passes the type check.
        /// </summary>
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // A string value requested as a string is returned as it is, before the type check
            // below could reject it for not being a UAQualifiedName.
            if (destinationType == typeof(string))
            {
                // This happens when doing "ToString()", no context available.
                if (value is string m_string)
                    return m_string;
            }

            var uaQualifiedName = value as UAQualifiedName;
            // Any non-null value that is not a UAQualifiedName throws ArgumentException with an
            // error id. After this point a non-null value is always a UAQualifiedName.
            if ((value != null) && (uaQualifiedName == null))
            {
                throw new ArgumentException(
                        String.Format(
                            CultureInfo.CurrentCulture,
                            Resource1.UAQualifiedNameConverter_ConvertTo_NotAUAQualifiedName,
                            value.GetType()),
                        "value")
                    .SetErrorId("BriviNex.{37A12774}");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                    return String.Empty;

                // A null qualified name is rebuilt with the parameterless constructor and no
                // arguments.
                if (uaQualifiedName.IsNull)
                {
                    return new InstanceDescriptor(
                        member: typeof(UAQualifiedName).GetConstructor(Type.EmptyTypes),
                        arguments: null);
                }

                // If the value equals a predefined standard member found by UAInternalUtilities,
                // the descriptor refers to that member directly.
                var standardQualifiedNameMemberInfo =
                    UAInternalUtilities.FindStandardQualifiedNameMemberInfo(uaQualifiedName);
                if (standardQualifiedNameMemberInfo != null)
                    return new InstanceDescriptor(standardQualifiedNameMemberInfo, arguments: null);

                // Any other standard name is rebuilt by calling the public static CreateStandard
                // with the name alone.
                if (uaQualifiedName.IsStandard)
                {
                    return new InstanceDescriptor(
                        member: typeof(UAQualifiedName).GetMethod(
                            nameof(UAQualifiedName.CreateStandard),
                            BindingFlags.Public | BindingFlags.Static),
                        arguments: new[] { uaQualifiedName.Name });
                }

                // Without a URI string, the (int, string) constructor receives the index and the
                // name. For example, index 2 and name "Temp" become new UAQualifiedName(2,
                // "Temp").
                if (!uaQualifiedName.HasNamespaceUriString)
                {
                    return new InstanceDescriptor(
                        member: typeof(UAQualifiedName).GetConstructor(new[] { typeof(int), typeof(string) }),
                        arguments: new object[] { uaQualifiedName.NamespaceIndex, uaQualifiedName.Name });
                }

                // With a URI string but no index, the (string, string) constructor receives the
                // URI and the name.
                if (!uaQualifiedName.HasNamespaceIndex)
                {
                    return new InstanceDescriptor(
                        member: typeof(UAQualifiedName).GetConstructor(new[] { typeof(string), typeof(string) }),
                        arguments: new[] { uaQualifiedName.NamespaceUriString, uaQualifiedName.Name });
                }

                // When both parts are present, the three-argument constructor receives the index,
                // the URI and the name, in that order.
                return new InstanceDescriptor(
                    member: typeof(UAQualifiedName).GetConstructor(new[] { typeof(int), typeof(string), typeof(string) }),
                    arguments: new object[] { uaQualifiedName.NamespaceIndex, uaQualifiedName.NamespaceUriString, uaQualifiedName.Name });
            }

            // A non-null value reaching this point passed the type check, so uaQualifiedName is
            // not null when Format is called.
            if ((destinationType == typeof(string)) && (value != null))
            {
                // Display as expandable object when shown in the Properties window (no context passed)
                // while display the expected text regardless in the Designer window
                if (IsXamlContext(context))
                    return false;
                else
                    return uaQualifiedName.Format("http://opcfoundation.org/UA/");
            }

            // All other destination types, and a null value requested as a string, are passed to
            // the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
