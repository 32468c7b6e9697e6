/*
 * Type converter for UABrowsePath that adds InstanceDescriptor output, so designer serialization
 * can rebuild a path through one of its public constructors. ConvertFrom maps the empty string to
 * a new default path and passes other input to ExpandableObjectConverter. ConvertTo picks the
 * constructor with two tests: whether the starting node differs from
 * UABrowsePath.DefaultStartingNodeId, and whether the path has any elements. That gives four
 * cases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
    /// <summary>
    /// Defines conversion for the <see cref="UABrowsePath"/> type.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    internal class UABrowsePathConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor lets designer serializers ask for constructor-based
            // output; any other target defers to the base converter.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            // Only the exact empty string is handled here. Any other string, including whitespace,
            // goes to the base converter.
            if ((stringValue != null) && (stringValue == ""))
                return new UABrowsePath();
            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
            Type destinationType)
        {
            UABrowsePath uaBrowsePath = value as UABrowsePath;
            // A non-null value of another type is rejected up front, so below, a non-null value
            // always means uaBrowsePath is non-null too.
            if ((value != null) && (uaBrowsePath == null))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.UABrowsePathConverter_ConvertTo_NotAUABrowsePath, value.GetType()), "value");
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value yields an empty string even when an InstanceDescriptor was
                // requested.
                if (value == null)
                    return string.Empty;
                // For example, a non-default start with two elements takes the (UANodeId,
                // IEnumerable<UABrowsePathElement>) constructor. A default start with no elements
                // takes the parameterless one.
                if (uaBrowsePath.StartingNodeId != UABrowsePath.DefaultStartingNodeId)
                    if (uaBrowsePath.Length == 0)
                    {
                        // A non-default start with no elements is rebuilt from the starting node
                        // id alone.
                        ConstructorInfo ctorWithStartingNodeIdOnly = typeof(UABrowsePath).GetConstructor(new Type[] { typeof(UANodeId) });
                        return new InstanceDescriptor(ctorWithStartingNodeIdOnly,
                            new object[] { uaBrowsePath.StartingNodeId });
                    }
                    else
                    {
                        ConstructorInfo ctorWithStartingNodeIdAndElements = typeof(UABrowsePath).GetConstructor(new Type[]
                            { typeof(UANodeId), typeof(IEnumerable<UABrowsePathElement>) });
                        // Elements are copied into a new array, so the descriptor holds a fixed
                        // snapshot that matches the IEnumerable<UABrowsePathElement> parameter.
                        return new InstanceDescriptor(ctorWithStartingNodeIdAndElements,
                            new object[] { uaBrowsePath.StartingNodeId, uaBrowsePath.Elements.ToArray() });
                    }
                else
                    if (uaBrowsePath.Length == 0)
                    {
                        // A default start with no elements needs no arguments at all.
                        ConstructorInfo ctorDefault = typeof(UABrowsePath).GetConstructor(Type.EmptyTypes);
                        return new InstanceDescriptor(ctorDefault, new object[0]);
                    }
                    else
                    {
                        // With the default start, only the elements are passed, and the
                        // constructor supplies the starting node.
                        ConstructorInfo ctorWithElementsOnly = typeof(UABrowsePath).GetConstructor(new Type[]{typeof(IEnumerable<UABrowsePathElement>)});
                        return new InstanceDescriptor(ctorWithElementsOnly, new object[] { uaBrowsePath.Elements.ToArray() });
                    }
            }
            // Destination types other than InstanceDescriptor, such as string, fall through to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
