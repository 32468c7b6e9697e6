/*
 * Lets designers and property grids handle UABrowsePath values in two ways: an empty string
 * becomes a new default path, and a path becomes an InstanceDescriptor naming the smallest public
 * constructor that can rebuild it in generated code. CanConvertTo reports the InstanceDescriptor
 * target that ConvertTo then builds itself. All other sources and targets go to the expandable
 * object base. ConvertTo rejects any non-null value that is not a UABrowsePath before it looks at
 * the target type.
 */
#region Use Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// A type converter for <see cref="UABrowsePath"/>.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UABrowsePathConverter : ExpandableObjectConverter
    {
        #region Operations (overridden)

        /// <summary>
        /// Returns true for InstanceDescriptor whatever the context, because ConvertTo below builds
        /// that descriptor itself.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only the exact empty string is matched here; null, non-empty strings and non-string
            // values all go to the base converter.
            string valueAsString = value as string;
            if (valueAsString != null && valueAsString == "")
            {
                // A cleared text field gives a usable default path rather than null.
                return new UABrowsePath();
            }

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Check if not null, but cannot be converted
            UABrowsePath valueAsType = value as UABrowsePath;
            // This check runs before the target type is tested, so a value of the wrong type
            // throws even when only a string is requested; null passes through.
            if ((value != null) && (valueAsType == null))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.UABrowsePathConverter_ConvertTo_NotAUABrowsePath,
                    value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null path gives an empty string instead of a descriptor.
                if (value == null)
                {
                    return string.Empty;
                }

                // If StartingNodeId is not the default, construct a new path using (UANodeId, UABrowsePathElement[]) or (UANodeId);
                // otherwise if there are any elements, use (UABrowsePathElement[]); otherwise simply use an instance without parameters.
                if (valueAsType.StartingNodeId != UABrowsePath.DefaultStartingNodeId)
                {
                    // Two facts pick the constructor. With a custom start node and two elements,
                    // the descriptor passes the node id and a two-item array to (UANodeId,
                    // IEnumerable<UABrowsePathElement>); with a custom start node and no elements,
                    // it passes only the node id to (UANodeId).
                    if (valueAsType.Length != 0)
                    {
                        ConstructorInfo constructorInfo = typeof(UABrowsePath).GetConstructor(
                            new[] { typeof(UANodeId), typeof(IEnumerable<UABrowsePathElement>) });
                        // ToArray turns the elements into a concrete array, so the descriptor
                        // carries a single fixed argument for the IEnumerable parameter.
                        return new InstanceDescriptor(constructorInfo,
                            new object[] { valueAsType.StartingNodeId, valueAsType.Elements.ToArray() });
                    }
                    else
                    {
                        ConstructorInfo constructorInfo = typeof(UABrowsePath).GetConstructor(
                            new[] { typeof(UANodeId) });
                        return new InstanceDescriptor(constructorInfo,
                            new object[] { valueAsType.StartingNodeId });
                    }
                }
                else
                {
                    // With the default start node, the node id is not passed, so the rebuilt call
                    // carries only the elements.
                    if (valueAsType.Length != 0)
                    {
                        ConstructorInfo constructorInfo = typeof(UABrowsePath).GetConstructor(
                            new[] { typeof(IEnumerable<UABrowsePathElement>) });
                        return new InstanceDescriptor(constructorInfo,
                            new object[] { valueAsType.Elements.ToArray() });
                    }

                    // Default start node and no elements: the parameterless constructor with an
                    // empty argument array.
                    ConstructorInfo constructorInfo2 = typeof(UABrowsePath).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo2, new object[0]);
                }
            }

            // Every other target, including string, goes to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
