/*
 * Type converter that declares property support and returns the properties found by
 * ExpandableObjectConverter. Those properties are wrapped in a
 * CustomOrderPropertyDescriptorCollection, which uses PropertyDescriptorNameLogicalComparer to set
 * their order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Implementation
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Logical sorter converter.
/// </summary>
/// <threadsafety static="true" instance="true" />
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[HostProtection(SecurityAction.LinkDemand, SharedState = true)]
internal class LogicalSorterConverter : ExpandableObjectConverter
{
    // ExpandableObjectConverter overrides

    [ItemNotNull]
    public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context,
        object value, [ItemNotNull] Attribute[] attributes)
    {
        // The base result is copied into a PropertyDescriptor array, so the custom-order
        // collection receives every descriptor the base found and the comparer decides their
        // order.
        return new CustomOrderPropertyDescriptorCollection(
            base.GetProperties(context, value, attributes).Cast<PropertyDescriptor>().ToArray(),
            new PropertyDescriptorNameLogicalComparer());
    }

    public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
    {
        // Returning true for any context, including null, tells callers such as property grids
        // that GetProperties can be used.
        return true;
    }
}

}
