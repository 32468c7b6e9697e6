using System.ComponentModel;
using System.Windows;
using System.Xaml;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Defines WPF presentation context.
    /// </summary>
    public interface IPresentationContext
    {
        /// <summary>
        /// Is the context valid?
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Optimally, gets and sets a <see cref="IComponent"/> or <see cref="FrameworkElement"/>, but could be
        /// <see cref="DependencyProperty"/>, <see cref="System.ComponentModel.PropertyDescriptor"/>, <see cref="System.Reflection.PropertyInfo"/>.
        /// </summary>
        [CanBeNull]
        object TargetObject { get; set; }

        /// <summary>
        /// Optimally, gets and sets a <see cref="DependencyProperty"/>, but could be <see cref="System.Reflection.PropertyInfo"/>.
        /// </summary>
        [CanBeNull]
        object TargetProperty { get; set; }

        /// <summary>
        /// Gets and sets the <see cref="IXamlNameResolver" />.
        /// </summary>
        [CanBeNull]
        IXamlNameResolver NameResolver { get; set; }

        /// <summary>
        /// Gets and sets the <see cref="System.Xaml.IXamlNameProvider"/>.
        /// </summary>
        [CanBeNull]
        IXamlNameProvider NameProvider { get; set; }

        /// <summary>
        /// Gets and sets the <see cref="IRootObjectProvider"/>.
        /// </summary>
        [CanBeNull]
        IRootObjectProvider RootObjectProvider { get; set; }

        /// <summary>
        /// Gets and sets a <see cref="NamedReference"/> to the element near to the <see cref="TargetObject"/>.
        /// </summary>
        [CanBeNull]
        NamedReference TargetElement { get; set; }
    }
}
