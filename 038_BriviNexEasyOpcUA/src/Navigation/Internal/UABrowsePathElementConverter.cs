/*
 * Type converter for UABrowsePathElement that adds InstanceDescriptor output for designer
 * serialization. ConvertFrom turns the single string "/" into a default element and leaves other
 * input to ExpandableObjectConverter. ConvertTo chooses the smallest public constructor that still
 * recreates the element. It uses all four arguments when the reference type is not implied,
 * element type plus target name when the element is not null, and the parameterless constructor
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
    /// <summary>
    /// Defines conversion for the <see cref="UABrowsePathElement"/> type.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class UABrowsePathElementConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor support is what lets designer serializers request
            // constructor-based output for elements.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            // Only the exact string "/" maps to a default element here; every other string goes to
            // the base converter.
            if ((stringValue != null) && (stringValue == "/"))
                return new UABrowsePathElement();
            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
            Type destinationType)
        {
            UABrowsePathElement uaBrowsePath = value as UABrowsePathElement;
            // A value of another type is rejected, so below, a non-null value is always a
            // UABrowsePathElement.
            if ((value != null) && (uaBrowsePath == null))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.UABrowsePathElementConverter_ConvertTo_NotAUABrowsePathElement, value.GetType()), "value");
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value returns an empty string rather than a descriptor.
                if (value == null)
                    return string.Empty;
                // When the element type does not imply the reference type, the descriptor must
                // carry ReferenceTypeId and IncludeSubtypes as well, alongside the element type
                // and target name.
                if (!uaBrowsePath.ReferenceTypeImplied)
                {
                    var ctorWithAll = typeof(UABrowsePathElement).GetConstructor(new Type[]
                        { typeof(UABrowsePathElementType), typeof(UAQualifiedName), typeof(UANodeId), typeof(bool) });
                    return new InstanceDescriptor(ctorWithAll,
                        new object[]
                            {uaBrowsePath.ElementType, uaBrowsePath.TargetName, uaBrowsePath.ReferenceTypeId, uaBrowsePath.IncludeSubtypes});
                }
                // With an implied reference type, a non-null element is fully described by its
                // element type and target name.
                if (!uaBrowsePath.IsNull)
                {
                    var ctorWithTargetNameOnly = typeof(UABrowsePathElement).GetConstructor(new Type[] { typeof(UABrowsePathElementType), typeof(UAQualifiedName) });
                    return new InstanceDescriptor(ctorWithTargetNameOnly, new object[] { uaBrowsePath.ElementType, uaBrowsePath.TargetName });
                }
                // Reached only for a null element whose reference type is implied, which the
                // parameterless constructor recreates.
                var ctorDefault = typeof(UABrowsePathElement).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(ctorDefault, new object[0]);
            }
            // Destination types other than InstanceDescriptor fall through to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
