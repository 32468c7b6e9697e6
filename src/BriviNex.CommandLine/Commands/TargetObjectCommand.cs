using System;
using System.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Provides command-line access to a target object.
    /// </summary>
    /// <remarks>
    /// You must supply a function that creates the target object.
    /// This is done typically by instantiating the target object, or by retrieving it from a dependency injection service
    /// provider, or both.
    /// </remarks>
    public class TargetObjectCommand : ActionCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="createTargetFunction">
        /// A function to be called to create the target of this command-line command.
        /// </param>
        /// <param name="parentCommand"></param>
        /// <param name="creationContext"></param>
        /// <param name="interactiveUsage">
        /// The usage of this command for the interactive mode.
        /// If null, this command is not to be input in the interactive mode
        /// (the command line processing will stop right before it).
        /// If negative, available arguments will be enumerated for interactive help, if present.
        /// If zero, full command line is to be specified (perhaps with further prompting of certain arguments).
        /// If positive, first so many arguments will constitute one command.
        /// </param>
        public TargetObjectCommand(CommandLineApplication application, Func<CommandBase, object> createTargetFunction,
            CommandBase parentCommand, object creationContext, int? interactiveUsage)
            : base(Always.PassThroughNonNull(application), parentCommand, creationContext,
                interactiveUsage)
        {
            Always.RequiresNotNull(createTargetFunction);
            // Creation is deferred, so the target is only built when first used. The callback
            // receives this command, which is fully constructed by the time the callback can run.
            _lazyTarget = new Lazy<object>(() => createTargetFunction(this));
        }

        /// <summary>
        /// The target.
        /// </summary>
        public object Target => _lazyTarget.Value;

        /// <summary>
        /// Retrieves a service of the given service type from the target object.
        /// </summary>
        /// <typeparam name="TService"></typeparam>
        /// <returns></returns>
        /// <exception cref="NotSupportedException">If the target object provides no service object of the given
        /// type.</exception>
        public TService GetTargetService<TService>() where TService : class
        {
            // ISupportRequiredService is tried first. Its GetRequiredService throws on a missing
            // service instead of returning null.
            if (Target is Microsoft.Extensions.DependencyInjection.ISupportRequiredService serviceProviderRequired)
            {
                return (TService)serviceProviderRequired.GetRequiredService(typeof(TService));
            }

            // A target that is neither kind of provider cannot supply services, so this throws
            // instead of returning null.
            if (!(Target is IServiceProvider serviceProvider))
            {
                throw new NotSupportedException("The target object is not a service provider.");
            }

            var serviceObject = serviceProvider.GetService<TService>();
            // A null from GetService becomes NotSupportedException, so the method never returns
            // null.
            if (serviceObject == null)
            {
                throw new NotSupportedException(
                    $"Service provider of type \"{serviceProvider.GetType()}\" has provided no service object for " +
                    $"service type \"{typeof(TService)}\".");
            }

            return serviceObject;
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        protected override void AfterRun()
        {
            base.AfterRun();

            (_lazyTarget.ValueOrDefault() as IDisposable)?.Dispose();
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        protected override void BeforeRun()
        {
            base.BeforeRun();

            // The target is passed as a delegate, so it is created only if --property values are
            // present to apply. This happens before the command runs.
            EvaluateSetPropertyCommandOption(PropertyCommandOption, () => Target);
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Every TargetObjectCommand gets the get and set subcommands. SetCommand writes to
            // Target, not to the command.
            GetCommand.AddToParent(this);
            SetCommand.AddToParent(this);
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        protected override void Reset2()
        {
            // The option is registered before base.Reset2 runs, so the base step already sees it.
            // MultipleValue allows --property to be repeated.
            PropertyCommandOption = this.Application.OptionNotNull(
                string.Format("--property|-prop {0}", StockParameters.KeyTypedValuePair(this)),
                "Execute with given target property value (*)", CommandOptionType.MultipleValue);

            base.Reset2();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommandOption PropertyCommandOption { get; set; }

        private readonly Lazy<object> _lazyTarget;

    } // class TargetObjectCommand




    /// <summary>
    /// Provides strongly-typed command-line access to a target object.
    /// </summary>
    /// <remarks>
    /// You must supply a function that creates the target object.
    /// This is done typically by instantiating the target object, or by retrieving it from a dependency injection service
    /// provider, or both.
    /// </remarks>
    public abstract class TargetObjectCommand<TTarget> : TargetObjectCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="createTargetFunction">
        /// A function to be called to create the target of this command-line command.
        /// </param>
        /// <param name="parentCommand"></param>
        /// <param name="creationContext"></param>
        /// <param name="interactiveUsage">
        /// The usage of this command for the interactive mode.
        /// If null, this command is not to be input in the interactive mode
        /// (the command line processing will stop right before it).
        /// If negative, available arguments will be enumerated for interactive help, if present.
        /// If zero, full command line is to be specified (perhaps with further prompting of certain arguments).
        /// If positive, first so many arguments will constitute one command.
        /// </param>
        protected TargetObjectCommand(CommandLineApplication application, Func<CommandBase, TTarget> createTargetFunction,
            CommandBase parentCommand, object creationContext, int? interactiveUsage)
            : base(Always.PassThroughNonNull(application), commandBase => createTargetFunction(commandBase), parentCommand,
                creationContext, interactiveUsage)
        {
        }

        /// <summary>
        /// The target.
        /// </summary>
        public new TTarget Target => (TTarget)base.Target;

    } // class TargetObjectCommand

}
