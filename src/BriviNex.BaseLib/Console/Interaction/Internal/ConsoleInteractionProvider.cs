using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Shell;

namespace BriviNex.BaseLib.Console.Interaction.Internal;

/// <summary>
/// A console interaction provider.
/// </summary>
[CLSCompliant(true), ComVisible(false)]
public class ConsoleInteractionProvider : ServiceContainer, IInteractionProvider
{
    #region Window Management

    /// <summary>
    /// Retrieves the window handle used by the console associated with the calling process.
    /// </summary>
    /// <returns>
    /// The return value is a handle to the window used by the console associated with the calling process
    /// or <c>IntPtr.Zero</c> if there is no such associated console.
    /// </returns>
    [DllImport("kernel32.dll")]
    static extern nint GetConsoleWindow();

    #endregion // Window Management

    /// <summary>
    ///   Initializes a new instance of the <see cref="ConsoleInteractionProvider" /> class.
    /// </summary>
    /// <param name="consoleGenericInteraction"> The console interaction to be used when interacting with a user. </param>
    public ConsoleInteractionProvider([NotNull] ConsoleGenericInteraction consoleGenericInteraction)
    {
        // Both the property and the registered service depend on this instance, so null is
        // rejected before anything is stored.
        Always.RequiresNotNull(consoleGenericInteraction);

        this.ConsoleGenericInteraction = consoleGenericInteraction;

        // Add services
        AddService(typeof(IGenericInteraction), this.ConsoleGenericInteraction);
        // A callback is registered instead of an instance, so the system interaction is built only
        // when it is first requested.
        AddService(typeof(ISystemInteraction), SystemInteractionCreatorCallback);
    }

    /// <summary>
    ///   Gets the console generic interaction.
    /// </summary>
    /// <value> The console generic interaction. </value>
    [NotNull]
    public ConsoleGenericInteraction ConsoleGenericInteraction { get; }

    #region IInteractionProvider Members

    /// <summary>
    /// The fixed text names this provider kind and does not depend on any state.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString() => "Console";

    /// <summary>
    /// Gets the generic interaction.
    /// </summary>
    /// <value>
    /// The generic interaction.
    /// </value>
    public IGenericInteraction GenericInteraction => this.ConsoleGenericInteraction;

    /// <summary>
    /// Determines whether this instance can interact.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance can interact; otherwise, <c>false</c>.
    /// </returns>
    public bool CanInteract()
    {
        // This is false in a non-interactive session, such as a service, so callers can avoid
        // prompting where nobody can answer.
        return System.Environment.UserInteractive;
    }

    /// <summary>
    ///   Gets a value indicating whether other console should be silenced during console interaction.
    /// </summary>
    /// <value> <c>true</c> if other console should be silenced during console interaction; otherwise, <c>false</c>. </value>
    public bool SilenceOtherConsole => false;

    /// <summary>
    ///   Gets a value indicating whether windows should be silenced during console interaction.
    /// </summary>
    /// <value> <c>true</c> if windows should be silenced during console interaction; otherwise, <c>false</c>. </value>
    public bool SilenceOtherWindows => true;

    #endregion

    /// <summary>
    /// The ServiceContainer calls this back when the service is requested, and returns null for any
    /// type other than ISystemInteraction.
    /// </summary>
    [CanBeNull]
    private object SystemInteractionCreatorCallback([NotNull] IServiceContainer container, [NotNull] Type serviceType)
    {
        // The check guards against the callback being reached for some other service type.
        if (serviceType == typeof (ISystemInteraction))
        {
            var consoleSystemInteraction = new ConsoleSystemInteraction(this.ConsoleGenericInteraction);
            // On Windows, console output is combined with shell interaction tied to the console
            // window, while other platforms get console output alone.
            if (RuntimeInformationUtilities.OSPlatformIsWindows)
            {
                // GetConsoleWindow returns zero when the process has no console, and in that case
                // the shell interaction gets a zero handle.
                var windowsShellInteraction = new WindowsShellSystemInteraction(GetConsoleWindow());
                return new CompositeSystemInteraction(new ISystemInteraction[] { consoleSystemInteraction, windowsShellInteraction });
            }
            return consoleSystemInteraction;
        }
        return null;
    }
}
