using System.Windows;
using JetBrains.Annotations;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal;

namespace BriviNex.BaseLib.Presentation
{
    /// <summary>
    /// Holds the attached property through which element extensions (live bindings and other extenders) are given to a
    /// WPF element, e.g. <c>Live.Extensions</c> in XAML.
    /// </summary>
    public static class Live
    {
        /// <summary>
        /// Identifies the Extensions attached property.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty ExtensionsProperty = DependencyProperty.RegisterAttached(
            "Extensions", typeof(IElementExtension), typeof(Live), new PropertyMetadata(null, OnExtensionsChanged));

        /// <summary>
        /// Gets the element extensions of an element.
        /// </summary>
        [CanBeNull]
        public static IElementExtension GetExtensions([NotNull] DependencyObject element) =>
            (IElementExtension)element.GetValue(ExtensionsProperty);

        /// <summary>
        /// Sets the element extensions of an element.
        /// </summary>
        public static void SetExtensions([NotNull] DependencyObject element, [CanBeNull] IElementExtension value) =>
            element.SetValue(ExtensionsProperty, value);

        private static void OnExtensionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The extensions get their owner once the element's root is initialized.
            if (d is FrameworkElement element && e.NewValue is IElementExtension elementExtension)
                new ExtensionsProvider(element).ProvideExtension(elementExtension, element);
        }
    }
}
