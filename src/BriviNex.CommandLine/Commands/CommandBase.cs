using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using McMaster.Extensions.CommandLineUtils;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Implementation;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.CommandLine.Interaction;

namespace BriviNex.CommandLine.Commands
{
/// <summary>
/// Base class for all commands used in <see cref="CommandLineProgram"/> instances.
/// </summary>
public abstract class CommandBase : ICommand, IParameterResolver<object>
{
    /// <summary>
    /// Gets a string containing all parameters (name, description),
    /// properly indented, aligned and sorted.
    /// </summary>
    private static string FormatParameters(IEnumerable<(string Name, string Description)> parameters)
    {
        // The list is enumerated twice (width and sort), so it is materialized once here.
        var list = parameters.ToList();
        // Max throws on an empty sequence, so callers must pass at least one parameter; Prepare
        // only calls this after checking Any. The width comes from the bare names, and the two
        // angle brackets are added back when padding.
        var nameColumnWidth = list.Select(tuple => tuple.Name.Length).Max();

        var result = new StringBuilder();
        // Rows are sorted by name with the default string comparer, independent of the order in
        // which parameters were added.
        foreach (var tuple in list.OrderBy(tuple => tuple.Name))
        {
            var parameterName = $"<{tuple.Name}>";
            // Example: for names "a" and "count" the width is 5, so "<a>" is padded to 7
            // characters and every description starts in the same column, two spaces after the
            // widest "<count>".
            result.AppendLine($@"  {parameterName.PadRight(nameColumnWidth + 2)}  {tuple.Description}");
        }
        return result.ToString();
    }

    private int _argumentsToSkip;

    /// <summary>
    /// Initializes the command, hooks it to its <paramref name="application"/>, and prepares its
    /// arguments, options and subcommands.
    /// </summary>
    /// <param name="application">The command line application of this command.</param>
    /// <param name="parentCommand">The parent command, or <c>null</c> for a root command.</param>
    /// <param name="serviceProvider">The service provider the command looks its services up in.</param>
    /// <param name="creationContext">The object that was used to specify this command, or <c>null</c>.</param>
    protected CommandBase(CommandLineApplication application, CommandBase parentCommand,
        IServiceProvider serviceProvider, object creationContext = null)
    {
        Always.RequiresNotNull(application, nameof(application));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        Application = application;
        ParentCommand = parentCommand;
        ServiceProvider = serviceProvider;
        CreationContext = creationContext;
        TextWriter = application.Out;

        ArgumentList = new List<(CommandArgument, Action<CommandLineApplication, CommandArgument>)>();
        OptionList = new List<(CommandOption, Action<CommandLineApplication, CommandOption>)>();
        ParameterCollection = new SelectorDefinedKeyedCollection<string, CommandParameter>(parameter => parameter.Name);
        UsageExampleList = new List<string>();

        // Program options and user variables are shared by the whole command hierarchy, so that a
        // value set in one command is seen by all of them.
        ProgramOptions = parentCommand?.ProgramOptions ?? new CommandLineProgramOptions();
        UserVariableParameterResolver = parentCommand?.UserVariableParameterResolver ?? new VariableParameterResolver<object>();
        CompositeParameterResolver = new CompositeParameterResolver<object> { this, UserVariableParameterResolver };
        MacroExpander = new MacroExpander(CompositeParameterResolver);
        GetTypeService = serviceProvider.GetService<IGetTypeService>() ?? TypeCodeGetTypeService.WithArrayRanks;

        InteractionProvider = serviceProvider.GetRequiredService<IInteractionProvider>();
        GenericInteraction = InteractionProvider.GenericInteraction;

        // A child starts with copies of its parent's views; a root with the default ones.
        if (parentCommand == null)
        {
            ViewEventInteraction = CreateViewValueInteraction(ViewValueType.Default, "");
            ViewSequenceInteraction = CreateViewSequenceInteraction(ViewSequenceType.Default, "");
            ViewTreeInteraction = CreateViewTreeInteraction(ViewTreeType.Default, "");
            ViewValueInteraction = CreateViewValueInteraction(ViewValueType.Default, "");
        }
        else
        {
            ViewEventInteraction = GetDefaultViewEventInteraction(parentCommand);
            ViewSequenceInteraction = GetDefaultViewSequenceInteraction(parentCommand);
            ViewTreeInteraction = GetDefaultViewTreeInteraction(parentCommand);
            ViewValueInteraction = GetDefaultViewValueInteraction(parentCommand);
        }

        Initialize();
        Prepare();
    }

    // ReSharper disable AccessToStaticMemberViaDerivedType
    /// <summary></summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(OverflowException))]
    protected object ParseValue(string input, IGetTypeService getTypeService)
    {
        Always.RequiresNotNull(input, "input");
        Always.RequiresNotNull(getTypeService, "getTypeService");

        // Case sensitivity and abbreviation handling follow the program options.
        return ObjectUtilities.ParseTypedOrUntypedValue(input, getTypeService, !ProgramOptions.CaseSensitive,
            ProgramOptions.Abbreviations);
    }
    // ReSharper restore AccessToStaticMemberViaDerivedType

    /// <summary></summary>
    protected virtual void Reset(CommandBase parentCommand)
    {
        // Reset is passed down the chain with the same parent, so a chained command is prepared
        // against the caller's parent rather than against this command.
        ChainedCommand?.Reset(parentCommand);
    }

    /// <summary></summary>
    protected virtual int RunCommand()
    {
        return 0;
    }

    /// <summary></summary>
    protected List<(CommandArgument CommandArgument, Action<CommandLineApplication, CommandArgument> EvaluateAction)>
        ArgumentList { get; set; }

    /// <summary></summary>
    protected CommandBase ChainedCommand { get; set; }

    /// <summary></summary>
    protected int ExternalArgumentCount { get; set; }

    /// <summary></summary>
    protected IGetTypeService GetTypeService { get; }

    /// <summary></summary>
    protected SelectorDefinedKeyedCollection<string, CommandParameter> ParameterCollection { get; set; }

    /// <summary></summary>
    protected IMacroExpander MacroExpander { get; }

    /// <summary></summary>
    protected List<(CommandOption CommandOption, Action<CommandLineApplication, CommandOption> EvaluateAction)>
        OptionList { get; set; }

    /// <summary></summary>
    protected TextWriter TextWriter { get; }

    /// <summary>
    /// List of usage example operands of this command.
    /// </summary>
    protected List<string> UsageExampleList { get; set; }

    /// <summary>
    /// Gets or sets the ViewEventInteraction.
    /// </summary>
    protected IViewValueInteraction ViewEventInteraction { get; set; }

    /// <summary>
    /// Gets or sets the ViewSequenceInteraction.
    /// </summary>
    protected IViewSequenceInteraction ViewSequenceInteraction { get; set; }

    /// <summary>
    /// Gets or sets the ViewTreeInteraction.
    /// </summary>
    protected IViewTreeInteraction ViewTreeInteraction { get; set; }

    /// <summary>
    /// Gets or sets the ViewValueInteraction.
    /// </summary>
    protected IViewValueInteraction ViewValueInteraction { get; set; }

    /// <summary>
    /// Create and configure implementation of <see cref="IViewSequenceInteraction"/>.
    /// </summary>
    protected IViewSequenceInteraction CreateViewSequenceInteraction(ViewSequenceType viewSequenceType, string format)
    {
        IViewSequenceInteraction viewSequenceInteraction;
        switch (viewSequenceType)
        {
            case ViewSequenceType.None:
                viewSequenceInteraction = new NullViewSequenceInteraction();
                break;
            case ViewSequenceType.Simple:
                viewSequenceInteraction = new GenericInteractionSimpleViewSequenceInteraction(GenericInteraction);
                break;
            case ViewSequenceType.Table:
                viewSequenceInteraction = new GenericInteractionTableViewSequenceInteraction(GenericInteraction);
                break;
            case ViewSequenceType.Browse:
                viewSequenceInteraction = new GenericInteractionBrowseViewSequenceInteraction(GenericInteraction);
                break;
            default:
                // Any other value falls back to an interaction registered with the provider, and
                // then to the table view.
                viewSequenceInteraction = InteractionProvider.GetService<IViewSequenceInteraction>()
                    ?? new GenericInteractionTableViewSequenceInteraction(GenericInteraction);
                break;
        }

        // The format applies only to implementations that accept one; for others it is ignored.
        if (viewSequenceInteraction is IStringFormat stringFormat)
            stringFormat.Format = format;

        return viewSequenceInteraction;
    }

    /// <summary>
    /// Create and configure implementation of <see cref="IViewTreeInteraction"/>.
    /// </summary>
    protected IViewTreeInteraction CreateViewTreeInteraction(ViewTreeType viewTreeType, string format)
    {
        IViewTreeInteraction viewTreeInteraction;
        switch (viewTreeType)
        {
            case ViewTreeType.None:
                viewTreeInteraction = new NullViewTreeInteraction();
                break;
            case ViewTreeType.Simple:
                viewTreeInteraction = new ViewForestInteractionViewTreeInteraction(new
                    GenericInteractionSimpleViewForestInteraction(GenericInteraction));
                break;
            case ViewTreeType.Table:
                viewTreeInteraction = new ViewForestInteractionViewTreeInteraction(new
                    GenericInteractionTableViewForestInteraction(GenericInteraction));
                break;
            default:
                // Any other value falls back to a registered tree interaction, and then to the
                // table forest view.
                viewTreeInteraction = InteractionProvider.GetService<IViewTreeInteraction>()
                    ?? new ViewForestInteractionViewTreeInteraction(new
                        GenericInteractionTableViewForestInteraction(GenericInteraction));
                break;
        }

        if (viewTreeInteraction is IStringFormat stringFormat)
            stringFormat.Format = format;

        return viewTreeInteraction;
    }

    /// <summary>
    /// Create and configure implementation of <see cref="IViewValueInteraction"/>.
    /// </summary>
    protected IViewValueInteraction CreateViewValueInteraction(ViewValueType viewValueType, string format)
    {
        IViewValueInteraction viewValueInteraction;
        switch (viewValueType)
        {
            case ViewValueType.None:
                viewValueInteraction = new NullViewValueInteraction();
                break;
            case ViewValueType.Simple:
                viewValueInteraction = new GenericInteractionSimpleViewValueInteraction(GenericInteraction);
                break;
            case ViewValueType.Properties:
                viewValueInteraction = new GenericInteractionPropertiesViewValueInteraction(GenericInteraction);
                break;
            case ViewValueType.Table:
                viewValueInteraction = new GenericInteractionTableViewValueInteraction(GenericInteraction);
                break;
            case ViewValueType.Write:
                viewValueInteraction = new GenericInteractionWriteViewValueInteraction(GenericInteraction);
                break;
            case ViewValueType.Dump:
                viewValueInteraction = new GenericInteractionDumpViewValueInteraction(GenericInteraction);
                break;
            case ViewValueType.Save:
                viewValueInteraction = new GenericInteractionSaveViewValueInteraction(GenericInteraction);
                break;
            default:
                // Any other value falls back to a registered value interaction, and then to the
                // properties view.
                viewValueInteraction = InteractionProvider.GetService<IViewValueInteraction>()
                    ?? new GenericInteractionPropertiesViewValueInteraction(GenericInteraction);
                break;
        }

        if (viewValueInteraction is IStringFormat stringFormat)
            stringFormat.Format = format;

        return viewValueInteraction;
    }

    /// <summary>
    /// Gets the default view event interaction.
    /// </summary>
    protected virtual IViewValueInteraction GetDefaultViewEventInteraction(CommandBase parentCommand)
    {
        // The parent's interaction is cloned so that changing a child's format does not alter the
        // parent's. The parent command must not be null.
        return parentCommand.ViewEventInteraction.TypedClone();
    }

    /// <summary>
    /// Gets the default view sequence interaction.
    /// </summary>
    protected virtual IViewSequenceInteraction GetDefaultViewSequenceInteraction(CommandBase parentCommand)
    {
        return parentCommand.ViewSequenceInteraction.TypedClone();
    }

    /// <summary>
    /// Gets the default view tree interaction.
    /// </summary>
    protected virtual IViewTreeInteraction GetDefaultViewTreeInteraction(CommandBase parentCommand)
    {
        return parentCommand.ViewTreeInteraction.TypedClone();
    }

    /// <summary>
    /// Gets the default view value interaction.
    /// </summary>
    protected virtual IViewValueInteraction GetDefaultViewValueInteraction(CommandBase parentCommand)
    {
        return parentCommand.ViewValueInteraction.TypedClone();
    }

    /// <summary>
    /// Prepare all members of this command intance for its evaluation / consumption.
    /// </summary>
    protected internal void Prepare()
    {
        // Clear stuff
        Application.Arguments.Clear();
        Application.Commands.Clear();
        Application.Options.Clear();
        ArgumentList.Clear();
        OptionList.Clear();
        ParameterCollection.Clear();
        UsageExampleList.Clear();
        // ---
        _argumentsToSkip = ExternalArgumentCount;

        // Reset - do it after all such clearing stuff
        Reset(ParentCommand);

        var parametersString = "";
        // Memoized because the sequence is read twice, by Any and by FormatParameters, and a
        // virtual override may yield a lazy or costly enumeration.
        var parameterTuples = GetParameters().MemoizeAll();
        // The "Parameter values:" section is omitted entirely when there are no parameters. This
        // also keeps FormatParameters away from an empty list.
        if (parameterTuples.Any())
        {
            parametersString = Environment.NewLine
                + "Parameter values:" + Environment.NewLine
                + FormatParameters(parameterTuples);
        }

        // The help text is built with "\n" line ends; they are turned into Environment.NewLine in
        // one pass below.
        const string multipleValuesMarker = "(*) Indicates options that can be specified multiple times with multiple values.\n";

        // Order of sections: the command's own extended help, the multiple-values note, the
        // parameter table, then the usage examples.
        var text = MakeExtendedHelpText()
            + multipleValuesMarker
            + parametersString
            + MakeUsageExamples(UsagePrefix);
        // On Windows each "\n" becomes "\r\n", for the marker line as well as for the text from
        // overrides.
        Application.ExtendedHelpText = text.Replace("\n", Environment.NewLine);
    }

    /// <summary>
    /// String to display at the beginning of a usage example (the program and command name).
    /// If there is a chained command (such as Generate), than its usage prefix is included.
    /// </summary>
    protected string UsagePrefix
    {
        get
        {
            // The prefix is built from this command outward and each level is prepended, so the
            // root ends up first.
            var prefix = "";
            CommandBase command = this;
            while (command != null)
            {
                // The walk stops at an interactive command, so commands typed inside an
                // interactive session show only the part below it.
                if (command is CommonCommandBase commonCommandBase && commonCommandBase.IsInteractive)
                    break;

                var application = command.Application;
                var convenientUsageStringList = new List<string>();

                // A command reached through its parent's ChainedCommand is not named itself; only
                // the parent's name and arguments appear.
                if (!ReferenceEquals(command.ParentCommand?.ChainedCommand, command))
                {
                    convenientUsageStringList.Add(application.Name);
                }

                // The arguments of enclosing commands appear as "<name>" placeholders. This
                // command's own arguments are left out, because the usage examples supply them.
                if (!ReferenceEquals(command, this))
                {
                    foreach (var argument in application.Arguments)
                    {
                        var argumentName = $"<{argument.Name}>";
                        convenientUsageStringList.Add(argumentName);
                    }
                }

                convenientUsageStringList.Add(prefix);
                prefix = string.Join(" ", convenientUsageStringList);

                command = command.ParentCommand;
            }
            return prefix;
        }
    }

    /// <summary>
    /// Performs actions after the command is run.
    /// </summary>
    protected virtual void AfterRun()
    {
        // Recursively protect indefinitely long recursive calls - this could lead to stack overflow otherwise.
        // (A child command may be its own interactive parent.)
        if ((ParentCommand != null) && !ReferenceEquals(ParentCommand, InteractiveCommand))
            ParentCommand.AfterRun();
    }

    /// <summary>
    /// Called before execution, but after the program, command, operands and extended options are parsed.
    /// Use BeforeRun to perform actions before running a command hierarchy.
    /// </summary>
    /// <remarks>
    /// <para>
    /// BeforeRun methods will get called for each command in this hierarchy, starting with the root command.
    /// To call base method properly in a multi-level hierarchy, use:
    /// </para>
    /// <code>
    /// protected override void BeforeRun()
    /// {
    ///     base.BeforeRun();
    ///     if (OptionEnableTracing.HasValue())
    ///         BriviNex.BaseLib.Diagnostics.Telemetry.Instance.Enabled = true;
    /// }
    /// </code>
    /// </remarks>
    protected virtual void BeforeRun()
    {
        // Recursively pass to root command before doing our own stuff.
        ParentCommand?.BeforeRun();

        // Evaluate arguments and options
        foreach (var tuple in ArgumentList)
        {
            var argument = tuple.CommandArgument;
            var evaluateAction = tuple.EvaluateAction;

            // Evaluate actions run only for arguments that received a value, so absent arguments
            // keep whatever their reset action left.
            if (argument.HasValue())
                evaluateAction?.Invoke(Application, argument);
        }

        foreach (var tuple in OptionList)
        {
            var option = tuple.CommandOption;
            var evaluateAction = tuple.EvaluateAction;

            // As with arguments, only options present on the command line are evaluated, in the
            // order they were added.
            if (option.HasValue())
                evaluateAction?.Invoke(Application, option);
        }
    }

    /// <summary>
    /// Gets the command depth from the specified ancestor command type.
    /// </summary>
    /// <exception cref="InvalidOperationException"/>
    protected int CommandDepth<TAncestorCommand>()
    {
        // Depth is 0 when this command itself is of the type, 1 for its parent, and so on.
        var depth = 0;
        var command = this;
        do
        {
            if (command is TAncestorCommand)
                return depth;
            depth++;
            command = command.ParentCommand;
        } while (command != null);
        // ReSharper disable once NotResolvedInText
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Gets the arguments that are to be described as parameters.
    /// (In addition to those specified by AddParameter.)
    /// </summary>
    protected virtual IEnumerable<(string Name, string Description)> GetParameters()
    {
        // Derived overrides may add entries beyond those registered through AddParameter.
        return ParameterCollection.Select(
            parameter => (parameter.Name, parameter.Description));
    }

    /// <summary>
    /// Initializes the command.
    /// </summary>
    /// <remarks>
    /// Do not write to Console prior to starting commands processing. This is a performance issue
    /// because application's output encoding gets set by accessing any of
    /// Console properties for the first time (such as Error or Out),
    /// and this operation requires enumerating child windows.
    /// See http://stackoverflow.com/q/5308152 .
    /// </remarks>
    protected virtual void Initialize()
    {
        // OnExecute - That's the default way to execute, unless the Application is pre-configured to run Command via Commands.Add
        Application.OnExecute(EvaluateAndRun);
    }

    /// <summary>
    /// Gets an interaction of type <typeparamref name="TInteraction"/> registered with Services.
    /// </summary>
    /// <typeparam name="TInteraction">The type of the <see cref="IInteraction"/> to get.</typeparam>
    ///
    /// <seealso cref="IInteractionProvider"/>
    /// <seealso cref="IInteraction"/>
    protected TInteraction GetInteraction<TInteraction>() where TInteraction : class, IInteraction
    {
        return InteractionProvider.GetService<TInteraction>();
    }

    /// <summary>
    /// Produces text of the extended help. The text will be indented automatically.
    /// </summary>
    protected virtual string MakeExtendedHelpText()
    {
        return "";
    }

    /// <summary>
    /// Makes usage examples text.
    /// </summary>
    protected virtual string MakeUsageExamples(string prefix)
    {
        Always.RequiresNotNull(prefix, "prefix");

        // With no examples the section, including its heading and blank line, is omitted.
        if (UsageExampleList.Count == 0)
            return "";
        var result = new StringBuilder();
        result.AppendLine();
        result.AppendLine("Usage examples:");
        foreach (var usageExample in UsageExampleList)
        {
            // The prefix already ends with a space (see UsagePrefix), so the example is
            // concatenated without a separator.
            result.AppendLine("  " + prefix + usageExample);
        }
        return result.ToString();
    }

    /// <summary>
    /// Outputs the <paramref name="exception"/>.
    /// </summary>
    /// <exception cref="ArgumentNullException"/>
    protected virtual void OutputOperationError(Exception exception)
    {
        Always.RequiresNotNull(exception, "exception");

        // Errors are reported through the interaction as warnings with an empty message, and the
        // exception carries the text.
        GenericInteraction.Warning(ServiceProvider, "", exception);
    }

    private CommonCommand FindScriptExecutingCommand()
    {
        // This command counts as well. The nearest CommonCommand with an open script reader
        // supplies the script arguments for "%#", "%*", "%@" and "%0" to "%9".
        return FindAncestorCommand<CommonCommand>(command => command.ScriptStreamReader != null);
    }

    /// <summary>
    /// This method is used instead of CommandLineApplication.Execute.
    /// </summary>
    public int EvaluateAndRun()
    {
        // The activity name is the full command path, root first. Example: root "tool", child
        // "run" gives "tool run".
        string commandPrimaryName = Application.GetPrimaryName();
        if (Application.Parent != null)
        {
            var parentApplication = Application.Parent;
            while (parentApplication != null)
            {
                commandPrimaryName = parentApplication.GetPrimaryName() + " " + commandPrimaryName;
                parentApplication = parentApplication.Parent;
            }
        }

        // StartActivity returns null when nothing listens on the source, hence the
        // null-conditional AddTag below.
        using var userCommandActivity = CommandLineTelemetry.UserCommandsActivitySource.StartActivity(commandPrimaryName);
        // Steps in order: ancestors and this command evaluate their arguments and options, the
        // command runs, the exit code is stored, and the after actions run up the hierarchy.
        BeforeRun();
        var exitCode = Run();
        // ExitCode is stored before AfterRun so the after actions, and "%?" lookups, see this
        // run's code.
        ExitCode = exitCode;
        userCommandActivity?.AddTag("ExitCode", exitCode);
        AfterRun();

        return exitCode;
    }

    /// <summary>
    /// Gets or sets a value indicating the exit code that the command sets up at its end.
    /// </summary>
    public int ExitCode { get; protected set; }

    /// <summary>
    /// Evaluates <paramref name="objectString"/> into an object and returns that object.
    /// </summary>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(FormatException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(OverflowException))]
    public object EvaluateObject(string objectString)
    {
        Always.RequiresNotNull(objectString, "objectString");

        // A leading "%" marks a variable reference. Only one "%" is stripped, so "%%NAME" looks up
        // "%NAME", which ResolveParameter here treats as an environment variable.
        if (objectString.StartsWith("%"))
        {
            var name = objectString.Mid(1);
            var resolved = CompositeParameterResolver.ResolveParameter(name,
                !ProgramOptions.CaseSensitive, out var value);
            // An unknown variable is an error here rather than a null value, so a typo is reported
            // instead of silently passing null.
            if (!resolved)
                throw new ArgumentException($"Unknown variable \"{name}\".");

            return value;
        }

        // Anything not starting with "%" is parsed as a literal value.
        return ParseValue(objectString, GetTypeService);
    }

    /// <summary>
    /// Evaluates <paramref name="elementPath"/>, <paramref name="propertyString"/>, and
    /// sets the corresponding property on the specified <paramref name="targetObject"/>.
    /// </summary>
    public void EvaluateSetObjectPropertyPair(string elementPath, string propertyString, object targetObject)
    {
        Always.RequiresNotNull(elementPath, "elementPath");
        Always.RequiresNotNull(propertyString, "propertyString");
        Always.RequiresNotNull(targetObject, "targetObject");

        var value = EvaluateObject(propertyString);
        // Errors from setting the element come back as a value and are rethrown here, so callers
        // see one throwing contract.
        var exception = ArgumentLinkingUtilities.TrySetElement(elementPath, !ProgramOptions.CaseSensitive, true, targetObject, value);
        if (exception != null)
            throw exception;
    }

    /// <summary>
    /// Finds an ancestor command (the object itself included) of the specified type, and returns it.
    /// </summary>
    public TAncestorCommand FindAncestorCommand<TAncestorCommand>()
        where TAncestorCommand : CommandBase
    {
        return FindAncestorCommand<TAncestorCommand>(_ => true);
    }

    /// <summary>
    /// Finds an ancestor command (the object itself included) of the specified type,
    /// and satisfying the specified <paramref name="predicate"/>, and returns it.
    /// </summary>
    public TAncestorCommand FindAncestorCommand<TAncestorCommand>(Predicate<TAncestorCommand> predicate)
        where TAncestorCommand : CommandBase
    {
        CommandBase command = this;
        do
        {
            // This command itself is tested first. The predicate is called only for commands of
            // the requested type.
            if (command is TAncestorCommand typedCommand && predicate(typedCommand))
                return typedCommand;
            command = command.ParentCommand;
        } while (command != null);

        // Null means no command up to the root matched; callers must handle it.
        return null;
    }

    /// <summary>
    /// Parses <paramref name="value"/> and returns a valid enum value corresponding to it.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="value"/> was not found among any of the named constants of the enumeration.
    /// </exception>
    /// <exception cref="ArgumentNullException"/>
    /// <exception cref="OverflowException"/>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OverflowException))]
    public TEnum ParseEnum<TEnum>(string value) where TEnum : Enum
    {
        Always.RequiresNotNull(value, "value");

        // Case sensitivity and abbreviation handling follow the program options, the same as for
        // ParseValue and ParseFlags.
        return EnumUtilities.Parse<TEnum>(
            value, !ProgramOptions.CaseSensitive, ProgramOptions.Abbreviations);
    }

    /// <summary>
    /// Parses the specified <paramref name="value"/>, making use of case and abbreviation
    /// settings set up in this instance. The result is written into <paramref name="flagsObject"/>.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// The final commited value is not valid for the type of that instance.
    /// </exception>
    /// <exception cref="ArgumentNullException"/>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public void ParseFlags(string value, object flagsObject)
    {
        Always.RequiresNotNull(value, "value");
        Always.RequiresNotNull(flagsObject, "flagsObject");

        FlagsObjectUtilities.Parse(value, !ProgramOptions.CaseSensitive, ProgramOptions.Abbreviations, flagsObject);
    }

    /// <summary>
    /// Executes the command (synchronously).
    /// </summary>
    public virtual int Run()
    {
        return RunCommand();
    }

    /// <summary>
    /// Resolves the specified <paramref name="name"/> into its respective value (parameter reference resolution).
    /// </summary>
    /// <param name="obj">Value associated with the <paramref name="name"/> </param>
    [Throws(typeof(SecurityException))]
    public virtual bool ResolveParameter(string name, bool ignoreCase, out object obj)
    {
        Always.RequiresNotNull(name, "name");

        obj = null;

        // Environment variable?
        if (name.StartsWith("%"))
        {
            var environmentVariableName = name.Mid(1);
            obj = EnvironmentUtilities.SafeGetEnvironmentVariable(environmentVariableName);
            return true;
        }

        var commonCommand = this as CommonCommandBase ;
        // Script lookups use the nearest command running a script, which may be this command or an
        // ancestor.
        var scriptExecutingCommand = FindScriptExecutingCommand();
        switch (name)
        {
            // Count of script arguments (not including the script name - means it's greater by one
            // to script parameters count)
            case "#":
                if (scriptExecutingCommand == null)
                    return false;
                // The list includes the script name at index 0. Example: ["s.cmd", "a", "b"] gives
                // 3.
                obj = scriptExecutingCommand.ScriptArgumentList.Count;
                return true;

            // Current directory
            case ".":
                obj = DirectoryUtilities.SafeGetCurrentDirectory();
                return true;

            // All script arguments except script name, concatenated - use as "%*"
            case "*":
                if (scriptExecutingCommand == null)
                    return false;
                // Example: ["s.cmd", "a", "b"] gives "a b". With only the script name it gives an
                // empty string.
                obj = string.Join(" ", scriptExecutingCommand.ScriptArgumentList.Skip(1));
                return true;

            // Script argument (0 .. 9), beginning with script name
            case "0":
            case "1":
            case "2":
            case "3":
            case "4":
            case "5":
            case "6":
            case "7":
            case "8":
            case "9":
                if (scriptExecutingCommand == null)
                    return false;
                // Character arithmetic: '7' - '0' is 7. Only single digits reach here, so the
                // index is 0 to 9.
                var index = name[0] - '0';
                var list = scriptExecutingCommand.ScriptArgumentList;
                // An index past the end is "not resolved" rather than an empty value. Example:
                // "%5" with three entries returns false.
                if (index < list.Count)
                {
                    obj = list[index];
                    return true;
                }
                return false;

            // Exit code
            case "?":
                // This is the exit code stored by EvaluateAndRun, so it refers to the last
                // completed run of this command.
                obj = ExitCode;
                return true;

            // All script arguments except script name, as array.
            case "@":
                if (scriptExecutingCommand == null)
                    return false;
                // A fresh array of the arguments after the script name. Example: ["s.cmd", "a",
                // "b"] gives { "a", "b" }.
                obj = scriptExecutingCommand.ScriptArgumentList.Skip(1).ToArray();
                return true;

            // Error
            case "^":
                // Only a CommonCommandBase has an error to report; other commands leave the name
                // unresolved.
                if (commonCommand != null)
                {
                    obj = commonCommand.Error;
                    return true;                    
                }
                return false;

            // Result
            case "~":
                if (commonCommand != null)
                {
                    obj = commonCommand.Result;
                    return true;                    
                }
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Adds an argument that can have an action on it, used to add statically resolvable arguments.
    /// </summary>
    /// <remarks>
    /// A statically resolvable argument is one that no longer changes after it has been
    /// specified once. This includes all arguments of a command (such as input or
    /// output files). With this method, one may be able to perform some actions (such as evaluating
    /// others that may depend on it) right after parsing of the command.
    /// </remarks>
    /// <param name="createArgumentFunction">The function to create the argument with.</param>
    /// <param name="resetAction">An optional action to be performed when the command is prepared.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddArgument(Func<CommandArgument> createArgumentFunction,
        Action<CommandLineApplication, CommandArgument> resetAction, 
        Action<CommandLineApplication, CommandArgument> evaluateAction)
    {
        Always.RequiresNotNull(createArgumentFunction, nameof(createArgumentFunction));
        Always.RequiresNotNull(resetAction, nameof(resetAction));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        // Skipped arguments are neither created nor reset nor evaluated. Each call consumes one
        // skip, so the skips apply to the earliest registrations after Prepare.
        if (_argumentsToSkip != 0)
        {
            _argumentsToSkip--;
            return;
        }

        var commandArgument = createArgumentFunction();

        // The reset action runs immediately, at registration time, not when the value is parsed.
        resetAction(Application, commandArgument);

        // The pair is kept so that BeforeRun can evaluate the argument after parsing.
        ArgumentList.Add((commandArgument, evaluateAction));
    }

    /// <summary>
    /// Adds an argument that can have an action on it, used to add statically resolvable arguments.
    /// </summary>
    /// <remarks>
    /// A statically resolvable argument is one that no longer changes after it has been
    /// specified once. This includes all arguments of a command (such as input or
    /// output files). With this method, one may be able to perform some actions (such as evaluating
    /// others that may depend on it) right after parsing of the command.
    /// </remarks>
    /// <param name="name">The name.</param>
    /// <param name="description">A description string.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddArgument(
        string name, string description,
        Action<CommandLineApplication, CommandArgument> evaluateAction)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        // A no-op reset action keeps the general overload as the single place where arguments are
        // registered.
        AddArgument(name, description, (application, _) => { }, evaluateAction);
    }

    /// <summary>
    /// Adds an argument that can have an action on it, used to add statically resolvable arguments.
    /// </summary>
    /// <remarks>
    /// A statically resolvable argument is one that no longer changes after it has been
    /// specified once. This includes all arguments of a command (such as input or
    /// output files). With this method, one may be able to perform some actions (such as evaluating
    /// others that may depend on it) right after parsing of the command.
    /// </remarks>
    /// <param name="name">The name.</param>
    /// <param name="description">A description string.</param>
    /// <param name="application">An optional action to be performed when the command is prepared.</param>
    /// <param name="bind">An optional action to be performed after parsing of the command.</param>
    public void AddArgument(
        string name, string description,
        Action<CommandLineApplication, CommandArgument> application, 
        Action<CommandLineApplication, CommandArgument> bind)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(application, nameof(application));
        Always.RequiresNotNull(bind, nameof(bind));

        // Arguments added without the flag accept a single value.
        AddArgument(name, description, false, application, bind);
    }

    /// <summary>
    /// Adds an argument that can have an action on it, used to add statically resolvable arguments.
    /// </summary>
    /// <remarks>
    /// A statically resolvable argument is one that no longer changes after it has been
    /// specified once. This includes all arguments of a command (such as input or
    /// output files). With this method, one may be able to perform some actions (such as evaluating
    /// others that may depend on it) right after parsing of the command.
    /// </remarks>
    /// <param name="name">The name.</param>
    /// <param name="description">A description string.</param>
    /// <param name="multipleValues">A Boolean value indicating whether the argument accepts multiple values.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddArgument(
        string name, string description, bool multipleValues,
        Action<CommandLineApplication, CommandArgument> evaluateAction)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        AddArgument(name, description, multipleValues, (application, _) => { }, evaluateAction);
    }

    /// <summary>
    /// Adds an argument that can have an action on it, used to add statically resolvable arguments.
    /// </summary>
    /// <remarks>
    /// A statically resolvable argument is one that no longer changes after it has been
    /// specified once. This includes all arguments of a command (such as input or
    /// output files). With this method, one may be able to perform some actions (such as evaluating
    /// others that may depend on it) right after parsing of the command.
    /// </remarks>
    /// <param name="name">The name.</param>
    /// <param name="description">A description string.</param>
    /// <param name="multipleValues">A Boolean value indicating whether the argument accepts multiple values.</param>
    /// <param name="resetAction">An optional action to be performed when the command is prepared.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddArgument(
        string name, string description, bool multipleValues,
        Action<CommandLineApplication, CommandArgument> resetAction, 
        Action<CommandLineApplication, CommandArgument> evaluateAction)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(resetAction, nameof(resetAction));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        // The argument is created lazily, so a skipped argument is never added to the application.
        AddArgument(() => Application.ArgumentNotNull(name, description, multipleValues),
            resetAction, evaluateAction);
    }

    /// <summary>
    /// Adds subcommand(s) to this command.
    /// </summary>
    public void AddCommand(string name, Action<CommandLineApplication> configuration)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(configuration, nameof(configuration));

        // Subcommands go straight to the application and are not part of ArgumentList or
        // OptionList, so BeforeRun does not evaluate them.
        Application.Command2(name, configuration, true);
    }

    /// <summary>
    /// Adds an option that can have an action on it, used to add statically resolvable options.
    /// </summary>
    /// <remarks>
    /// A statically resolvable option is one that no longer changes after it has been
    /// specified once. This includes ubiquitous options such as Quiet/Verbose and
    /// others that generally do not influence program flow or the way it formats results.
    /// With this method, one may be able to perform some actions (such as enable
    /// results formatting, or tracing) right after parsing of the command.
    /// </remarks>
    /// <param name="option">
    /// The command option.
    /// </param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddOption(CommandOption option, Action<CommandLineApplication, CommandOption> evaluateAction)
    {
        Always.RequiresNotNull(option, nameof(option));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        AddOption(option, (application, _) => { }, evaluateAction);
    }

    /// <summary>
    /// Adds an option that can have an action on it, used to add statically resolvable options.
    /// </summary>
    /// <remarks>
    /// A statically resolvable option is one that no longer changes after it has been
    /// specified once. This includes ubiquitous options such as Quiet/Verbose and
    /// others that generally do not influence program flow or the way it formats results.
    /// With this method, one may be able to perform some actions (such as enable
    /// results formatting, or tracing) right after parsing of the command.
    /// </remarks>
    /// <param name="option">
    /// The command option.
    /// </param>
    /// <param name="resetAction">An optional action to be performed when the command is prepared.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddOption(CommandOption option, 
        Action<CommandLineApplication, CommandOption> resetAction, 
        Action<CommandLineApplication, CommandOption> evaluateAction)
    {
        Always.RequiresNotNull(option, nameof(option));
        Always.RequiresNotNull(resetAction, nameof(resetAction));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        // Options have no skip counter; every option is registered, and its reset action runs at
        // once.
        resetAction(Application, option);

        OptionList.Add((option, evaluateAction));
    }

    /// <summary>
    /// Adds an option that can have an action on it, used to add statically resolvable options.
    /// </summary>
    /// <remarks>
    /// A statically resolvable option is one that no longer changes after it has been
    /// specified once. This includes ubiquitous options such as Quiet/Verbose and
    /// others that generally do not influence program flow or the way it formats results.
    /// With this method, one may be able to perform some actions (such as enable
    /// results formatting, or tracing) right after parsing of the command.
    /// </remarks>
    /// <param name="template">
    /// Specifies the option pattern (aliases, long name, short name, etc.).
    /// </param>
    /// <param name="description">Specifies a description string.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddOption(string template, string description, Action<CommandLineApplication, CommandOption> evaluateAction)
    {
        Always.RequiresNotNull(template, nameof(template));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        AddOption(template, description, (application, _) => { }, evaluateAction);
    }

    /// <summary>
    /// Adds an option that can have an action on it, used to add statically resolvable options.
    /// </summary>
    /// <remarks>
    /// A statically resolvable option is one that no longer changes after it has been
    /// specified once. This includes ubiquitous options such as Quiet/Verbose and
    /// others that generally do not influence program flow or the way it formats results.
    /// With this method, one may be able to perform some actions (such as enable
    /// results formatting, or tracing) right after parsing of the command.
    /// </remarks>
    /// <param name="template">
    /// Specifies the option pattern (aliases, long name, short name, etc.).
    /// </param>
    /// <param name="description">Specifies a description string.</param>
    /// <param name="resetAction">
    /// An optional action to be performed when the command is prepared.
    /// </param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddOption(string template, string description,
        Action<CommandLineApplication, CommandOption> resetAction, 
        Action<CommandLineApplication, CommandOption> evaluateAction)
    {
        Always.RequiresNotNull(template, nameof(template));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(resetAction, nameof(resetAction));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        // Options added without a type take a single value.
        AddOption(template, description, CommandOptionType.SingleValue, resetAction, evaluateAction);
    }

    /// <summary>
    /// Adds an option that can have an action on it, used to add statically resolvable options.
    /// </summary>
    /// <remarks>
    /// A statically resolvable option is one that no longer changes after it has been
    /// specified once. This includes ubiquitous options such as Quiet/Verbose and
    /// others that generally do not influence program flow or the way it formats results.
    /// With this method, one may be able to perform some actions (such as enable
    /// results formatting, or tracing) right after parsing of the command.
    /// </remarks>
    /// <param name="template">
    /// Specifies the option pattern (aliases, long name, short name, etc.).
    /// </param>
    /// <param name="description">Specifies a description string.</param>
    /// <param name="optionType">Specifies the <see cref="CommandOptionType"/>.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddOption(string template, string description, CommandOptionType optionType,
        Action<CommandLineApplication, CommandOption> evaluateAction)
    {
        Always.RequiresNotNull(template, nameof(template));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        AddOption(template, description, optionType, (application, _) => { }, evaluateAction);
    }

    /// <summary>
    /// Adds an option that can have an action on it, used to add statically resolvable options.
    /// </summary>
    /// <remarks>
    /// A statically resolvable option is one that no longer changes after it has been
    /// specified once. This includes ubiquitous options such as Quiet/Verbose and
    /// others that generally do not influence program flow or the way it formats results.
    /// With this method, one may be able to perform some actions (such as enable
    /// results formatting, or tracing) right after parsing of the command.
    /// </remarks>
    /// <param name="template">
    /// Specifies the option pattern (aliases, long name, short name, etc.).
    /// </param>
    /// <param name="description">Specifies a description string.</param>
    /// <param name="optionType">Specifies the <see cref="CommandOptionType"/>.</param>
    /// <param name="resetAction">An optional action to be performed when the command is prepared.</param>
    /// <param name="evaluateAction">An optional action to be performed after parsing of the command.</param>
    public void AddOption(string template, string description, CommandOptionType optionType,
        Action<CommandLineApplication, CommandOption> resetAction, 
        Action<CommandLineApplication, CommandOption> evaluateAction)
    {
        Always.RequiresNotNull(template, nameof(template));
        Always.RequiresNotNull(description, nameof(description));
        Always.RequiresNotNull(resetAction, nameof(resetAction));
        Always.RequiresNotNull(evaluateAction, nameof(evaluateAction));

        // The option is created on the application first, then reset and queued for evaluation
        // like any other option.
        AddOption(Application.OptionNotNull(template, description, optionType),
            resetAction, evaluateAction);
    }

    /// <summary>
    /// Adds a parameter description notation.
    /// This method does not affect parsing or arguments or options.
    /// </summary>
    public CommandParameter AddParameter(CommandParameter parameter)
    {
        Always.RequiresNotNull(parameter, nameof(parameter));

        // Parameters only feed the "Parameter values:" help section, and they are cleared on every
        // Prepare.
        ParameterCollection.WeakAdd(parameter);
        return parameter;
    }

    /// <summary>
    /// Adds a parameter description notation.
    /// This method does not affect parsing or arguments or options.
    /// </summary>
    public CommandParameter AddParameter(string name, string description)
    {
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(description, nameof(description));

        return AddParameter(new CommandParameter(name, description));
    }

    /// <summary>
    /// Adds an usage example operand.
    /// </summary>
    /// <exception cref="ArgumentNullException"/>
    public void AddUsageExample(string usageExample)
    {
        Always.RequiresNotNull(usageExample, nameof(usageExample));

        // Examples are stored without the prefix; UsagePrefix is prepended when the help text is
        // built.
        UsageExampleList.Add(usageExample);
    }

    /// <summary>
    /// Gets the command line application associated with this command.
    /// </summary>
    public CommandLineApplication Application { get; }

    /// <summary>
    /// Gets the tool set of functions that affect all commands in the hierarchy. The functions
    /// are context-sensitive.
    /// </summary>
    public CompositeParameterResolver<object> CompositeParameterResolver { get; }

    /// <summary>
    /// Gets the command's creation context - an object that was used to specify this object.
    /// </summary>
    public object CreationContext { get; }

    /// <summary>
    /// Gets the interactive command this command is contained in, or <c>null</c> if it is not
    /// contained by any.
    /// </summary>
    public CommonCommandBase InteractiveCommand => FindAncestorCommand<CommonCommandBase>(command => command.IsInteractive);

    /// <summary>
    /// Gets the parent command, if existing.
    /// </summary>
    public CommandBase ParentCommand { get; }

    /// <summary>
    /// Gets the program options.
    /// </summary>
    public CommandLineProgramOptions ProgramOptions { get; }

    /// <summary>
    /// Gets the <see cref="IGenericInteraction"/>.
    /// </summary>
    public IGenericInteraction GenericInteraction { get; }

    /// <summary>
    /// Gets the <see cref="IInteractionProvider"/> associated with this command.
    /// </summary>
    public IInteractionProvider InteractionProvider { get; }

    /// <summary>
    /// Gets the service provider associated with this command.
    /// </summary>
    public IServiceProvider ServiceProvider { get; }

    /// <summary>
    /// Gets the variable add/remove interface of this command.
    /// </summary>
    public VariableParameterResolver<object> UserVariableParameterResolver { get; }
} // CommandBase

} // BriviNex.CommandLine.Commands
