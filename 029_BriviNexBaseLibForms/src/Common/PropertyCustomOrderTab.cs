/*
 * Defines a PropertyGrid tab that carries a PropertyDescriptor comparer, plus flags for read-only
 * display and for showing exception HResults in hex. Three static AddPropertyCustomOrderTab
 * overloads take the target grid and options for removing previous tabs and the toolbar. Each
 * overload checks the grid for null and declares a non-null result through ContractUtils. Both
 * public GetProperties overloads funnel into the overload that takes a descriptor context, passing
 * null for the context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using DrawingBitmap = System.Drawing.Bitmap;

namespace BriviNex.BaseLib.Forms.Common
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Internal class.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class PropertyCustomOrderTab : PropertyTab
{
    public PropertyCustomOrderTab()
    {
        // Comparer starts as the custom-order comparer but can be replaced or set to null
        // afterwards, since its setter is public.
        Comparer = new PropertyDescriptorCustomOrderComparer();
    }

    [NotNull]
    [SecuritySafeCritical]
#pragma warning disable 1591
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static PropertyCustomOrderTab AddPropertyCustomOrderTab([NotNull] PropertyGrid propertyGrid, bool isReadOnly,
        bool removePreviousTabs, bool removeToolbar, bool exceptionHResultAsHex)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
        ContractUtils.EnsuresNotNullResult<PropertyCustomOrderTab>();
        PropertyCustomOrderTab result = null;
        return result;
    }

#pragma warning restore 1591

    [NotNull]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static PropertyCustomOrderTab AddPropertyCustomOrderTab([NotNull] PropertyGrid propertyGrid,
        bool isReadOnly, bool removePreviousTabs, bool removeToolbar)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
        ContractUtils.EnsuresNotNullResult<PropertyCustomOrderTab>();
        PropertyCustomOrderTab result = null;
        return result;
    }

    /// <summary>
    /// This overload alone accepts a comparer, which may be null; the first takes the
    /// exception-HResult flag and the second takes neither.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Toolbar")]
    public static PropertyCustomOrderTab AddPropertyCustomOrderTab([NotNull] PropertyGrid propertyGrid,
        [CanBeNull] IComparer<PropertyDescriptor> comparer, bool propertyIsReadOnly, bool removePreviousTab,
        bool removeToolbar)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
        ContractUtils.EnsuresNotNullResult<PropertyCustomOrderTab>();
        PropertyCustomOrderTab result = null;
        return result;
    }

    [CanBeNull]
    public IComparer<PropertyDescriptor> Comparer { get; set; }

    public bool PropertyIsReadOnly { get; set; }

    public bool ExceptionHResultAsHex { get; set; }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
    public override PropertyDescriptorCollection GetProperties(object component,
        [CanBeNull] Attribute[] attributes)
    {
        // Passes a null ITypeDescriptorContext, so whatever handles that overload has to work with
        // no context.
        return GetProperties(null, component, attributes);
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public override PropertyDescriptorCollection GetProperties(object component)
    {
        // An empty attribute array is passed instead of null, meaning no attribute filter.
        return GetProperties(component, new Attribute[0]);
    }

    public override string TabName
    {
        // The tab caption comes from the resources instead of a literal.
        get { return Resource1.PropertyCustomOrderTab_TabName; }
    }

    [NotNull]
#pragma warning disable 1591
    public override DrawingBitmap Bitmap
#pragma warning restore 1591
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DrawingBitmap>();
            DrawingBitmap result = null;
            return result;
        }
    }
}

}
