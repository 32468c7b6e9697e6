/*
 * Turns DANodeDescriptor values into InstanceDescriptor objects naming a constructor and its
 * arguments, so a designer serializer can emit the value as a constructor call, and maps an empty
 * string back to a default descriptor. ConvertTo checks the value's type, then picks the shortest
 * constructor overload that still carries NodePath and BrowsePath when they are set. Other
 * conversions go to ExpandableObjectConverter, which also makes the descriptor expandable in a
 * property grid.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    internal class DANodeDescriptorConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Claims InstanceDescriptor as a target regardless of context; all other targets are left
        /// to the base converter.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            // Only the exact empty string yields a descriptor from the parameterless constructor;
            // other strings and values go to the base converter.
            if (value is string stringValue && stringValue == "")
            {
                return new DANodeDescriptor();
            }
            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context,
            [CanBeNull] System.Globalization.CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // Verify the type of the value
            if (value != null)
            {
                // This check precedes the destination test, so a foreign type throws
                // ArgumentException for any destination, while null is let through.
                if (!(value is DANodeDescriptor))
                {
                    throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.DANodeDescriptorConverter_ConvertTo_NotADANodeDescriptor,
                        value.GetType()), nameof(value));
                }
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value produces an empty string, not an InstanceDescriptor.
                    return string.Empty;
                }
                var daNodeDescriptor = (DANodeDescriptor)value;

                // A descriptor reporting IsNull is rebuilt with the parameterless constructor and
                // nothing else is read.
                if (daNodeDescriptor.IsNull == true)
                {
                    var constructorInfo = typeof(DANodeDescriptor).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }

                // Only these two members steer the overload choice; ItemId is passed in every
                // case.
                var isNodePath = (daNodeDescriptor.NodePath != null);
                var isBrowsePath = (daNodeDescriptor.BrowsePath != null);

                // Example: only ItemId set gives the single-string overload; BrowsePath set with
                // NodePath null fails this test and the next picks (string, BrowsePath).
                if (!isNodePath && !isBrowsePath)
                {
                    var constructorInfo = typeof(DANodeDescriptor).GetConstructor(new Type[]
                    { typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daNodeDescriptor.ItemId });
                }
                if (!isNodePath)
                {
                    var constructorInfo = typeof(DANodeDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(BriviNex.BaseLib.Browsing.BrowsePath) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daNodeDescriptor.ItemId, daNodeDescriptor.BrowsePath });
                }

                // Last resort
                {
                    // Any non-null NodePath selects the three-argument overload with NodePath
                    // first; BrowsePath is passed even when it is null.
                    var constructorInfo = typeof(DANodeDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(string), typeof(BriviNex.BaseLib.Browsing.BrowsePath) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daNodeDescriptor.NodePath, daNodeDescriptor.ItemId, daNodeDescriptor.BrowsePath });
                }
            }

            // Non-InstanceDescriptor destinations fall back to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
