using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Represents a specific instance (object) that can be used as a target within UI command routing logic,
    /// injected into the passive command routing route as a UI Command Routing target.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Objects of the class can be made to UI Command Routing targets by calling the
    /// <see cref="UICommandRouteBuilder.AddUICommandRoutingTarget"/> method.
    /// </para>
    /// <para>
    /// Classes that implement this interface are not supposed to be used directly within UI Command Routing.
    /// They represent specific objects, not types of objects.
    /// To use their instances within command routing, use the <see cref="UICommandRouteBuilder.AddUICommandRoutingTarget"/> method.
    /// </para>
    /// <para>Thread safety: Static methods and properties are thread-safe. Instance members are not guaranteed to be thread-safe.</para>
    /// </remarks>
    /// <seealso cref="UICommandRouteBuilder.AddUICommandRoutingTarget"/>
    [ComVisible(false)]
    [ContractClass(typeof(IUICommandRoutingTargetContract))]
    public interface IUICommandRoutingTarget
    {
        /// <summary>
        /// Tries to perform the check if the command is enabled.
        /// </summary>
        /// <param name="isEnabled">The result of the check, if processed.</param>
        /// <param name="command">Command to check for.</param>
        /// <param name="args">associated data.</param>
        /// <returns>Information about what has happened.</returns>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
        [NotNull]
        UICommandResultInformation CheckCommandEnabled(ref bool isEnabled, [NotNull] UICommand command, [NotNull] UICommandEventArgs args);

        /// <summary>
        /// Tries to process the command.
        /// </summary>
        /// <param name="command">Command to check for.</param>
        /// <param name="args">associated data.</param>
        /// <returns>Information about what has happened.</returns>
        [NotNull]
        UICommandResultInformation ExecuteCommand([NotNull] UICommand command, [NotNull] UICommandEventArgs args);

        /// <summary>
        /// Requests UI update of the command target.
        /// </summary>
        void UpdateUI();

        /// <summary>
        /// Gets the "observable" control for this UI Command Routing target.
        /// When not null, this is the control (normally the "owning" control of this object) that
        /// controls the visibility of this object.
        /// </summary>
        [CanBeNull]
        Control ObservableControl { get; }
    }
}
