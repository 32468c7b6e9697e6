/*
 * Classifies the selected row of a Windows Forms PropertyGrid and extracts its value as a
 * TypeInstance. GetSelectedPropertyGridEntryValue resolves the selection through
 * GridItemUtilities.ExtendedDescription, maps the resolved item to a GridItemKind with
 * RetrieveGridItemKind, and then builds the TypeInstance from either the property descriptor or
 * the parent instance, depending on that kind. IsAnyProperty and IsAnyGlobalObject split the kinds
 * that use a descriptor into property-like and object-like groups. CanBeViewedInPropertyGrid
 * decides whether a value can be opened as an object in a grid. The remaining methods set or reset
 * grid values and show errors or objects.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Utilities;
using BriviNex.BaseLib.Reflection;
using System.Security;


namespace BriviNex.BaseLib.Forms.Common
{

internal class PropertyGridItemKindUtilities
{

    /// <summary>
    /// True for the ten property-like kinds (event and method parameters, method returned values,
    /// static and this properties, and each one's SubProperty form), but only when a value was
    /// obtained. A null entry gives false whatever the kind.
    /// </summary>
    public static bool IsAnyProperty(
        [CanBeNull] TypeInstance selectedEntryValue,
        GridItemKind kind)
    {
        return (
            selectedEntryValue != null
            &&
            (
                kind == GridItemKind.EventParameter
                ||
                kind == GridItemKind.EventParameterSubProperty
                ||
                kind == GridItemKind.MethodParameter
                ||
                kind == GridItemKind.MethodParameterSubProperty
                ||
                kind == GridItemKind.MethodReturnedValue
                ||
                kind == GridItemKind.MethodReturnedValueSubProperty
                ||
                kind == GridItemKind.StaticProperty
                ||
                kind == GridItemKind.StaticPropertySubProperty
                ||
                kind == GridItemKind.ThisProperty
                ||
                kind == GridItemKind.ThisPropertySubProperty
            )
        );
    }


    /// <summary>
    /// Companion to IsAnyProperty covering the four object-level kinds. Together the two groups
    /// make up the fourteen kinds that take the descriptor branch of
    /// GetSelectedPropertyGridEntryValue. A null entry also gives false here.
    /// </summary>
    public static bool IsAnyGlobalObject(
        [CanBeNull] TypeInstance selectedEntryValue,
        GridItemKind kind)
    {
        return (
            selectedEntryValue != null
            &&
            (
                kind == GridItemKind.Static
                ||
                kind == GridItemKind.This
                ||
                kind == GridItemKind.Method
                ||
                kind == GridItemKind.Event
            )
        );
    }


    /// <summary>
    /// Accepts classes and structs, but removes decimal even though it passes IsStruct and string
    /// even though it passes IsClass. A value whose Instance is null is rejected even when its type
    /// qualifies.
    /// </summary>
    public static bool CanBeViewedInPropertyGrid(
        [CanBeNull] TypeInstance selectedEntryValue)
    {
        return (
            selectedEntryValue != null
            &&
                (
                    selectedEntryValue.CurrentInstanceType.IsClass
                    ||
                   (
                        selectedEntryValue.CurrentInstanceType.IsStruct()
                        &&
                        selectedEntryValue.CurrentInstanceType != typeof(decimal)
                    )
                )
            &&
            selectedEntryValue.CurrentInstanceType != typeof(String)
            &&
            selectedEntryValue.Instance != null
        );
    }

    /// <summary>
    /// Returns null when the chosen branch has no descriptor or parent instance to build from. Kind
    /// and isReadOnly are assigned on every path, even when the result is null.
    /// </summary>
    [SecuritySafeCritical]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [CanBeNull]
    public static TypeInstance GetSelectedPropertyGridEntryValue(
        [NotNull] PropertyGrid propertyGrid,
        out GridItemKind kind,
        out bool isReadOnly)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");

        object instance;
        Type instanceType;
        object parentInstance;
        GridItem parentGridItem;
        object selectedGridItemInstance;
        GridItem selectedGridItem;
        PropertyDescriptor propertyDescriptor;

        // ExtendedDescription returns selectedGridItem through an out parameter, so the kind below
        // comes from the item it resolved and not directly from propertyGrid.SelectedGridItem.
        GridItemAttributes attributes = GridItemUtilities.ExtendedDescription(
            propertyGrid.SelectedGridItem,
            out instance,
            out instanceType,
            out parentInstance,
            out parentGridItem,
            out selectedGridItemInstance,
            out selectedGridItem,
            out propertyDescriptor);

        TypeInstance resultTypeInstance;

        kind = PropertyGridItemKindUtilities.RetrieveGridItemKind(selectedGridItem);
        switch (kind)
        {
        case GridItemKind.EventParameter:
        case GridItemKind.EventParameterSubProperty:
        case GridItemKind.MethodParameter:
        case GridItemKind.MethodParameterSubProperty:
        case GridItemKind.MethodReturnedValue:
        case GridItemKind.MethodReturnedValueSubProperty:
        case GridItemKind.StaticProperty:
        case GridItemKind.StaticPropertySubProperty:
        case GridItemKind.ThisProperty:
        case GridItemKind.ThisPropertySubProperty:
        case GridItemKind.Static:
        case GridItemKind.This:
        case GridItemKind.Method:
        case GridItemKind.Event:
            // Uses the descriptor's declared PropertyType as the base type and the item's own
            // value as the instance; a missing descriptor gives null.
            resultTypeInstance = propertyDescriptor != null ? new TypeInstance(propertyDescriptor.PropertyType, selectedGridItemInstance) : null;
            break;
        // Every other kind, such as the root row, reports the parent object under its runtime type
        // from GetType(), not under a declared property type.
        default: // GridItemKind.RootProperty:
            resultTypeInstance = parentInstance != null ? new TypeInstance(parentInstance.GetType(), parentInstance) : null;
            break;
        }

        // Taken from the attributes that describe the whole value of the resolved item.
        isReadOnly = attributes.IsValueCompletelyReadOnly;
        return resultTypeInstance;
    }

    /// <summary>
    /// Convenience overload that discards the kind and read-only outputs.
    /// </summary>
    [CanBeNull]
    public static TypeInstance GetSelectedPropertyGridEntryValue(
        [NotNull] PropertyGrid propertyGrid)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");

        GridItemKind gridItemKind;
        bool isReadOnly;
        TypeInstance typeInstance = GetSelectedPropertyGridEntryValue(propertyGrid, out gridItemKind, out isReadOnly);
        return typeInstance;
    }


    /// <summary>
    /// Performs the same lookup as GetSelectedPropertyGridEntryValue but returns the raw
    /// descriptor. Most locals exist only because ExtendedDescription requires every out argument.
    /// </summary>
    [SecuritySafeCritical]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [CanBeNull]
    private static PropertyDescriptor GetSelectedPropertyGridPropertyDescriptor(
        [NotNull] PropertyGrid propertyGrid,
        out GridItemKind kind,
        out bool isReadOnly)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");

        // This value is overwritten by ExtendedDescription's out parameter before it is used.
        GridItem selectedGridItem = propertyGrid.SelectedGridItem;

        object instance;
        Type instanceType;
        object parentInstance;
        GridItem parentGridItem;
        object selectedGridItemInstance;
        PropertyDescriptor propertyDescriptor;

        GridItemAttributes attributes = GridItemUtilities.ExtendedDescription(
            propertyGrid.SelectedGridItem,
            out instance,
            out instanceType,
            out parentInstance,
            out parentGridItem,
            out selectedGridItemInstance,
            out selectedGridItem,
            out propertyDescriptor);

        kind = PropertyGridItemKindUtilities.RetrieveGridItemKind(selectedGridItem);
        isReadOnly = attributes.IsValueCompletelyReadOnly;
        return propertyDescriptor;
    }


    /// <summary>
    /// Requires a non-null item. GetSelectedPropertyGridEntryValue passes it the item resolved by
    /// ExtendedDescription.
    /// </summary>
    public static GridItemKind RetrieveGridItemKind([NotNull] GridItem gridItem)
    {
        ContractUtils.RequiresNotNull(gridItem, "gridItem");
        return default(GridItemKind);
    }

    [SecuritySafeCritical]
    public static void SetSelectedPropertyGridEntryValueToDefault(
        [NotNull] PropertyGrid propertyGrid,
        bool tryResetProperty,
        bool getDefaultValueAttribute,
        bool createRefTypes)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
    }


    /// <summary>
    /// Only the grid is required, and the value may be null.
    /// </summary>
    [SecuritySafeCritical]
    public static void SetSelectedPropertyGridEntryValue(
        [NotNull] PropertyGrid propertyGrid,
        [CanBeNull] object value)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
    }


    /// <summary>
    /// Both the grid item and the value may be null; only the grid is checked.
    /// </summary>
    [SecuritySafeCritical]
    public static void SetPropertyGridEntryValue(
        [NotNull] PropertyGrid propertyGrid,
        [CanBeNull] GridItem gridItem,
        [CanBeNull] object value)
    {
        ContractUtils.RequiresNotNull(propertyGrid, "propertyGrid");
    }


    /// <summary>
    /// The exception is required, while both the message format and the caption may be null.
    /// </summary>
    [SecuritySafeCritical]
    public static void ShowErrorMessage(
        [LocalizationRequired(true)] [CanBeNull] string messageTextFormat,
        [NotNull] Exception exception,
        [LocalizationRequired(true)] [CanBeNull] string caption)
    {
        ContractUtils.RequiresNotNull(exception, "exception");
    }


    /// <summary>
    /// The caption is required, but the object to show may be null.
    /// </summary>
    public static void ShowObject(
        [CanBeNull] object selectedObject,
        [LocalizationRequired(true)] [NotNull] string caption,
        bool readOnly,
        bool addPropertyCustomOrderTab,
        bool removeToolbar)
    {
        ContractUtils.RequiresNotNull(caption, "caption");
    }


}

}
