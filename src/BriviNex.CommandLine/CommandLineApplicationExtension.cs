using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using McMaster.Extensions.CommandLineUtils;
using Spectre.Console;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.CommandLine.Commands;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// Provides command line application extension methods.
    /// </summary>
    [System.CLSCompliant(false)]
    public static class CommandLineApplicationExtension
    {
        /// <summary>
        /// Adds a new <see cref="CommandArgument"/> to the current command.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="name">Name of the argument.  This is the argument identifier..</param>
        /// <param name="description">Description of the argument.  Supports MarkdownProperty.</param>
        /// <param name="configuration">Another method to further configure the command.</param>
        /// <param name="multipleValues">If the argument accepts multiple values, this should be true. If this is false and multiple values are provided an error will occur when the command is parsed.</param>
        /// <remarks>
        /// NOTE: All required arguments must be added before adding new commands.
        /// Parse errors can occur if you attempt to reference a value using <see cref="MultipleValue"/> or <see cref="SingleValue"/>
        /// after adding new commands.
        /// </remarks>
        public static CommandArgument ArgumentNotNull(this CommandLineApplication commandLineApplication, string name,
            string description, Action<CommandArgument> configuration, bool multipleValues = false)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Argument(
                Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(description, "description"),
                Always.PassThroughNonNull(configuration, "configuration"), multipleValues);
        }

        /// <summary>
        /// Adds a new <see cref="CommandArgument"/> to the current command.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="name">Name of the argument.  This is the argument identifier..</param>
        /// <param name="description">Description of the argument.  Supports MarkdownProperty.</param>
        /// <param name="multipleValues">If the argument accepts multiple values, this should be true. If this is false and multiple values are provided an error will occur when the command is parsed.</param>
        /// <remarks>
        /// NOTE: All required arguments must be added before adding new commands.
        /// Parse errors can occur if you attempt to reference a value using <see cref="MultipleValue"/> or <see cref="SingleValue"/>
        /// after adding new commands.
        /// </remarks>
        public static CommandArgument ArgumentNotNull(this CommandLineApplication commandLineApplication, string name,
            string description, bool multipleValues = false)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Argument(
                Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(description, "description"),
                multipleValues);
        }

        /// <summary>
        /// Gets the arguments declared by this application.
        /// </summary>
        public static List<CommandArgument> ArgumentsNotNull(this CommandLineApplication commandLineApplication)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Arguments;
        }

        /// <summary>
        /// Adds a subcommand using specified name.
        /// This overload is convenient for entering names and aliases the other way around.
        /// It also does not back-propagate name and description
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="name">The subcommand name or a named-sequence of aliases. Note that the first token
        /// will become the called name, every other token will become an alias.
        /// For example, NAMES='abc|ABC|123' will create a command named "abc" with two aliases, "ABC" and "123".</param>
        /// <param name="configuration">A method to further configure the subcommand.</param>
        /// <param name="throwOnUnexpectedArg">If true, this subcommand will throw an exception when an unexpected argument is encountered.</param>
        public static CommandLineApplication Command2(this CommandLineApplication commandLineApplication, string name,
            Action<CommandLineApplication> configuration, bool throwOnUnexpectedArg = true)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(configuration, "configuration");

            // Tokens are sorted by length and then reversed, so array[0] is the longest token and
            // becomes the registered name. For 'abc|ABC|123' all tokens have length 3; OrderBy is
            // stable, so the reversed order is '123', 'ABC', 'abc' and '123' is registered.
            string[] array = (from s in name.Split('|').OrderBy(s => s.Length) select s).Reverse().ToArray();
            // The configuration callback runs inside Command, before the aliases and the composite
            // Name below are applied, so it sees only the single registered token as the name.
            CommandLineApplication result = commandLineApplication.Command(array[0], configuration, throwOnUnexpectedArg);
            // A name without '|' is returned as it is, with no aliases and no rewritten Name.
            if (array.Length == 1) return result;

            // Every token is passed to AddName, including the one already registered in array[0].
            array.ForAll(s => result.AddName(s));
            // Name is replaced by the whole pipe-separated input. GetPrimaryName depends on this,
            // because it splits Name on '|' again.
            result.Name = name;

            return result;
        }

        /// <summary>
        /// Displays a standard prompt to the user for deciding whether to continue or exit,
        /// and returns true if continue was requested.
        /// </summary>
        public static bool ContinueOrExit(this CommandLineApplication commandLineApplication)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");

            // When output is redirected no colour scope is opened. A using statement on null is
            // legal and disposes nothing, so the same block serves both cases.
            using (System.Console.IsOutputRedirected ? null : ConsoleUtilities.WithForegroundColor(System.ConsoleColor.Cyan))
            {
                commandLineApplication.Out.Write("Press Enter to continue, or 'X' to exit... ");
            }

            // Which key maps to true or false is decided by ReadKeySwitchBoolean, so the meaning
            // of the result rests on that helper's convention.
            bool result = ConsoleUtilities.ReadKeySwitchBoolean("Xx", "\r");
            // This ends the prompt line, because ReadKeySwitchBoolean reads a single key and does
            // not echo a newline.
            commandLineApplication.Out.WriteLine();
            return result;
        }

        /// <summary>
        /// Gets the primary (i.e., longest) command application name.
        /// </summary>
        public static string GetPrimaryName(this CommandLineApplication commandLineApplication)
        {
            // This takes the last element after a stable sort by length, so among tokens of equal
            // length the one written last wins. For 'a|bb|cc' it returns 'cc'. A Name without '|'
            // is returned unchanged.
            return (from s in Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Name.Split('|').OrderBy(s => s.Length)
                select s).Last();
        }

        /// <summary>
        /// Executes and handles standard responses required for simple programs.
        /// </summary>
        /// <param name="commandLineApplication"></param>
        /// <param name="commonRootCommand"></param>
        /// <param name="args"></param>
        /// <returns>The exit code that was returned from <see cref="SafeExecute"/>.</returns>
        public static int Main(this CommandLineApplication commandLineApplication, CommonRootCommand commonRootCommand, string[] args)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(commonRootCommand, "commonRootCommand");
            Always.RequiresNotNull(args, "args");

            // The banner is written before parsing, so it appears even when the arguments turn out
            // to be invalid.
            commandLineApplication.ShowBanner();
            Func<int> evaluateAndRunDelegate = commonRootCommand.EvaluateAndRun;
            // The root command's EvaluateAndRun must be bound as the execute handler before
            // SafeExecute parses, or Execute would have nothing to run.
            commandLineApplication.OnExecute(evaluateAndRunDelegate);
            int exitCode = commandLineApplication.SafeExecute(args);
            // This line is printed for every outcome, including the exit code 1 that SafeExecute
            // returns after reporting an error.
            commandLineApplication.Out.WriteLine("{0} terminating with exit code {1}.", commandLineApplication.Name, exitCode);

            // Suspend is read after execution, so a value that EvaluateAndRun sets during the run
            // takes effect here.
            if (commonRootCommand.Suspend)
                commandLineApplication.Suspend();
            return exitCode;
        }

        /// <summary>Adds a command line option that can be specified multiple times with multiple values
        /// (marked "(*)" in the help). This will be used to parse and validate arguments.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="template">The pattern used to declare the option.</param>
        /// <param name="description">The description. Supports MarkdownProperty.</param>
        public static CommandOption OptionNotNull(this CommandLineApplication commandLineApplication, string template, string description)
        {
            return commandLineApplication.OptionNotNull(template, description, CommandOptionType.MultipleValue);
        }

        /// <summary>Adds a command line option. This will be used to parse and validate arguments.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="template">
        /// The pattern used to declare the option. The pattern always starts with -- or -, followed by a name or an alias. Separate the name and single-character shorthand alias with one or more spaces, commas, or semicolons. If the option accepts a value, follow the name/alias with one or more spaces or the equal sign ('=') and a value placeholder written inside curly braces '{}'
        /// The value placeholder is an optional way to show that the option accepts a value and to declare the name of that value. 
        /// If declaring multiple options, separate each option declaration with a pipe '|' character:
        /// '-c|--count'
        /// '-c|--count &lt;c&amp;gt;' - Declaring a value placeholder
        /// '-c|--count &lt;COUNT&amp;gt;' - Declaring a value placeholder with uppercase
        /// '-c|--count &lt;count&amp;gt;' - Declaring a value placeholder with lowercase
        /// '--count &lt;N&amp;gt;;--number &lt;N&amp;gt;' - Declaring alternative names with a value placeholder.
        /// </param>
        /// <param name="description">The description. Supports MarkdownProperty.</param>
        /// <param name="optionType">The type of option. See <see cref="CommandOptionType"/> to explore your choices.</param>
        public static CommandOption OptionNotNull(this CommandLineApplication commandLineApplication, string template, string description, CommandOptionType optionType)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Option(
                Always.PassThroughNonNull(template, "template"), Always.PassThroughNonNull(description, "description"), optionType);
        }

        /// <summary>Adds a command line option. This will be used to parse and validate arguments.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="template">
        /// The pattern used to declare the option. The pattern always starts with -- or -, followed by a name or an alias. Separate the name and single-character shorthand alias with one or more spaces, commas, or semicolons. If the option accepts a value, follow the name/alias with one or more spaces or the equal sign ('=') and a value placeholder written inside curly braces '{}'
        /// The value placeholder is an optional way to show that the option accepts a value and to declare the name of that value. 
        /// If declaring multiple options, separate each option declaration with a pipe '|' character:
        /// '-c|--count'
        /// '-c|--count &lt;c&amp;gt;' - Declaring a value placeholder
        /// '-c|--count &lt;COUNT&amp;gt;' - Declaring a value placeholder with uppercase
        /// '-c|--count &lt;count&amp;gt;' - Declaring a value placeholder with lowercase
        /// '--count &lt;N&amp;gt;;--number &lt;N&amp;gt;' - Declaring alternative names with a value placeholder.
        /// </param>
        /// <param name="description">The description. Supports MarkdownProperty.</param>
        /// <param name="optionType">The type of option. See <see cref="CommandOptionType"/> to explore your choices.</param>
        /// <param name="inherited">Define if the option should be inherited to sub commands.</param>
        public static CommandOption OptionNotNull(this CommandLineApplication commandLineApplication, string template, string description, CommandOptionType optionType, bool inherited)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Option(
                Always.PassThroughNonNull(template, "template"), Always.PassThroughNonNull(description, "description"), optionType, inherited);
        }

        /// <summary>Adds a command line option. This will be used to parse and validate arguments.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="template">
        /// The pattern used to declare the option. The pattern always starts with -- or -, followed by a name or an alias. Separate the name and single-character shorthand alias with one or more spaces, commas, or semicolons. If the option accepts a value, follow the name/alias with one or more spaces or the equal sign ('=') and a value placeholder written inside curly braces '{}'
        /// The value placeholder is an optional way to show that the option accepts a value and to declare the name of that value. 
        /// If declaring multiple options, separate each option declaration with a pipe '|' character:
        /// '-c|--count'
        /// '-c|--count &lt;c&amp;gt;' - Declaring a value placeholder
        /// '-c|--count &lt;COUNT&amp;gt;' - Declaring a value placeholder with uppercase
        /// '-c|--count &lt;count&amp;gt;' - Declaring a value placeholder with lowercase
        /// '--count &lt;N&amp;gt;;--number &lt;N&amp;gt;' - Declaring alternative names with a value placeholder.
        /// </param>
        /// <param name="description">The description. Supports MarkdownProperty.</param>
        /// <param name="optionType">The type of option. See <see cref="CommandOptionType"/> to explore your choices.</param>
        /// <param name="configuration">Allows configuring the option in the same declaration. Saves a step assigning to a variable.</param>
        public static CommandOption OptionNotNull(this CommandLineApplication commandLineApplication, string template, string description, CommandOptionType optionType, Action<CommandOption> configuration)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Option(
                Always.PassThroughNonNull(template, "template"), Always.PassThroughNonNull(description, "description"), optionType,
                Always.PassThroughNonNull(configuration, "configuration"));
        }

        /// <summary>Adds a command line option. This will be used to parse and validate arguments.
        /// </summary>
        /// <param name="commandLineApplication">The command line application.</param>
        /// <param name="template">
        /// The pattern used to declare the option. The pattern always starts with -- or -, followed by a name or an alias. Separate the name and single-character shorthand alias with one or more spaces, commas, or semicolons. If the option accepts a value, follow the name/alias with one or more spaces or the equal sign ('=') and a value placeholder written inside curly braces '{}'
        /// The value placeholder is an optional way to show that the option accepts a value and to declare the name of that value. 
        /// If declaring multiple options, separate each option declaration with a pipe '|' character:
        /// '-c|--count'
        /// '-c|--count &lt;c&amp;gt;' - Declaring a value placeholder
        /// '-c|--count &lt;COUNT&amp;gt;' - Declaring a value placeholder with uppercase
        /// '-c|--count &lt;count&amp;gt;' - Declaring a value placeholder with lowercase
        /// '--count &lt;N&amp;gt;;--number &lt;N&amp;gt;' - Declaring alternative names with a value placeholder.
        /// </param>
        /// <param name="description">The description. Supports MarkdownProperty.</param>
        /// <param name="optionType">The type of option. See <see cref="CommandOptionType"/> to explore your choices.</param>
        /// <param name="configuration">Allows configuring the option in the same declaration. Saves a step assigning to a variable.</param>
        /// <param name="inherited">Define if the option should be inherited to sub commands.</param>
        public static CommandOption OptionNotNull(this CommandLineApplication commandLineApplication, string template, string description, CommandOptionType optionType, Action<CommandOption> configuration, bool inherited)
        {
            return Always.PassThroughNonNull(commandLineApplication, "commandLineApplication").Option(
                Always.PassThroughNonNull(template, "template"), Always.PassThroughNonNull(description, "description"), optionType,
                Always.PassThroughNonNull(configuration, "configuration"),
                inherited);
        }

        /// <summary>
        /// Displays an execution (run-time) error message.
        /// </summary>
        public static void RunError(this CommandLineApplication commandLineApplication, string errorMessage)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(errorMessage, "errorMessage");
            using (System.Console.IsOutputRedirected ? null : ConsoleUtilities.WithForegroundColor(System.ConsoleColor.Yellow))
            {
                commandLineApplication.Out.WriteLine(errorMessage);
            }
        }

        /// <summary>
        /// Displays an execution (run-time) error message, using exception information.
        /// </summary>
        public static void RunError(this CommandLineApplication commandLineApplication, string errorMessagePrefix, Exception exception)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(errorMessagePrefix, "errorMessagePrefix");
            Always.RequiresNotNull(exception, "exception");
            commandLineApplication.RunError(errorMessagePrefix + exception.GetBaseMessage());
        }

        /// <summary>
        /// Safely executes a command line application.
        /// </summary>
        /// <param name="commandLineApplication"></param>
        /// <param name="args"></param>
        /// <returns>The exit code returned by the application, or 1 when an error has been reported.</returns>
        public static int SafeExecute(this CommandLineApplication commandLineApplication, params string[] args)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(args, "args");

            // Only the listed exception types are turned into exit code 1. Any other exception
            // propagates to the caller unreported.
            try
            {
                return commandLineApplication.Execute(args);
            }
            catch (System.ArgumentException ex)
            {
                commandLineApplication.UsageError("Argument error: ", ex);
                return 1;
            }
            catch (CommandParsingException ex)
            {
                commandLineApplication.UsageError("Command parsing error for command '" + ex.Command.Name + "': ", ex);
                return 1;
            }
            catch (System.FormatException ex)
            {
                commandLineApplication.UsageError("Format error: ", ex);
                return 1;
            }
            catch (System.InvalidCastException ex)
            {
                commandLineApplication.UsageError("Cast error: ", ex);
                return 1;
            }
            catch (System.IO.IOException ex)
            {
                commandLineApplication.UsageError("Input/output error: ", ex);
                return 1;
            }
            catch (System.Collections.Generic.KeyNotFoundException ex)
            {
                commandLineApplication.UsageError("Key not found error: ", ex);
                return 1;
            }
            catch (System.NotSupportedException ex)
            {
                commandLineApplication.UsageError("Not supported error: ", ex);
                return 1;
            }
            catch (System.ObjectDisposedException ex)
            {
                commandLineApplication.UsageError("Object disposed error: ", ex);
                return 1;
            }
            catch (System.OverflowException ex)
            {
                commandLineApplication.UsageError("Overflow error: ", ex);
                return 1;
            }
            catch (OperationException ex)
            {
                commandLineApplication.RunError("Operation error: ", ex);
                return 1;
            }
            catch (System.InvalidOperationException ex)
            {
                commandLineApplication.UsageError("Invalid operation error: ", ex);
                return 1;
            }
        }

        /// <summary>
        /// Shows the about section.
        /// </summary>
        /// <param name="commandLineApplication"></param>
        /// <param name="legalInfoProvider"></param>
        public static void ShowAbout(this CommandLineApplication commandLineApplication, ILegalInfoProvider legalInfoProvider)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");

            // The placard is drawn through AnsiConsole, not through commandLineApplication.Out, so
            // it can go to a different writer than the text below.
            commandLineApplication.ShowPlacard();

            System.IO.TextWriter output = commandLineApplication.Out;

            // Assembly information
            System.Reflection.Assembly assembly = AssemblyUtilities.ApplicationAssembly;
            // With no application assembly, the whole assembly and process section is skipped, but
            // the legal notices are still shown.
            if (assembly != null)
            {
                string title = assembly.GetAssemblyTitle();
                var trademarkAttribute = assembly.GetCustomAttribute<System.Reflection.AssemblyTrademarkAttribute>();
                string trademark = trademarkAttribute == null ? null : trademarkAttribute.Trademark;
                string version = assembly.GetAssemblyFileVersion();

                // A missing trademark attribute gives null, which concatenates as an empty string,
                // so the line then starts with a space.
                output.WriteLine(trademark + " " + title + " " + version);

                var copyrightAttribute = assembly.GetCustomAttribute<System.Reflection.AssemblyCopyrightAttribute>();
                string copyright = copyrightAttribute == null ? null : copyrightAttribute.Copyright;
                output.WriteLine(copyright);

                output.WriteLine();

                var descriptionAttribute = assembly.GetCustomAttribute<System.Reflection.AssemblyDescriptionAttribute>();
                string description = descriptionAttribute == null ? null : descriptionAttribute.Description;
                output.WriteLine(description);

                output.WriteLine();

                // Current process information
                int bitness = System.IntPtr.Size * 8;
                int processId = System.Diagnostics.Process.GetCurrentProcess().Id;
                output.WriteLine("PID={0}, {1}-bit process.", processId, bitness);
            }

            // Legal notices
            if (legalInfoProvider != null)
            {
                // Duplicate notices are dropped and the rest are sorted with the default string
                // comparer, so the order does not depend on the provider.
                foreach (string notice in legalInfoProvider.GetNotices().Distinct().OrderBy(s => s))
                {
                    // The user is asked before each notice, including the first, and choosing exit
                    // stops the loop. The closing '=' line is written anyway.
                    if (!commandLineApplication.ContinueOrExit())
                        break;
                    output.WriteLine(new string('-', 78));
                    output.WriteLine(notice);
                }

                output.WriteLine(new string('=', 78));
            }
        }

        /// <summary>
        /// Shows a banner, identifying the application.
        /// </summary>
        public static void ShowBanner(this CommandLineApplication commandLineApplication)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");

            System.IO.TextWriter output = commandLineApplication.Out;
            System.Reflection.Assembly assembly = AssemblyUtilities.ApplicationAssembly;
            if (assembly != null)
            {
                output.WriteLine(assembly.GetBanner());
            }
        }

        /// <summary>
        /// Shows the command line string specified when starting this program.
        /// </summary>
        /// <param name="commandLineApplication"></param>
        /// <param name="genericInteraction"></param>
        /// <param name="serviceProvider"></param>
        /// <remarks>
        /// If quoting somehow messed up things, we won't be able to see it with this method.
        /// </remarks>
        public static void ShowCommandLine(this CommandLineApplication commandLineApplication,
            IGenericInteraction genericInteraction, IServiceProvider serviceProvider)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(genericInteraction, "genericInteraction");

            genericInteraction.Information(serviceProvider, "Command line: ", System.Environment.CommandLine);
        }

        /// <summary>
        /// Shows a nice placard.
        /// </summary>
        public static void ShowPlacard(this CommandLineApplication commandLineApplication)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");

            System.Reflection.Assembly assembly = AssemblyUtilities.ApplicationAssembly;
            string title = assembly?.GetAssemblyTitle();
            if (title != null)
            {
                const int maxWidth = 40;
                // Only generate Figlet for relatively short (shorter than 40 characters) titles, otherwise
                // it is just unaesthetic.
                if (title.Length < maxWidth)
                {
                    global::Spectre.Console.FigletText figletText = new global::Spectre.Console.FigletText(title)
                        .Color(global::Spectre.Console.Color.SteelBlue1_1);
                    global::Spectre.Console.AnsiConsole.Write(figletText);
                }
            }
        }

        /// <summary>
        /// Prompts for and waits until user presses Enter.
        /// </summary>
        public static void Suspend(this CommandLineApplication commandLineApplication)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");

            using (System.Console.IsOutputRedirected ? null : ConsoleUtilities.WithForegroundColor(System.ConsoleColor.Cyan))
            {
                commandLineApplication.Out.Write("Press Enter to continue... ");
            }

            // Input is read from Console.In directly rather than from the application's own
            // reader, so this always waits on the process's standard input.
            System.Console.In.ReadLine();
        }

        /// <summary>
        /// Displays a usage error message. For errors in command line arguments.
        /// </summary>
        public static void UsageError(this CommandLineApplication commandLineApplication, string errorMessage)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(errorMessage, "errorMessage");
            using (System.Console.IsOutputRedirected ? null : ConsoleUtilities.WithForegroundColor(System.ConsoleColor.Red))
            {
                commandLineApplication.Out.WriteLine(errorMessage);
            }
        }

        /// <summary>
        /// Displays a usage error message, using exception information. For errors in command line arguments..
        /// </summary>
        public static void UsageError(this CommandLineApplication commandLineApplication, string errorMessagePrefix, Exception exception)
        {
            Always.RequiresNotNull(commandLineApplication, "commandLineApplication");
            Always.RequiresNotNull(errorMessagePrefix, "errorMessagePrefix");
            Always.RequiresNotNull(exception, "exception");
            commandLineApplication.UsageError(errorMessagePrefix + exception.GetBaseMessage());
        }
    }
}
