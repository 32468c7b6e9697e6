/*
 * Turns DAItemDescriptor values into InstanceDescriptor objects that name a constructor and its
 * arguments, so a designer serializer can recreate a value as a constructor call, and turns an
 * empty string back into a default descriptor. CanConvertTo advertises the InstanceDescriptor
 * target, ConvertFrom handles the empty-string case, and ConvertTo checks the value's type before
 * choosing a constructor overload from the members that are set. Other source and destination
 * types fall through to ExpandableObjectConverter, which also lets a property grid expand the
 * descriptor's members.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    internal class DAItemDescriptorConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Reports InstanceDescriptor as supported without looking at the context, so ConvertTo
        /// below is reached for code generation; every other target is decided by the base
        /// converter.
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
            // Only the exact empty string maps to a descriptor built by the parameterless
            // constructor; any other string, whitespace included, and any non-string value go to
            // the base converter.
            if (value is string stringValue && stringValue == "")
            {
                return new DAItemDescriptor();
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
                // The type check runs before the destination test, so a value that is not a
                // DAItemDescriptor throws ArgumentException for every destination type, not only
                // InstanceDescriptor; a null value passes the check.
                if (!(value is DAItemDescriptor))
                {
                    throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor,
                        value.GetType()), nameof(value));
                }
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value yields an empty string instead of an InstanceDescriptor.
                    return string.Empty;
                }
                var daItemDescriptor = (DAItemDescriptor)value;

                // A descriptor that reports IsNull is recreated with the parameterless
                // constructor, and its other members are not consulted.
                if (daItemDescriptor.IsNull == true)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }

                // Each flag marks a member that differs from its default: NodePath and BrowsePath
                // count when non-null, the data type when it is not VarTypes.Empty, and AccessPath
                // whenever it is not the empty string, so a null AccessPath also counts as
                // present.
                var isNodePath = (daItemDescriptor.NodePath != null);
                var isBrowsePath = (daItemDescriptor.BrowsePath != null);
                var isDataType = (daItemDescriptor.RequestedDataType != (BriviNex.BaseLib.ComInterop.VarType)BriviNex.BaseLib.ComInterop.VarTypes.Empty);
                var isAccessPath = (daItemDescriptor.AccessPath != "");

                // The tests run from fewest to most arguments and the first one whose omitted
                // members are all absent wins, so a shorter overload is used whenever it loses
                // nothing. Example: BrowsePath and AccessPath set, no NodePath, data type Empty:
                // every earlier test fails on BrowsePath or AccessPath, and the (string,
                // BrowsePath, VarType, string) overload is chosen with Empty passed as the data
                // type. Reordering these blocks changes which overload is emitted.
                if (!isNodePath && !isBrowsePath && !isDataType && !isAccessPath)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.ItemId });
                }
                if (!isNodePath && !isBrowsePath && !isAccessPath)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(BriviNex.BaseLib.ComInterop.VarType) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.ItemId, daItemDescriptor.RequestedDataType });
                }
                if (!isNodePath && !isDataType && !isAccessPath)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(BriviNex.BaseLib.Browsing.BrowsePath) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.ItemId, daItemDescriptor.BrowsePath });
                }
                // With no paths, reaching this point means the first test failed, so an access
                // path is set; the data type is passed even when it is Empty.
                if (!isNodePath && !isBrowsePath)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(BriviNex.BaseLib.ComInterop.VarType), typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.ItemId, daItemDescriptor.RequestedDataType,
                        daItemDescriptor.AccessPath });
                }
                // Reaching this point with a browse path and no access path means the third test
                // failed on the data type, so it is set here.
                if (!isNodePath && !isAccessPath)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(BriviNex.BaseLib.Browsing.BrowsePath), typeof(BriviNex.BaseLib.ComInterop.VarType) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.ItemId, daItemDescriptor.BrowsePath,
                        daItemDescriptor.RequestedDataType });
                }

                if (!isNodePath)
                {
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(BriviNex.BaseLib.Browsing.BrowsePath), typeof(BriviNex.BaseLib.ComInterop.VarType), typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.ItemId, daItemDescriptor.BrowsePath,
                        daItemDescriptor.RequestedDataType, daItemDescriptor.AccessPath });
                }

                // Last resort
                {
                    // A non-null NodePath always forces the five-argument overload, with NodePath
                    // first and the other members passed as they stand.
                    var constructorInfo = typeof(DAItemDescriptor).GetConstructor(new Type[]
                    { typeof(string), typeof(string), typeof(BriviNex.BaseLib.Browsing.BrowsePath), typeof(BriviNex.BaseLib.ComInterop.VarType), typeof(string) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daItemDescriptor.NodePath, daItemDescriptor.ItemId, daItemDescriptor.BrowsePath,
                        daItemDescriptor.RequestedDataType, daItemDescriptor.AccessPath });
                }
            }

            // Destinations other than InstanceDescriptor, such as string, are handled by the base
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
