using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction.Extensions
{
    /// <summary>
    /// Contains extension method(s) for <see cref="IViewValueInteraction"/>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    [CLSCompliant(true)]
    public static class IViewValueInteractionExtension
    {
        /// <summary>
        /// Invokes the <see cref="IViewValueInteraction.ViewValue"/> method.
        /// </summary>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="viewValueInteraction">The view value interaction object.</param>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="value">The value to view/edit.</param>
        /// <param name="title">The title prompt for the user.</param>
        /// <returns>True when value accepted, false when canceled.</returns>
        /// <remarks>
        /// This method can be used when <typeparamref name="TValue"/> is known at compile-time.
        /// </remarks>
        [MustUseReturnValue]
        public static bool ViewValue<TValue>([NotNull] this IViewValueInteraction viewValueInteraction,
            [NotNull] IServiceProvider serviceProvider, [CanBeNull] TValue value,
            [NotNull] string title)
        {
            // Checks run here rather than in the overload so a null argument fails before any
            // dialog is shown. A null value is allowed.
            Always.RequiresNotNull(viewValueInteraction);
            Always.RequiresNotNull(serviceProvider);
            Always.RequiresNotNull(title);

            // Cancel is off by default. Providers whose UI ignores allowCancel may still show
            // cancel controls, so the result can still be false. The explicit type argument makes
            // sure this goes to the generic overload below and that TValue stays the compile-time
            // type.
            return viewValueInteraction.ViewValue<TValue>(serviceProvider, value, title, false);
        }

        /// <summary>
        /// Invokes the <see cref="IViewValueInteraction.ViewValue"/> method.
        /// </summary>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="viewValueInteraction">The view value interaction object.</param>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="value">The value to view/edit.</param>
        /// <param name="title">The title prompt for the user.</param>
        /// <param name="allowCancel">
        /// Whether the user is allowed to cancel the operation.
        /// Providers that do not support this in their UI display the controls disregarding this value.
        /// </param>
        /// <returns>True when value accepted, false when canceled.</returns>
        /// <remarks>
        /// This method can be used when <typeparamref name="TValue"/> is known at compile-time.
        /// </remarks>
        [MustUseReturnValue]
        public static bool ViewValue<TValue>([NotNull] this IViewValueInteraction viewValueInteraction,
            [NotNull] IServiceProvider serviceProvider, [CanBeNull] TValue value,
            [NotNull] string title, bool allowCancel)
        {
            // The value itself may be null; only the interaction, provider and title are required.
            Always.RequiresNotNull(viewValueInteraction);
            Always.RequiresNotNull(serviceProvider);
            Always.RequiresNotNull(title);

            // The type comes from typeof(TValue), not value.GetType(). So a null value still has a
            // type, and a derived instance is shown as the declared type.
            return viewValueInteraction.ViewValue(serviceProvider, value, typeof(TValue), title, allowCancel);
        }
    }
}
