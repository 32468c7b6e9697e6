using System;
using System.ComponentModel;
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.CommandLine.Commands.InteropServices;
using BriviNex.CommandLine.Commands.System1;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Base class for root commands that wires the console colour, window size, command-line echo
    /// and suspend options, the history file and the shared subcommands.
    /// </summary>
    public abstract class CommonRootCommand : CommonCommand
    {
        private ConsoleColor? _backgroundColor;

        private ConsoleColor? _foregroundColor;

        protected CommonRootCommand([NotNull] CommandLineApplication application, [CanBeNull] CommandBase parentCommand,
            [NotNull] IServiceProvider serviceProvider, [CanBeNull] object creationContext, int? interactiveUsage)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), creationContext, interactiveUsage)
        {
            // The process-wide options are registered only on the root application, so their
            // properties stay null on nested commands and every reader uses null-conditional
            // access.
            if (IsRoot)
            {
                // Add command-line options
                // ReSharper disable once ExceptionNotDocumentedOptional
                // ReSharper disable once ExceptionNotDocumentedOptional
                // ReSharper disable once ExceptionNotDocumentedOptional
                // ReSharper disable once ExceptionNotDocumentedOptional
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.CommandLineCommandOption = application.OptionNotNull("--!commandLine|-!cl", "Display a copy of the command line used", CommandOptionType.NoValue);
                // Single-value options are parsed later in EvaluateOnce, so a non-numeric value
                // throws there and not at registration.
                this.InputBufferSizeCommandOption = application.OptionNotNull("--!inputBufferSize|-!ibs", "Set the buffer size of the input stream", CommandOptionType.SingleValue);
                this.MinimumWindowHeightCommandOption = application.OptionNotNull("--!minimumWindowHeight|-!mwh", "Set the minimum height of the console window", CommandOptionType.SingleValue);
                this.MinimumWindowWidthCommandOption = application.OptionNotNull("--!minimumWindowWidth|-!mww", "Set the minimum width of the console window", CommandOptionType.SingleValue);
                this.SuspendCommandOption = application.OptionNotNull("--!suspend|-!s", "Suspend the processing after running a command", CommandOptionType.NoValue);
            }

            // Initialize command history
            var fileProvider = ApplicationInstance.Running.GetUserStorageProvider()?.SafeGetWritableDirectory();
            // ReSharper disable once ExceptionNotDocumentedOptional
            this.CommandHistory = new CommandHistory(fileProvider?.GetWritableFileInfo(this.CommandHistoryFileName));
        }

        /// <summary>
        /// The history is always constructed, but with a null file when no writable user storage
        /// exists.
        /// </summary>
        [CanBeNull]
        internal CommandHistory CommandHistory { get; }

        /// <summary>
        /// False when the option was never registered, which is the case on any non-root command.
        /// </summary>
        public bool CommandLine => this.CommandLineCommandOption?.HasValue() ?? false;

        #region Virtual methods - command execution

        public virtual int RunInteractiveCommand(CommonCommandBase interactiveCommand)
        {
            // ReSharper disable once ExceptionNotDocumentedOptional
            return Always.PassThroughNonNull(interactiveCommand, nameof(interactiveCommand)).RunInteractively();
        }

        #endregion

        #region Virtual methods - Reset

        protected virtual bool IncludeInteropServicesCommand => true;

        #endregion

        #region Commonly overridden virtual methods - command execution

        /// <summary>
        /// History is loaded after the base loop setup, so it is in place before the first
        /// interactive line is read.
        /// </summary>
        protected override void EnterInteractiveLoop()
        {
            base.EnterInteractiveLoop();
            this.CommandHistory?.LoadIfExists();
        }

        /// <summary>
        /// History is saved after the base teardown, once the loop has ended, whatever the result
        /// code.
        /// </summary>
        protected override void LeaveInteractiveLoop(int result)
        {
            base.LeaveInteractiveLoop(result);
            this.CommandHistory?.Save();
        }

        /// <summary>
        /// Runs on every evaluation, so anything placed here repeats on each interactive line
        /// unless it is guarded by IsInteractive.
        /// </summary>
        protected override void EvaluateOnce()
        {
            base.EvaluateOnce();

            // These must be applied in every command (re)evaluation

            if (this._backgroundColor.HasValue)
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                ConsoleUtilities.SafeSetBackgroundColor(this._backgroundColor.Value);
            }

            // The colours are applied on each pass because Reset re-creates the options and the
            // console colour may have been changed in between.
            if (this._foregroundColor.HasValue)
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                ConsoleUtilities.SafeSetForegroundColor(this._foregroundColor.Value);
            }

            // These must be applied only when not running "interactively", and only once.
            // If done while "interactively", then it would not work, because of previous calls
            // to Reset and multiple evaluations to parse the results.
            // If done "interactively", then it is best-effort, only meant for humans.
            if (!this.IsInteractive)
            {
                // Assuming most commands don't set input buffer size, command line option has the priority.
                // ReSharper disable once ExceptionNotDocumentedOptional
                if (this.InputBufferSizeCommandOption?.HasValue() ?? false)
                {
                    // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                    // ReSharper disable once ExceptionNotDocumentedOptional
                    // ReSharper disable once ExceptionNotDocumentedOptional
                    RichConsole.CurrentInstance.InputBufferSize = Int32.Parse(this.InputBufferSizeCommandOption.ValueNotNull());
                }

                // Assuming most commands don't set window height or width sizes, command line option has the priority.
                // ReSharper disable once ExceptionNotDocumentedOptional
                if (this.MinimumWindowHeightCommandOption?.HasValue() ?? false)
                {
                    // ReSharper disable once ExceptionNotDocumentedOptional
                    // ReSharper disable once ExceptionNotDocumentedOptional
                    this.MinimumWindowHeight = Int32.Parse(this.MinimumWindowHeightCommandOption.ValueNotNull());
                }

                // ReSharper disable once ExceptionNotDocumentedOptional
                if (this.MinimumWindowWidthCommandOption?.HasValue() ?? false)
                {
                    // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                    // ReSharper disable once ExceptionNotDocumentedOptional
                    this.MinimumWindowWidth = Int32.Parse(this.MinimumWindowWidthCommandOption.ValueNotNull());
                }

                // This must come after all applicable --Option commands (our and library's) are executed.
                // Note: redirected output may not support these operations.
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                if (!global::System.Console.IsOutputRedirected)
                {
                    // Zero means no minimum was requested, so the window is left as it is.
                    if (this.MinimumWindowHeight != 0)
                    {
                        // ReSharper disable once ExceptionNotDocumentedOptional
                        ConsoleUtilities.SafeAssureMinimumWindowHeight(this.MinimumWindowHeight);
                    }

                    if (this.MinimumWindowWidth != 0)
                    {
                        // ReSharper disable once ExceptionNotDocumentedOptional
                        ConsoleUtilities.SafeAssureMinimumWindowWidth(this.MinimumWindowWidth);
                    }
                }
            }

            // This applies to both interactive run and script run, so it is done after the block above.
            // ReSharper disable once ExceptionNotDocumentedOptional
            if (this.CommandLine)
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.Application.ShowCommandLine(this.GenericInteraction, this.ServiceProvider);
            }
        }

        #endregion

        /// <summary>
        /// Reset runs before each evaluation, so options and subcommands are added again every time
        /// and must not rely on state kept from an earlier pass.
        /// </summary>
        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // An unknown colour name makes ParseEnum fail while the option is being bound, and the
            // field keeps its earlier value.
            this.AddOption($"--!backgroundColor|-!bc {StockParameters.ConsoleColor(this)}", "Set the background color of the console", CommandOptionType.SingleValue,
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, option) => { this._backgroundColor = this.ParseEnum<ConsoleColor>(option.ValueNotNull()); });

            this.AddOption($"--!foregroundColor|-!fc {StockParameters.ConsoleColor(this)}", "Set the foreground color of the console", CommandOptionType.SingleValue,
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (_, option) => { this._foregroundColor = this.ParseEnum<ConsoleColor>(option.ValueNotNull()); });

            // Add this command (AboutCommand) just to the root command, so there is only one instance
            if (this.IsRoot)
            {
                // ReSharper disable once ExceptionNotDocumentedOptional
                AboutCommand.AddToParent(this);
            }

            // When run non-interactively, execute files are automatically looked for when translating parameters,
            // so it does not make sense to offer the "execute" command. On the other hand, when
            // run interactively, it does not need to execute its own commands, since it is already interactive.
            if (!this.IsInteractive)
            {
                // ReSharper disable once ExceptionNotDocumentedOptional
                Commands.ExecuteCommand.AddToParent(this);
            }

            // Derived roots can override IncludeInteropServicesCommand to leave out the interop
            // subcommand.
            if (this.IncludeInteropServicesCommand)
            {
                // ReSharper disable once ExceptionNotDocumentedOptional
                InteropServicesCommand.AddToParent(this);
            }

            // ReSharper disable once ExceptionNotDocumentedOptional
            SystemCommand.AddToParent(this);
        }

        #region Common private constants

        /// <summary>
        /// The name comes from the nearest CommonRootCommand ancestor and is lowercased, for
        /// example "MyTool" becomes "mytool_history". With no such ancestor the result is just
        /// "_history".
        /// </summary>
        [Browsable(false)]
        [NotNull]
        private string CommandHistoryFileName =>
            (this.FindAncestorCommand<CommonRootCommand>()?.Application.Name ?? "").ToLowerInvariant() + "_history";

        #endregion

        #region Command line options - private fields

        [CanBeNull, Browsable(false)]
        private CommandOption CommandLineCommandOption { get; }

        [CanBeNull, Browsable(false)]
        private CommandOption InputBufferSizeCommandOption { get; }

        [CanBeNull, Browsable(false)]
        private CommandOption MinimumWindowHeightCommandOption { get; }

        [CanBeNull, Browsable(false)]
        private CommandOption MinimumWindowWidthCommandOption { get; }

        [CanBeNull, Browsable(false)]
        private CommandOption SuspendCommandOption { get; }

        #endregion

        #region Command line options

        /// <summary>
        /// A command counts as the root only when it has no parent command, and this decides
        /// whether the process-wide options and About are added.
        /// </summary>
        public bool IsRoot => this.ParentCommand == null;

        /// <summary>
        /// Set by the command-line option or by derived commands, and applied only when output is
        /// not redirected.
        /// </summary>
        public int MinimumWindowHeight { get; set; }

        public int MinimumWindowWidth { get; set; }

        /// <summary>
        /// True only when the suspend flag was given on the root command line.
        /// </summary>
        public bool Suspend => this.SuspendCommandOption?.HasValue() ?? false;

        #endregion
    }
}
