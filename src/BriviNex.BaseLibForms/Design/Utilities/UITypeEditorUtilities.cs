using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Design.Utilities;

/// <summary>
/// Provides methods for invoking UITypeEditors.
/// </summary>
[ComVisible(false)]
public static class UITypeEditorUtilities
{
    #region Public Methods

    /// <summary>
    /// Determines whether the <paramref name = "value"/> supports a UITypeEditor. That means,
    /// whether <see cref="Edit(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,object)"/>
    /// would have an effect.
    /// </summary>
    /// <param name = "value">Value to edit.</param>
    /// <returns>
    /// True if <paramref name = "value"/> supports a UITypeEditor, false otherwise.
    /// </returns>
    public static bool CanEdit([NotNull] object value)
    {
        Always.RequiresNotNull(value, nameof(value));

        // Looks up the editor from the value's runtime type and its attributes, the same lookup
        // Edit uses, so true here means Edit will invoke an editor.
        return TypeDescriptor.GetEditor(value, typeof(UITypeEditor)) is not null;
    }

    /// <summary>
    /// Modifies <paramref name="value"/> by allowing user to edit it, typically using graphical UI.
    /// </summary>
    /// <param name = "context">Context including a property descriptor.</param>
    /// <param name = "provider">Context including services.</param>
    /// <param name = "value">Value to edit.</param>
    /// <returns>
    /// Edited value. During editing, the value may have changed by being assigned to the property
    /// using <see cref="PropertyDescriptor.SetValue(object,object)"/>.
    /// </returns>
    [NotNull]
    public static object Edit([NotNull] ITypeDescriptorContext context, [NotNull] IServiceProvider provider, [NotNull] object value)
    {
        Always.RequiresNotNull(context, nameof(context));
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(value, nameof(value));

        // With no editor the input is returned unchanged, so callers cannot tell "no editor" apart
        // from "edited without change".
        UITypeEditor typeEditor = (UITypeEditor)TypeDescriptor.GetEditor(value, typeof(UITypeEditor));
        if (typeEditor is null)
            return value;
        return typeEditor.EditValue(context, provider, value);
    }

    /// <summary>
    /// Edits the value of an object property, typically using a graphical UI.
    /// </summary>
    /// <param name="provider">Context including services.</param>
    /// <param name="obj">Object to edit.</param>
    /// <param name="propertyName">Property name to edit.</param>
    /// <returns>
    /// True if value has been changed and modified, false if user canceled.
    /// </returns>
    /// <remarks>
    /// <para>
    /// The object value will be stored back and validated - the setter of the property identified by <paramref name="propertyName"/>
    /// will be called, closing handle to V-table.
    /// </para>
    /// </remarks>
    public static bool EditProperty([NotNull] IServiceProvider provider, [NotNull] object obj, [NotNull] string propertyName)
    {
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(obj, nameof(obj));
        Always.RequiresNotNull(propertyName, nameof(propertyName));

        // Builds a context whose property descriptor is found by name on obj, so the overload
        // below can read and write that property.
        var context = TypeDescriptorContext.Create(obj, propertyName);

        return EditProperty(context, provider, obj);
    }

    /// <summary>
    /// Edits the value, typically using a graphical UI.
    /// </summary>
    /// <param name="provider">Context including services.</param>
    /// <param name="value">Value to edit.</param>
    /// <param name="type">Property type that the value represent. Preferably should not be null, but null will be accepted.</param>
    /// <returns>
    /// Edited value.
    /// </returns>
    [NotNull]
    public static object EditValue([NotNull] IServiceProvider provider, [NotNull] object value, [CanBeNull] Type type)
    {
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(value, nameof(value));

        // The descriptor is writable, so an editor may assign through it. A null type is passed on
        // as given.
        var propertyDescriptor = new ValuePropertyDescriptor("Value", type, false, value);

        return Edit(new TypeDescriptorContext(value, propertyDescriptor), provider, value);
    }

    /// <summary>
    /// Edits the value, typically using a graphical UI.
    /// </summary>
    /// <typeparam name="TValue">Type to edit.</typeparam>
    /// <param name="provider">Context including services.</param>
    /// <param name="value">Value to edit.</param>
    /// <returns>
    /// Edited value.
    /// </returns>
    [NotNull]
    public static TValue EditValue<TValue>([NotNull] IServiceProvider provider, [NotNull] TValue value)
    {
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(value, nameof(value));

        // The cast relies on the editor returning an instance assignable to TValue.
        return (TValue)EditValue(provider, value, typeof(TValue));
    }

    /// <summary>
    /// Views the value, typically using a graphical UI.
    /// </summary>
    /// <param name="provider">Context including services.</param>
    /// <param name="value">Value to view.</param>
    /// <param name="type">Property type that the value represents. Preferably should not be null, but null will be accepted.</param>
    public static void ViewValue([NotNull] IServiceProvider provider, [NotNull] object value, [CanBeNull] Type type)
    {
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(value, nameof(value));

        // The descriptor is marked read-only so the editor runs in view-only mode; the edited
        // result is discarded.
        var propertyDescriptor = new ValuePropertyDescriptor("Value", type, true, value);

        Edit(new TypeDescriptorContext(value, propertyDescriptor), provider, value);
    }

    /// <summary>
    /// Views the value, typically using a graphical UI.
    /// </summary>
    /// <typeparam name="TValue">Type to view.</typeparam>
    /// <param name="provider">Context including services.</param>
    /// <param name="value">Value to view.</param>
    public static void ViewValue<TValue>([NotNull] IServiceProvider provider, [NotNull] TValue value)
    {
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(value, nameof(value));

        // typeof(TValue) is the static type, which may be less specific than the runtime type of
        // value.
        ViewValue(provider, value, typeof(TValue));
    }

    /// <summary>
    /// Edits the value of an object property described by a type descriptor context, typically using a graphical UI.
    /// </summary>
    /// <param name="typeDescriptorContext">Context including a property descriptor.</param>
    /// <param name="provider">Context including services.</param>
    /// <param name="obj">Object to edit.</param>
    /// <returns>
    /// True if value has been changed and modified, false otherwise.
    /// </returns>
    public static bool EditProperty
    (
        [NotNull] ITypeDescriptorContext typeDescriptorContext, [NotNull] IServiceProvider provider,
        [NotNull] object obj
    )
    {
        Always.RequiresNotNull(provider, nameof(provider));
        Always.RequiresNotNull(obj, nameof(obj));
        Always.RequiresNotNull(typeDescriptorContext, nameof(typeDescriptorContext));

        // The context must carry a property descriptor; it is dereferenced without a null check.
        PropertyDescriptor descriptor = typeDescriptorContext.PropertyDescriptor;

        // If the property is read-only, we will edit a value of the property itself, otherwise a clone.
        bool readOnly = descriptor.IsReadOnly;

        // The value may be null; the steps below handle null explicitly.
        object value = descriptor.GetValue(obj);

        object valueCloned;
        // The clone is taken before the editor runs because editors often mutate and return the
        // same instance. Read-only properties skip it because their result is never compared.
        if (!readOnly && value is ICloneable cloneable)
            valueCloned = cloneable.Clone();
        else
            valueCloned = null;

        // The same base type is used for all three editor lookups so that each finds the same kind
        // of editor.
        Type editorBaseType = typeof(UITypeEditor);

        // First try to get the editor from the descriptor.
        // ReSharper disable once UseNegatedPatternMatching
        UITypeEditor typeEditor = (UITypeEditor)descriptor.GetEditor(editorBaseType);

        // If that did not work, create the editor based on the EditorAttribute of the type.
        if (typeEditor is null)
        {
            // Only an EditorAttribute whose base type resolves to UITypeEditor is used; attributes
            // for other editor kinds on the same type are skipped. A null PropertyType leaves the
            // attribute null and falls through to the value-based lookup.
            EditorAttribute editorAttribute = descriptor.PropertyType
                ?.GetCustomAttributes<EditorAttribute>()
                .FirstOrDefault(attribute => Type.GetType(attribute.EditorBaseTypeName) == editorBaseType);
            if (editorAttribute is not null)
            {
                // Type.GetType returns null when the editor type name cannot be resolved; in that
                // case the value-based lookup below is used.
                Type type = Type.GetType(editorAttribute.EditorTypeName);
                if (type is not null)
                    typeEditor = (UITypeEditor)TypeDescriptor.CreateInstance(null, type, null, null);
            }
        }

        // If that did not work, create the editor based on the type of the value.
        if (typeEditor is null && value is not null)
        {
            // The value's runtime type can differ from the declared property type, so it may
            // supply an editor the declaration does not.
            typeEditor = (UITypeEditor)TypeDescriptor.GetEditor(value, editorBaseType);
        }

        // If the editor is still null, we cannot edit the property.
        if (typeEditor is null)
            return false;

        // The editor receives the live value, not the clone, so in-place changes reach the object
        // even when the property is read-only.
        object modifiedValue = typeEditor.EditValue(typeDescriptorContext, provider, value);

        // If the property is read-only, there is nothing to set it to.
        if (readOnly)
            return false;

        // Value may use magic in its property setter - it may close handle to V-table, re-create a control etc., so we need to explicitly set it.
        descriptor.SetValue(obj, modifiedValue);

        // A property that started as null has no snapshot, so the result depends only on whether
        // the editor produced a value.
        if (value is null)
            return modifiedValue is not null;

        // Without an ICloneable snapshot there is nothing to compare against, so any completed
        // edit counts as a change. With a snapshot, an editor that mutates the instance in place
        // still returns the same reference, and only comparing with the clone reveals whether its
        // contents changed.
        return valueCloned is null || !Equals(modifiedValue, valueCloned);
    }

    #endregion
}
