/*
 * A TypeConverter for BrowsePath that adds conversion to InstanceDescriptor, which lets
 * design-time code serialization rebuild a path by calling one of its constructors. CanConvertTo
 * reports InstanceDescriptor as supported. ConvertTo first rejects any non-null value that is not
 * a BrowsePath. It then picks the parameterless constructor for an empty path, or the
 * IEnumerable<string> constructor fed with the browse names otherwise. Every other target type is
 * handed to ExpandableObjectConverter.
 */
namespace BriviNex.BaseLib.Navigation.Internal
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;

    using JetBrains.Annotations;

    using Diagnostics;
    using Diagnostics.Contracts;
    using Browsing;
    using Collections.Specialized;
    using ComponentModel;
    using Testing;

    #endregion

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowsePathConverter : ExpandableObjectConverter
    {
        #region Member(s)

        /// <inheritdoc/>
        /// <remarks>
        /// Performs the <c>BriviNex.BaseLib.Navigation.Internal.BrowsePathConverter.CanConvertTo(ITypeDescriptorContext, Type)</c> method.
        /// </remarks>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // More Contract.Requires
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            // Reported directly; every other target type is answered by ExpandableObjectConverter.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <inheritdoc/>
        /// <remarks>
        /// Performs the <c>BriviNex.BaseLib.Navigation.Internal.BrowsePathConverter.ConvertTo(ITypeDescriptorContext, CultureInfo, Object, Type)</c> method.
        /// </remarks>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // More Contract.Requires
            PublicNoContract.RequiresNotNull(destinationType, "destinationType");

            var browsePath = value as BrowsePath;
            // Null passes through, but any other value that is not a BrowsePath throws before the
            // target type is examined, so this also blocks the base conversions. For example, a
            // string value converted to string throws ArgumentException.
            if (value != null && browsePath == null)
                throw new ArgumentException(Resource1.BrowsePathConverter_ConvertTo_NotABrowsePath, "value");
            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                    return String.Empty;
                ConstructorInfo constructorInfo;
                // An empty path is rebuilt with the parameterless constructor and no arguments.
                if (browsePath.Length == 0)
                {
                    constructorInfo = typeof(BrowsePath).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, null);
                }
                // ReSharper disable once AssignNullToNotNullAttribute
                constructorInfo = typeof(BrowsePath).GetConstructor(new[] { typeof(IEnumerable<string>) });
                // For a path with names A and B, the descriptor calls
                // BrowsePath(IEnumerable<string>) with the single argument new string[] { "A", "B"
                // }.
                return new InstanceDescriptor(constructorInfo, new object[] { browsePath.BrowseNames.ToArray() });
            }

            // Any other target type, including string, goes to the base converter with the value
            // unchanged.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
