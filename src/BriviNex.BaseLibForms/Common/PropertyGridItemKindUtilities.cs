using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Methods enabling checking of a grid item kind (<see cref="BriviNex.BaseLib.Forms.Common.GridItemKind" />)
/// returned for a <see cref="PropertyGrid" />.
/// </summary>
internal class PropertyGridItemKindUtilities
{

    /// <summary>
    /// Determines whether a grid item kind (<see cref="BriviNex.BaseLib.Forms.Common.GridItemKind"/>)
    /// is a kind relevant to a CLR property (inside a global object or inside an object from a collection).
    /// </summary>
    /// <param name="selectedEntryValue">
    /// The selected property grid entry value, usually returned by
    /// <see cref="GetSelectedPropertyGridEntryValue(PropertyGrid)"/>.
    /// </param>
    /// <param name="kind">A kind of a grid item, as returned by a <c>GetSelectedPropertyGridPropertyDescriptor</c> method.</param>
    /// <returns><b>true</b> if the parameter is kind of a property; otherwise <b>false</b>.</returns>
    public static bool IsAnyProperty([CanBeNull] TypeInstance selectedEntryValue, GridItemKind kind)
    {
        // A null entry is never a property, whatever the kind says.
        var result = selectedEntryValue is not null;
        if (result)
        {
            // Only kinds produced for properties, parameters and returned values count.
            // SavedInstance, SavedInstanceSubProperty, UnknownProperty, Root and Category all give
            // false.
            result = kind switch
                     {
                         GridItemKind.StaticProperty => true,
                         GridItemKind.StaticPropertySubProperty => true,
                         GridItemKind.ThisProperty => true,
                         GridItemKind.ThisPropertySubProperty => true,
                         GridItemKind.MethodParameter => true,
                         GridItemKind.MethodParameterSubProperty => true,
                         GridItemKind.MethodReturnedValue => true,
                         GridItemKind.MethodReturnedValueSubProperty => true,
                         GridItemKind.EventParameter => true,
                         GridItemKind.EventParameterSubProperty => true,
                         _ => false,
                     };
        }
        return result;
    }

    /// <summary>
    /// Determines whether a grid item kind (<see cref="BriviNex.BaseLib.Forms.Common.GridItemKind" />)
    /// is a kind relevant to a global object.
    /// </summary>
    /// <param name="selectedEntryValue">
    /// The selected property grid entry value, usually returned by
    /// <see cref="GetSelectedPropertyGridEntryValue(PropertyGrid)"/>.
    /// </param>
    /// <param name="kind">A kind of a grid item, as returned by a <c>GetSelectedPropertyGridPropertyDescriptor</c> method.</param>
    /// <returns><b>true</b> if the parameter is kind of a global object; otherwise <b>false</b>.</returns>
    public static bool IsAnyGlobalObject([CanBeNull] TypeInstance selectedEntryValue, GridItemKind kind)
    {
        var result = selectedEntryValue is not null;
        if (result)
        {
            // Only top-level object kinds count. Their properties and parameters give false, and
            // so does SavedInstance.
            result = kind switch
                     {
                         GridItemKind.Static => true,
                         GridItemKind.This => true,
                         GridItemKind.Method => true,
                         GridItemKind.Event => true,
                         _ => false,
                     };
        }
        return result;
    }

    /// <summary>
    /// Determines whether the specified selected entry value of a <see cref="PropertyGrid"/> can be viewed
    /// in a property grid.
    /// </summary>
    /// <param name="selectedEntryValue">
    /// The selected property grid entry value, usually returned by
    /// <see cref="GetSelectedPropertyGridEntryValue(PropertyGrid)"/>.
    /// </param>
    /// <returns><b>true</b> if the specified selected entry value can be viewed in a property grid; otherwise <b>false</b>.</returns>
    public static bool CanBeViewedInPropertyGrid([CanBeNull] TypeInstance selectedEntryValue)
    {
        if (selectedEntryValue is not null)
        {
            // && binds tighter than ||, so decimal is excluded only on the struct branch. Classes
            // pass here, and string is excluded just below. A null instance also gives false, as
            // there is nothing to show.
            if (selectedEntryValue.CurrentInstanceType.IsClass
                || selectedEntryValue.CurrentInstanceType.IsStruct()
                    && selectedEntryValue.CurrentInstanceType != typeof(decimal)
                )
            {
                if (selectedEntryValue.CurrentInstanceType != typeof(string))
                    return selectedEntryValue.Instance is not null;
            }
        }
        return false;
    }

    /// <summary>
    /// Obtains the selected entry value of a <see cref="PropertyGrid"/>, expressed as a type and value pair,
    /// the grid item kind and whether the property is read-only.
    /// </summary>
    /// <param name="propertyGrid">The PropertyGrid.</param>
    /// <param name="kind">Kind of a grid item, corresponding to the selection.</param>
    /// <param name="isReadOnly">
    /// Will be set to <b>true</b> if the selected property is read-only, otherwise to <b>false</b>.
    /// </param>
    /// <returns>
    /// A type and value pair, or <b>null</b> if this function cannot be playsibly carried out.
    /// </returns>
    /// <remarks>
    /// If the function succeeds, but the returned type and value pair has <b>null</b> value, it does not
    /// necessarily mean that the selected property is null - the selected item may not be a property at all.
    /// One of the indications for this situation is that the returned value of <paramref name="isReadOnly"/> is <b>true</b>.
    /// </remarks>
    [CanBeNull]
    public static TypeInstance GetSelectedPropertyGridEntryValue([NotNull] PropertyGrid propertyGrid, out GridItemKind kind,
        out bool isReadOnly)
    {
        // This is called before any null check, so kind and isReadOnly are always assigned, even
        // when null is returned.
        var propertyDescriptor = GetSelectedPropertyGridPropertyDescriptor(propertyGrid, out kind,
            out isReadOnly);

        var gridItem = propertyGrid.SelectedGridItem;
        if (gridItem == null)
            return null;
        if (propertyDescriptor == null)
            return null;
        // A descriptor implementing IBasePropertyType supplies the type to report in place of its
        // own PropertyType.
        var propertyType = (propertyDescriptor is IBasePropertyType basePropertyType)
            ? basePropertyType.BasePropertyType : propertyDescriptor.PropertyType;
        if (propertyType == null)
            return null;
        var value = gridItem.Value;
        return new TypeInstance(propertyType, value);
    }

    /// <summary>
    /// Obtains the selected entry value of a <see cref="PropertyGrid"/>, expressed as a type and value pair.
    /// </summary>
    /// <param name="propertyGrid">The PropertyGrid.</param>
    /// <returns>
    /// A type and value pair, or <b>null</b> if this function cannot be playsibly carried out.
    /// </returns>
    [CanBeNull]
    public static TypeInstance GetSelectedPropertyGridEntryValue([NotNull] PropertyGrid propertyGrid)
    {
        return GetSelectedPropertyGridEntryValue(propertyGrid, out _, out _);
    }

    /// <summary>
    /// Obtains the selected entry value of a <see cref="PropertyGrid"/>, expressed as a PropertyDescriptor,
    /// the grid item kind and whether the property is read-only.
    /// </summary>
    /// <param name="propertyGrid">The PropertyGrid.</param>
    /// <param name="kind">Kind of a grid item, corresponding to the selection.</param>
    /// <param name="isReadOnly">
    /// Will be set to <b>true</b> if the selected property is read-only, otherwise to <b>false</b>.
    /// </param>
    /// <returns>
    /// A PropertyDescriptor, or <b>null</b> if this function cannot be playsibly carried out.
    /// </returns>
    /// <remarks>
    /// Warning! This function is more low-level, and in most cases not applicable to obtain the information
    /// for given scenarios of use. That is because a grid item kind has to be checked first, and in many cases
    /// must be checked in a specific way. Consider using
    /// <see cref="GetSelectedPropertyGridEntryValue(PropertyGrid, out GridItemKind, out bool)"/> instead
    /// and examing the returned <paramref name="kind"/>.
    /// </remarks>
    [CanBeNull]
    private static PropertyDescriptor GetSelectedPropertyGridPropertyDescriptor([NotNull] PropertyGrid propertyGrid, out GridItemKind kind,
        out bool isReadOnly)
    {
        var gridItem = propertyGrid.SelectedGridItem;

        // These are the results for an empty selection: no kind, and read-only.
        kind = GridItemKind.None;
        isReadOnly = true;

        if (gridItem == null)
            return null;

        // Determine kind
        if (gridItem.GridItemType == GridItemType.Root)
            kind = GridItemKind.Root;
        // Root and Category items skip the block below, so they stay read-only even if they carry
        // a descriptor.
        if (gridItem.GridItemType == GridItemType.Category)
            kind = GridItemKind.Category;

        var propertyDescriptor = gridItem.PropertyDescriptor;
        if (kind == GridItemKind.None && propertyDescriptor != null)
        {
            kind = RetrieveGridItemKind(gridItem);
            // A property with no kind attribute on itself or any ancestor becomes UnknownProperty,
            // which IsAnyProperty rejects.
            if (kind == GridItemKind.None)
                kind = GridItemKind.UnknownProperty;
            isReadOnly = propertyDescriptor.IsReadOnly;
        }

        return propertyDescriptor;
    }

    /// <summary>
    /// Retrieves the kind of a given <see cref="GridItem"/>, using the <see cref="PropertyKindAttribute"/>
    /// of the item itself, or of the nearest of its parents that has one.
    /// </summary>
    /// <param name="gridItem">The GridItem.</param>
    /// <returns>The kind of the grid item, or <see cref="GridItemKind.None"/> if it cannot be determined.</returns>
    public static GridItemKind RetrieveGridItemKind([NotNull] GridItem gridItem)
    {
        // The loop walks up from the selected item, and depth counts the steps taken, including
        // ancestors without the attribute. The walk ends at the first kind found or at an item
        // with no descriptor.
        var depth = 0;
        var currentItem = gridItem;
        var kind = GridItemKind.None;
        for (; kind == GridItemKind.None && currentItem?.PropertyDescriptor != null; currentItem = currentItem.Parent, depth++)
        {
            var propertyKindAttribute = currentItem.PropertyDescriptor.Attributes.OfType<PropertyKindAttribute>()
                .FirstOrDefault();
            if (propertyKindAttribute is null)
                continue;
            // The selected item's own attribute is used as is. If that attribute carries None, the
            // walk goes on to the parent.
            if (depth == 0)
            {
                kind = propertyKindAttribute.Kind;
                continue;
            }
            // An ancestor's kind is translated into the kind of its descendant. Example: an item
            // one level under a Method item is a MethodParameter, and an item two levels under it
            // is MethodParameterSubProperty. Kinds already at property or parameter level always
            // give the SubProperty form. Any other ancestor kind gives UnknownProperty, which ends
            // the walk.
            kind = propertyKindAttribute.Kind switch
                   {
                       GridItemKind.Event => (depth == 1)
                           ? GridItemKind.EventParameter : GridItemKind.EventParameterSubProperty,
                       GridItemKind.EventParameter => GridItemKind.EventParameterSubProperty,
                       GridItemKind.Method => (depth == 1)
                           ? GridItemKind.MethodParameter : GridItemKind.MethodParameterSubProperty,
                       GridItemKind.MethodParameter => GridItemKind.MethodParameterSubProperty,
                       GridItemKind.MethodReturnedValue => GridItemKind.MethodReturnedValueSubProperty,
                       GridItemKind.SavedInstance => GridItemKind.SavedInstanceSubProperty,
                       GridItemKind.Static => (depth == 1)
                           ? GridItemKind.StaticProperty : GridItemKind.StaticPropertySubProperty,
                       GridItemKind.StaticProperty => GridItemKind.StaticPropertySubProperty,
                       GridItemKind.ThisProperty => GridItemKind.ThisPropertySubProperty,
                       GridItemKind.This => (depth == 1)
                           ? GridItemKind.ThisProperty : GridItemKind.ThisPropertySubProperty,
                       _ => GridItemKind.UnknownProperty,
                   };
        }
        return kind;
    }

    /// <summary>
    /// Sets the selected entry value of a <see cref="PropertyGrid"/> to its default value.
    /// </summary>
    /// <param name="propertyGrid">The PropertyGrid.</param>
    /// <param name="tryResetProperty">
    /// Specifies whether to try to set the default value for the property using the
    /// optional <c>ResetValue()</c> method. For this, both the descriptor and the underlying
    /// object (in <paramref name="propertyGrid"/>) must comptently expose the <c>ResetValue()</c>.
    /// </param>
    /// <param name="getDefaultValueAttribute">
    /// Specifies whether to try to set the default value according to
    /// the <see cref="DefaultValueAttribute"/> attribute.
    /// </param>
    /// <param name="createRefTypes">
    /// Specifies whether to set reference types to new default instances when needed.
    /// Note that if <see cref="DefaultValueAttribute"/> is available and it provides
    /// a value for the reference type, it will be used.
    /// </param>
    public static void SetSelectedPropertyGridEntryValueToDefault([NotNull] PropertyGrid propertyGrid, bool tryResetProperty,
        bool getDefaultValueAttribute, bool createRefTypes)
    {
        var gridItem = propertyGrid.SelectedGridItem;
        // Only Property items can be reset, so root and category selections are ignored.
        if (gridItem is null || gridItem.GridItemType != GridItemType.Property)
            return;
        var propertyDescriptor = gridItem.PropertyDescriptor;
        if (propertyDescriptor is null)
            return;
        // This is set once any step has assigned a value, and all later, lower-priority steps are
        // then skipped. The order is: the descriptor's own reset, ResetValue on the owner,
        // DefaultValueAttribute, then the type default.
        var halfSetValue = false;
        // Try to use ResetValue() method first
        if (tryResetProperty)
        {
            switch (propertyDescriptor)
            {
                // These descriptors hold the value themselves, so their reset needs no owner
                // object.
                case ReadOnlyPropertyDescriptor readOnlyPropertyDescriptor:
                    halfSetValue = readOnlyPropertyDescriptor.ResetValue();
                    break;
                case DynamicPropertyDescriptor dynamicPropertyDescriptor:
                    halfSetValue = dynamicPropertyDescriptor.ResetValue();
                    break;
            }

            if (!halfSetValue)
            {
                // We will use the parent (which can be null) or the original
                var propertyOwner = gridItem.Parent?.Value ?? propertyGrid.SelectedObject;
                if (propertyOwner is not null && propertyDescriptor.CanResetValue(propertyOwner))
                {
                    propertyDescriptor.ResetValue(propertyOwner);
                    halfSetValue = true;
                }
            }
        }

        // Try to use DefaultValue attribute value
        if (!halfSetValue && getDefaultValueAttribute)
        {
            var propertyAttribute = propertyDescriptor.Attributes.OfType<DefaultValueAttribute>()
                .FirstOrDefault();
            // A DefaultValueAttribute whose value is null still counts. The entry is then set to
            // null and the type default is not tried.
            if (propertyAttribute is not null)
            {
                SetSelectedPropertyGridEntryValue(propertyGrid, propertyAttribute.Value);
                halfSetValue = true;
            }
        }

        if (!halfSetValue)
        {
            // The entry is cleared first, and its type is then read back from the grid. If that
            // yields nothing, the descriptor's declared PropertyType is used. If either assignment
            // raises ArgumentException, an error box is shown and the method goes on.
            SetSelectedPropertyGridEntryValue(propertyGrid, null);

            var propertyValueType = GetSelectedPropertyGridEntryValue(propertyGrid)?.BaseInstanceType
                                    ?? propertyDescriptor.PropertyType;
            if (propertyValueType is not null)
            {
                SetSelectedPropertyGridEntryValue(propertyGrid, propertyValueType.GetDefault(createRefTypes));
            }
        }

        // The reset paths do not refresh the grid themselves, so the refresh happens here.
        propertyGrid.Refresh();
    }

    /// <summary>
    /// Sets the selected entry value of a <see cref="PropertyGrid"/>.
    /// </summary>
    /// <param name="propertyGrid">The PropertyGrid.</param>
    /// <param name="value">A value.</param>
    /// <see cref="GetSelectedPropertyGridEntryValue(PropertyGrid)"/>
    /// <seealso cref="SetPropertyGridEntryValue"/>
    public static void SetSelectedPropertyGridEntryValue([NotNull] PropertyGrid propertyGrid, [CanBeNull] object value)
    {
        SetPropertyGridEntryValue(propertyGrid, propertyGrid.SelectedGridItem, value);
    }

    /// <summary>
    /// Sets the entry in a <see cref="PropertyGrid"/>, specified by a given <see cref="GridItem"/>.
    /// to a given value.
    /// </summary>
    /// <param name="propertyGrid">The PropertyGrid.</param>
    /// <param name="gridItem">A GridItem, currently usually the one returned by
    /// <see cref="PropertyGrid.SelectedGridItem"/>.</param>
    /// <param name="value">A value.</param>
    /// <seealso cref="SetSelectedPropertyGridEntryValue(PropertyGrid, object)"/>
    public static void SetPropertyGridEntryValue([NotNull] PropertyGrid propertyGrid, [CanBeNull] GridItem gridItem,
        [CanBeNull] object value)
    {
        // The same rule applies as for the reset: only Property items with a descriptor are
        // written.
        if (gridItem is null || gridItem.GridItemType != GridItemType.Property)
            return;
        if (gridItem.PropertyDescriptor is null)
            return;
        try
        {
            switch (gridItem.PropertyDescriptor)
            {
            // Custom descriptors store the value directly and need no owner or selected object.
            case ReadOnlyPropertyDescriptor readOnlyPropertyDescriptor:
                readOnlyPropertyDescriptor.PropertyValue = value;
                break;
            case DynamicPropertyDescriptor dynamicPropertyDescriptor:
                dynamicPropertyDescriptor.Value = value;
                break;
            default:
                // Without a selected object, this path writes nothing.
                if (propertyGrid.SelectedObject is not null)
                {
                    // Sub-properties are written on their containing object, and top-level ones on
                    // the selected object.
                    var propertyOwner = gridItem.Parent?.Value ?? propertyGrid.SelectedObject;
                    gridItem.PropertyDescriptor.SetValue(propertyOwner, value);
                }
                break;
            }
        }
        catch (ArgumentException ex)
        {
            // Only ArgumentException is caught and shown. Any other exception propagates and skips
            // the refresh below.
            ShowErrorMessage(propertyGrid, Resource1.PropertyGridItemKindUtilities_SetPropertyGridEntryValue_SetValueError_TextFormat, ex,
                Resource1.PropertyGridItemKindUtilities_SetPropertyGridEntryValue_SetValueError_Caption);
        }
        // This runs after a successful write and after a reported failure, so the grid shows the
        // value actually held.
        propertyGrid.Refresh();
    }

    /// <summary>
    /// Shows an error message.
    /// </summary>
    /// <param name="owner">Owner window.</param>
    /// <param name="messageTextFormat">Message text format.</param>
    /// <param name="exception">Exception to show.</param>
    /// <param name="caption">Caption.</param>
    public static void ShowErrorMessage([CanBeNull] IWin32Window owner, [LocalizationRequired][CanBeNull] string messageTextFormat,
        [NotNull] Exception exception, [LocalizationRequired][CanBeNull] string caption = null)
    {
        // The format receives {0} = the exception message and {1} = a newline. With no format, the
        // exception message itself becomes the format.
        if (messageTextFormat is null)
            messageTextFormat = exception.Message;
        MessageBox.Show(owner,
            string.Format(CultureInfo.CurrentCulture, messageTextFormat ?? "", exception.Message, Environment.NewLine),
            caption ?? "", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Shows the specified object.
    /// </summary>
    /// <param name="selectedObject">Selected object.</param>
    /// <param name="caption">Caption of the property grid.</param>
    /// <param name="readOnly">Read-only property.</param>
    /// <param name="addPropertyCustomOrderTab">Property custom order tab property.</param>
    /// <param name="removeToolbar">Remove toolbar property.</param>
    public static void ShowObject([CanBeNull] object selectedObject, [NotNull, LocalizationRequired] string caption,
        bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar)
    {
        // The dialog does not close on Esc by default.
        ShowObject(selectedObject, caption, readOnly, addPropertyCustomOrderTab, removeToolbar, false);
    }

    /// <summary>
    /// Shows the specified object.
    /// </summary>
    /// <param name="selectedObject">Selected object.</param>
    /// <param name="caption">Caption of the property grid.</param>
    /// <param name="readOnly">Read-only property.</param>
    /// <param name="addPropertyCustomOrderTab">Property custom order tab property.</param>
    /// <param name="removeToolbar">Remove toolbar property.</param>
    /// <param name="closeWithEscKey">Close with escape key.</param>
    public static void ShowObject([CanBeNull] object selectedObject, [NotNull, LocalizationRequired] string caption,
        bool readOnly, bool addPropertyCustomOrderTab, bool removeToolbar, bool closeWithEscKey)
    {
        // The dialog is modal and is disposed when it closes.
        using var form = new PropertyGridForm();
        form.GridObject = selectedObject;
        form.Text = caption;
        form.CloseWithEscKey = closeWithEscKey;
        // readOnly and removeToolbar are used only with the custom order tab. Without the tab they
        // have no effect.
        if (addPropertyCustomOrderTab)
        {
            // Only direct children of the form are searched, and only the first PropertyGrid found
            // gets the tab.
            foreach (var control in form.Controls)
            {
                if (control is PropertyGrid propertyGrid)
                {
                    propertyGrid.AddPropertyCustomOrderTab(readOnly, true, removeToolbar);
                    break;
                }
            }
        }
        form.StartPosition = FormStartPosition.CenterParent;
        form.ShowDialog();
    }

}
}
