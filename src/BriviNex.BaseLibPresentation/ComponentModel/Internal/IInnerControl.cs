using System.Windows;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Represents an inner control.
    /// </summary>
    public interface IInnerControl
    {
        /// <summary>
        /// Gets the inner control type.
        /// </summary>
        [NotNull]
        System.Type InnerControlType { get; }

        /// <summary>
        /// Gets the default control width.
        /// </summary>
        double DefaultControlWidth { get; }

        /// <summary>
        /// Gets the default control height.
        /// </summary>
        double DefaultControlHeight { get; }

        /// <summary>
        /// Gets the inner control property name.
        /// </summary>
        /// <value>
        /// The inner control property name.
        /// </value>
        [NotNull]
        string InnerControlPropertyName { get; }

        /// <summary>
        /// Gets the inner control.
        /// </summary>
        /// <value>
        /// The inner control.
        /// </value>
        [CanBeNull]
        Control InnerControl { get; }

        /// <summary>
        /// Creates inner control.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        Control CreateInnerControl();
    }
}
