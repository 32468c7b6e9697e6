using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction.Extensions;

/// <summary>
/// Extension methods for <b>IInteractionProvider</b>.
/// </summary>
#if SUPPORTS_SECURITY_ATTRIBUTES
[System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand,
    Name = "FullTrust")]
#endif
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public static class IInteractionProviderExtension
{
    /// <summary>
    /// Attempts to edit a value.
    /// </summary>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">Current value that is to be edited.</param>
    /// <param name="showType">Type through which the value is to be seen (`Object` for auto-detection).</param>
    /// <param name="title">Window title.</param>
    /// <param name="newValue">The result of the operation. Valid only if the return value indicates
    /// an OK exit from the operation.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool EditValue([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, object? value, System.Type? showType,
        [NotNull] string title, out object? newValue)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        var editValueInteraction = (IEditValueInteraction?)interactionProvider.GetService(typeof(IEditValueInteraction));
        if (editValueInteraction is null)
        {
            ObjectInteractionError(interactionProvider, serviceProvider, $@"Edit value interaction is not available from the interaction provider '{interactionProvider}'.");
            newValue = value;
            return false;
        }

        // Open the dialog or equivalent
        return editValueInteraction.EditValue(serviceProvider, value, showType, title, out newValue);
    }

    /// <summary>
    /// Attempts to edit a value.
    /// </summary>
    /// <typeparam name="TValue">Defines the type through which the value is to be seen.</typeparam>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">Current value that is to be edited.</param>
    /// <param name="title">Window title.</param>
    /// <param name="newValue">The result of the operation. Valid only if the return value indicates
    /// an OK exit from the operation.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool EditValue<TValue>([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, TValue value, [NotNull] string title,
        out TValue? newValue)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        newValue = default;
        if (!interactionProvider.EditValue(serviceProvider, value, typeof(TValue), title, out var newValueObject))
            return false;

        newValue = (TValue?)newValueObject;
        return true;
    }

    /// <summary>
    /// Shows an error notification from an arbitrary exception or error object.
    /// </summary>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="title">The title of the notification.</param>
    /// <param name="error">The exception or error object. It can be `null`.</param>
    public static void Fault([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, [NotNull] string title, object? error)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        interactionProvider.GenericInteraction.Fault(serviceProvider, title, error);
    }

    /// <summary>
    /// Shows information notification.
    /// </summary>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="textArray">Array of strings to display.</param>
    public static void Information([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, [ItemNotNull, NotNull] params string[] textArray)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresAllNotNull(textArray, nameof(textArray));

        interactionProvider.GenericInteraction.Information(serviceProvider, textArray);
    }

    /// <summary>
    /// Shows a message.
    /// </summary>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="title">Message title.</param>
    /// <param name="text">The text of the message.</param>
    public static void Message([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, [NotNull] string title, [NotNull] string text)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));
        Always.RequiresNotNull(text, nameof(text));

        interactionProvider.GenericInteraction.Message(serviceProvider, title, text);
    }

    /// <summary>
    /// Views a list of items.
    /// </summary>
    /// <typeparam name="TElement">The `Type` of the list elements.</typeparam>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="sequence">Sequence to view.</param>
    /// <param name="title">Window title.</param>
    public static void ViewSequence<TElement>([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, [NotNull] IEnumerable<TElement> sequence,
        [NotNull] string title)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(sequence, nameof(sequence));
        Always.RequiresNotNull(title, nameof(title));

        var viewSequenceInteraction =
            (IViewSequenceInteraction?)interactionProvider.GetService(typeof(IViewSequenceInteraction));
        if (viewSequenceInteraction is null)
        {
            ObjectInteractionError(interactionProvider, serviceProvider, $@"View sequence interaction is not available from the interaction provider '{interactionProvider}'.");
            return;
        }

        viewSequenceInteraction.ViewSequence(serviceProvider, typeof(TElement), sequence, title);
    }

    /// <summary>
    /// Attempts to view a value.
    /// </summary>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">View value.</param>
    /// <param name="showType">Type through which the value is to be seen (`Object` for auto-detection).</param>
    /// <param name="title">Window title.</param>
    /// <param name="allowCancel">Whether the allow canceling of the operation.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool ViewValue([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, object? value,
        System.Type? showType, [NotNull] string title, bool allowCancel)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        var viewValueInteraction =
            (IViewValueInteraction?)interactionProvider.GetService(typeof(IViewValueInteraction));
        if (viewValueInteraction is null)
        {
            ObjectInteractionError(interactionProvider, serviceProvider, $@"View value interaction is not available from the interaction provider '{interactionProvider}'.");
            return false;
        }

        // Open the dialog or equivalent
        return viewValueInteraction.ViewValue(serviceProvider, value, showType, title, allowCancel);
    }

    /// <summary>
    /// Attempts to view a value.
    /// </summary>
    /// <typeparam name="TValue">Defines the type through which the value is to be seen.</typeparam>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">View value.</param>
    /// <param name="title">Window title.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool ViewValue<TValue>([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, TValue value, [NotNull] string title)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        return ViewValue<TValue>(interactionProvider, serviceProvider, value, title, false);
    }

    /// <summary>
    /// Attempts to view a value.
    /// </summary>
    /// <typeparam name="TValue">Defines the type through which the value is to be seen.</typeparam>
    /// <param name="interactionProvider">The interaction provider to examine.</param>
    /// <param name="serviceProvider">Standard <b>IServiceProvider</b> interface.</param>
    /// <param name="value">View value.</param>
    /// <param name="title">Window title.</param>
    /// <param name="allowCancel">Whether the allow canceling of the operation.</param>
    /// <returns>A value indicating whether the operation ended with an OK exit.</returns>
    public static bool ViewValue<TValue>([NotNull] this IInteractionProvider interactionProvider,
        [NotNull] System.IServiceProvider serviceProvider, TValue value, [NotNull] string title, bool allowCancel)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        return interactionProvider.ViewValue(serviceProvider, value, typeof(TValue), title, allowCancel);
    }

    private static void ObjectInteractionError([NotNull] IInteractionProvider interactionProvider, [NotNull] System.IServiceProvider serviceProvider, [NotNull] string text)
    {
        Fault(interactionProvider, serviceProvider, "Object Interaction Error", text);
    }

}
