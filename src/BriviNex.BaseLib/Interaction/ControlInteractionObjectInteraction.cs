using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction;

/// <summary>
/// Implements <see cref="IObjectInteraction"/> by finding a value control for the type (through
/// <see cref="IProvideControl"/>) and showing it in a dialog (through <see cref="IControlInteraction{TControl}"/>).
/// When no value control can be found, values are shown through the <see cref="IGenericInteraction"/>.
/// </summary>
/// <typeparam name="TControl">The base type of the controls.</typeparam>
[ComVisible(false)]
public class ControlInteractionObjectInteraction<TControl> : IObjectInteraction
    where TControl : class
{
    public ControlInteractionObjectInteraction([NotNull] IControlInteraction<TControl> controlInteraction,
        [NotNull] IGenericInteraction genericInteraction,
        [NotNull] Func<IServiceProvider, IProvideControl> getProvideControlFunction)
    {
        Always.RequiresNotNull(controlInteraction, nameof(controlInteraction));
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));
        Always.RequiresNotNull(getProvideControlFunction, nameof(getProvideControlFunction));

        ControlInteraction = controlInteraction;
        GenericInteraction = genericInteraction;
        GetProvideControlFunction = getProvideControlFunction;
    }

    [NotNull]
    public IControlInteraction<TControl> ControlInteraction { get; }

    [NotNull]
    public IGenericInteraction GenericInteraction { get; }

    [NotNull]
    public Func<IServiceProvider, IProvideControl> GetProvideControlFunction { get; }

    public virtual object Clone() =>
        new ControlInteractionObjectInteraction<TControl>(ControlInteraction, GenericInteraction, GetProvideControlFunction);

    /// <summary>Shows the elements of the sequence (as an array of <paramref name="elementType"/>), read-only.</summary>
    public void ViewSequence(IServiceProvider serviceProvider, Type elementType, IEnumerable sequence, string title)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(elementType, nameof(elementType));
        Always.RequiresNotNull(sequence, nameof(sequence));
        Always.RequiresNotNull(title, nameof(title));

        var elements = sequence.Cast<object>().ToArray();
        var array = Array.CreateInstance(elementType, elements.Length);
        for (var i = 0; i < elements.Length; i++)
            array.SetValue(elements[i], i);
        ShowValue(serviceProvider, array, false, false, false, null, array.GetType(), title, false, out _);
    }

    /// <summary>
    /// Shows (and, when <paramref name="isReadWrite"/>, edits) the value in a dialog. Returns false when the user
    /// cancelled; <paramref name="newValue"/> is then the original value.
    /// </summary>
    public bool ShowValue(IServiceProvider serviceProvider, object? value, bool isNullable, bool isPolymorphic,
        bool isReadWrite, Type? showType, Type editType, string title, bool allowCancel, out object? newValue)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(editType, nameof(editType));
        Always.RequiresNotNull(title, nameof(title));

        newValue = value;
        var control = FindControl(serviceProvider, editType, isNullable, isPolymorphic, isReadWrite);
        if (control == null)
        {
            // No value control: the value is only shown (as text).
            new GenericInteractionSimpleViewValueInteraction(GenericInteraction)
                .ViewValue(serviceProvider, value, showType, title, allowCancel);
            return true;
        }

        try
        {
            var valueControl = control as IValueControl;
            valueControl?.SetControlValue(value);
            if (!ControlInteraction.ShowInDialog(serviceProvider, control, title, showType, allowCancel))
                return false;
            if (isReadWrite && valueControl != null)
                newValue = valueControl.GetControlValue();
            return true;
        }
        finally
        {
            (control as IDisposable)?.Dispose();
        }
    }

    [CanBeNull]
    private TControl FindControl([NotNull] IServiceProvider serviceProvider, [NotNull] Type editType,
        bool isNullable, bool isPolymorphic, bool isReadWrite)
    {
        var provideControl = GetProvideControlFunction(serviceProvider);
        if (provideControl == null)
            return null;
        try
        {
            var result = provideControl.FindSatisfyingValueControl(typeof(TControl), editType, ControlPageIds.Multi, isNullable,
                isPolymorphic, isReadWrite, false);
            return result.Succeeded ? result.Value as TControl : null;
        }
        catch (Exception exception) when (!(exception is OutOfMemoryException))
        {
            return null;
        }
    }
}

/// <summary>Implements <see cref="IViewValueInteraction"/> on top of an <see cref="IObjectInteraction"/>.</summary>
[ComVisible(false)]
public class ObjectInteractionViewValueInteraction : IViewValueInteraction
{
    public ObjectInteractionViewValueInteraction([NotNull] IObjectInteraction objectInteraction)
    {
        Always.RequiresNotNull(objectInteraction, nameof(objectInteraction));
        ObjectInteraction = objectInteraction;
    }

    [NotNull]
    public IObjectInteraction ObjectInteraction { get; }

    public virtual object Clone() => new ObjectInteractionViewValueInteraction(ObjectInteraction);

    public bool ViewValue(IServiceProvider serviceProvider, object? value, Type? showType, string title, bool allowCancel)
    {
        return ObjectInteraction.ShowValue(serviceProvider, value, false, false, false, showType,
            value?.GetType() ?? showType ?? typeof(object), title, allowCancel, out _);
    }
}

/// <summary>Implements <see cref="IViewSequenceInteraction"/> on top of an <see cref="IObjectInteraction"/>.</summary>
[ComVisible(false)]
public class ObjectInteractionViewSequenceInteraction : IViewSequenceInteraction
{
    public ObjectInteractionViewSequenceInteraction([NotNull] IObjectInteraction objectInteraction)
    {
        Always.RequiresNotNull(objectInteraction, nameof(objectInteraction));
        ObjectInteraction = objectInteraction;
    }

    [NotNull]
    public IObjectInteraction ObjectInteraction { get; }

    public virtual object Clone() => new ObjectInteractionViewSequenceInteraction(ObjectInteraction);

    public void ViewSequence(IServiceProvider serviceProvider, Type elementType, IEnumerable sequence, string title)
    {
        ObjectInteraction.ViewSequence(serviceProvider, elementType, sequence, title);
    }
}

/// <summary>Implements <see cref="IEditValueInteraction"/> on top of an <see cref="IObjectInteraction"/>.</summary>
[ComVisible(false)]
public class ObjectInteractionEditValueInteraction : IEditValueInteraction
{
    public ObjectInteractionEditValueInteraction([NotNull] IObjectInteraction objectInteraction)
    {
        Always.RequiresNotNull(objectInteraction, nameof(objectInteraction));
        ObjectInteraction = objectInteraction;
    }

    [NotNull]
    public IObjectInteraction ObjectInteraction { get; }

    public virtual object Clone() => new ObjectInteractionEditValueInteraction(ObjectInteraction);

    public bool EditValue(IServiceProvider serviceProvider, object? value, Type? showType, string title,
        out object? newValue)
    {
        return ObjectInteraction.ShowValue(serviceProvider, value, true, false, true, showType,
            value?.GetType() ?? showType ?? typeof(object), title, true, out newValue);
    }
}
