using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

using McMaster.Extensions.CommandLineUtils;


using Spectre.Console;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.CommandLine;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.IO.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.CommandLine.Commands.History;

namespace BriviNex.CommandLine.Commands
{
	/// <summary>
	/// Common code for commands.
	/// </summary>
	public abstract class CommonCommandBase : CommandBase
	{
		protected CommonCommandBase(CommandLineApplication application, CommandBase parentCommand,
			IServiceProvider serviceProvider, object creationContext = null, int? interactiveUsage = null)
			: base(application.PassThroughNonNull(nameof(application)), parentCommand,
				serviceProvider.PassThroughNonNull(nameof(serviceProvider)), creationContext)
		{
			application.ResponseFileHandling = ResponseFileHandling.ParseArgsAsSpaceSeparated;
			this.InteractiveUsage = interactiveUsage;

			this.StringArrayProgress = new ActionDefinedProgress<string[]>(
				a => GenericInteraction.Progress(this.ServiceProvider, false, a));
			this.StringProgress = new ActionDefinedProgress<string>(
				s => GenericInteraction.Progress(this.ServiceProvider, false, s));

			if (this.InteractiveUsage is not null)
			{
				this.InteractiveCommandOption = application.OptionNotNull("-i|--interactive",
					"Enter subcommands in an interactive loop (\"exit\" to leave)", CommandOptionType.SingleOrNoValue);
			}

			this._traceRecordingControl = serviceProvider.GetService<ITraceRecordingControl>();
		}


		/// <summary>
		/// Gets a type of the event that is not displayed with its entire name.
		/// </summary>
		public virtual Type DefaultEventDeclaringType => null;

		/// <summary>
		/// Gets a name of the event that is not displayed with its entire name.
		/// </summary>
		public virtual string DefaultEventName => "";

		/// <summary>
		/// Gets a sender of the event that is not displayed with its entire name.
		/// </summary>
		public virtual object DefaultEventSender => null;

		/// <summary>
		/// Exception thrown when finished with error (if any).
		/// </summary>
		/// <see cref="Error"/>
		public Exception Error { get; internal set; }


		/// <summary>
		/// Determines whether to allow the command to prompt and enter interactive mode.
		/// e.g. not for a file argument count above this value.
		/// </summary>
		public int? InteractiveUsage { get; }

		/// <summary>
		/// True if the command is in the interactive mode, that is, reading commands from standard input.
		/// </summary>
		public bool IsInteractive { get; private set; }


		/// <summary>
		/// Result object of the command (if any).
		/// </summary>
		/// <remarks>
		/// This may be an object which can be displayed directly with the View command, not necessarily the
		/// same object as the one returned by a method evaluated by the command.
		/// </remarks>
		public object Result { get; internal set; }


		/// <summary>
		/// Evaluates a command-line path to an object/to an sub-object of a given object
		/// by retrieving (get) its properties.
		/// </summary>
		/// <param name="elementPath">The path to be evaluated.</param>
		/// <param name="targetObject">The object to be explored.</param>
		public object EvaluateGetObjectPropertyPath(string elementPath, object targetObject)
		{
			elementPath.RequiresNotNull(nameof(elementPath));
			targetObject.RequiresNotNull(nameof(targetObject));

			if (string.IsNullOrWhiteSpace(elementPath))
			{
				return targetObject;
			}

			var exception = ArgumentLinkingUtilities.TryGetElement(elementPath, !this.ProgramOptions.CaseSensitive, true,
				targetObject, out var element);
			if (exception is not null)
			{
				throw exception;
			}

			return element;
		}


		public (IReadOnlyList<EventEntry> EventList, int EventCount) GetEventListAndCount()
		{
			lock (this._eventList)
			{
				return (new List<EventEntry>(this._eventList), this._eventCount);
			}
		}

		public virtual string GetPromptName() => this.Application.GetPrimaryName();

		public override int Run()
		{
			// Entering interactive mode only once: while IsInteractive is set, nested Run calls
			// from the loop run the command normally instead of starting another loop.
			if (this.ShouldRunInteractively && !this.IsInteractive)
			{
				// We should be in interactive mode and we are not, this is the first command.
				try
				{
					this.IsInteractive = true;
					// Find the interactive user interface command.
					var rootCommand = this.FindAncestorCommand<CommonRootCommand>();
					// Without a root command in the ancestry there is no interactive loop to run,
					// and 0 is returned.
					return rootCommand?.RunInteractiveCommand(this) ?? 0;

				}
				finally
				{
					// Reset in finally so that an exception in the loop does not leave the command
					// stuck in interactive mode.
					this.IsInteractive = false;
				}
			}
			else
			{
				return base.Run();
			}
		}

		public virtual int RunInteractively()
		{
			this.EnterInteractiveLoop();
			var result = this.InteractiveLoop();
			this.LeaveInteractiveLoop(result);
			return result;
		}

		/// <summary>
		/// Allow event output;
		/// </summary>
		protected bool AllowEventOutput { get; set; }

		/// <summary>
		/// An interface for configuring command-line parameters.
		/// </summary>
		protected ApplicationConfigureCommandLineOptions ApplicationConfigureCommandLineOptions { get; private set; }

		protected bool ShouldRunInteractively
		{
			get
			{
				var shouldInteractively = false;
				if (this.InteractiveUsage is not null)
				{
					// Only arguments that have a value count toward the InteractiveUsage limit.
					var argumentCount = this.Application.ArgumentsNotNull().Count(
						argument => argument.HasValue());
					// Interactive mode is chosen automatically only when an interactive command
					// exists and no more than InteractiveUsage arguments have values.
					shouldInteractively = this.InteractiveCommand is not null &&
							(argumentCount <= this.InteractiveUsage.Value);
					// An explicit -i overrides the automatic choice: with no value it means true,
					// otherwise the value must parse as a bool or bool.Parse throws.
					if (this.InteractiveCommandOption?.HasValue() ?? false)
					{
						var interactiveCommandOptionValue = this.InteractiveCommandOption.Value();
						shouldInteractively = (interactiveCommandOptionValue is null) || bool.Parse(interactiveCommandOptionValue);
					}
				}
				return shouldInteractively;
			}
		}

		protected IProgress<string[]> StringArrayProgress { get; }

		protected IProgress<string> StringProgress { get; }

		/// <summary>
		/// Called after ExecuteCommand, with the appropriate finishing or cleanup steps.
		/// </summary>
		protected virtual void AfterExecuteCommand(bool finished)
		{
			this._commandStopwatch.Stop();
			lock (this.InteractionProvider)
			{
				if (finished)
				{
					this.CommandFinished();
				}
			}
		}

		/// <summary>
		/// Called after an interactive command has been executed.
		/// </summary>
		protected virtual void AfterInteractiveCommand()
		{
		}

		protected override void AfterRun()
		{
			base.AfterRun();

			{
				// Restoring the saved reader before disposing the file reader keeps Console.In
				// from pointing at a disposed reader; the field is cleared first so a repeated
				// AfterRun does nothing.
				var oldConsoleIn = _saveConsoleIn;
				if (oldConsoleIn is not null)
				{
					var tr = global::System.Console.In;
					_saveConsoleIn = null;
					ConsoleUtilities.SafeSetIn(oldConsoleIn);
					tr.Dispose();
				}
			}

			{
				var oldConsoleOut = _saveConsoleOut;
				if (oldConsoleOut is not null)
				{
					// Same order as for input: the redirected writer, possibly a tee, is disposed
					// only after the original writer is back, which also flushes the file.
					var tr = global::System.Console.Out;
					_saveConsoleOut = null;
					ConsoleUtilities.SafeSetOut(oldConsoleOut);
					tr.Dispose();
				}
			}
		}

		/// <summary>
		/// Called before ExecuteCommand, with the appropriate preparation steps.
		/// </summary>
		protected virtual void BeforeExecuteCommand()
		{
			GenericInteraction.Information(this.ServiceProvider);
			this._commandStopwatch.Restart();
		}

		/// <summary>
		/// Called before an interactive command is read.
		/// </summary>
		protected virtual void BeforeInteractiveCommand()
		{
		}

		/// <summary>
		/// This method is called before the main Run method.
		/// This is the earliest methods for setting the command options.
		/// </summary>
		protected override void BeforeRun()
		{
			// Custom command options.

			if (this.InputFileCommandOption?.HasValue() ?? false)
			{
				// The original reader is saved only after the redirect succeeds, so a failing file
				// open leaves nothing for AfterRun to restore.
				var consoleIn = new StreamReader(this.InputFileCommandOption.ValueNotNull());
				var tr = global::System.Console.In;
				ConsoleUtilities.SafeSetIn(consoleIn);
				_saveConsoleIn = tr;
			}

			if (this.OutputFileCommandOption?.HasValue() ?? false)
			{
				var consoleOut = global::System.Console.Out;
				TextWriter textWriter = new StreamWriter(this.OutputFileCommandOption.ValueNotNull(),
					this.AppendOutputCommandOption?.HasValue() ?? false, consoleOut.Encoding);
				if (this.TeeOutputCommandOption?.HasValue() ?? false) // '-o' can be used only with '-of'.
				{
					// The tee disposes only the file writer (true) and leaves the original console
					// writer open (false), so the console stays usable after AfterRun.
					textWriter = new TeeTextWriter(null, consoleOut, false, textWriter, true);
				}
				ConsoleUtilities.SafeSetOut(textWriter);
				_saveConsoleOut = consoleOut;
			}

			if (this.TreeToSequenceCommandOption.HasValue())
			{
				this.EvaluateTreeToSequenceSpecifier(this.TreeToSequenceCommandOption.ValueNotNull());
			}

			if (this.ViewEventCommandOption.HasValue())
			{
				var sValue = this.ViewEventCommandOption.Value();
				if (sValue is not null)
					this.EvaluateViewEventSpecifier(sValue);
			}

			if (this.ViewSequenceCommandOption.HasValue())
			{
				var sValue = this.ViewSequenceCommandOption.Value();
				if (sValue is not null)
					this.EvaluateViewSequenceSpecifier(sValue);
			}

			if (this.ViewTreeCommandOption.HasValue())
			{
				var sValue = this.ViewTreeCommandOption.Value();
				if (sValue is not null)
					this.EvaluateViewTreeSpecifier(sValue);
			}

			if (this.ViewValueCommandOption.HasValue())
			{
				var sValue = this.ViewValueCommandOption.Value();
				if (sValue is not null)
					this.EvaluateViewValueSpecifier(sValue);
			}

			// Internal command-line parameters.
			this.FromDefault();


			// Custom options are applied before the base BeforeRun, and evaluation comes after it,
			// presumably so evaluation sees the base state; keep this order.
			base.BeforeRun();


			// Evaluate and store the custom command options.
			this.Evaluate();

			// Arguments are counted only in the static run, since an interactive session asks for
			// them again; EnterInteractiveLoop echoes exactly this many.
			if (!this.IsInteractive)
			{
				// Just for this static command (interactive needs to enter arguments again).
				this.ExternalArgumentCount = 0;
				foreach (var (argument, _) in this.ArgumentList)
				{
					if (argument.HasValue())
					{
						this.ExternalArgumentCount++;
					}
				}
			}

			// Reset the values in internal members, otherwise they would potentially remain
			// instantiated to values while we run a command line again and again.
			if (!this.IsInteractive)
			{
				// Skipped in interactive mode so that values persist between commands in one
				// session.
				this.ToDefault();
			}
		}

		protected virtual void CommandFinished()
		{
			GenericInteraction.Information(this.ServiceProvider, GetFinishedMessageParts().ToArray());
		}

		protected virtual void EnterInteractiveLoop()
		{
			// Echoes the arguments given on the outer command line, in declaration order, before
			// the loop starts.
			for (var i = 0; i < this.ExternalArgumentCount; i++)
			{
				var argument = this.ArgumentList[i].CommandArgument;
				GenericInteraction.Information(this.ServiceProvider, argument.Name + "=", argument.Value ?? "");
			}
			var messageParts = this.GetEnterMessageParts();
			if (messageParts is not null)
			{
				GenericInteraction.Information(this.ServiceProvider, messageParts.ToArray());
			}

			// Use the built-in help about how to get help,
			// in case the derived class has not implemented interactive commands.
			if (this.InteractiveCommand is null)
			{
				this.Application.ShowHint();
			}
		}

		protected virtual void Evaluate()
		{
			// Evaluate command-line parameters
			this.ApplicationConfigureCommandLineOptions.Evaluate();

			// Evaluate the special once-only parameters
			if (!_evaluatedOnce)
			{
				_evaluatedOnce = true;
				this.EvaluateOnce();
			}
		}

		protected virtual void EvaluateOnce()
		{
		}

		/// <summary>
		/// Converts element string to an element object and sets it in the dictionary.
		/// </summary>
		/// <param name="elementKey">Element key.</param>
		/// <param name="elementString">Element string.</param>
		/// <param name="targetDictionary">Dictionary with elements.</param>
		protected void EvaluateSetDictionaryElementPair(string elementKey, string elementString,
			Dictionary<string, object> targetDictionary)
		{
			elementKey.RequiresNotNull(nameof(elementKey));
			elementString.RequiresNotNull(nameof(elementString));
			targetDictionary.RequiresNotNull(nameof(targetDictionary));

			// We call it "element", since it may be a token list.
			var element = this.EvaluateObject(elementString);

			// Insert the dictionary. We override possible existing entry with the same name (no error, no need for trying first).
			targetDictionary[elementKey] = element;
		}

		protected virtual bool ExecuteCommand()
		{
			// Can be overridden for command that do not use the ExecuteSynchronously() sequence.
			return false;
		}

		protected bool ExecuteFor(TimeSpan timeSpan, Action beginAction, Action endAction,
			IProgress<TimeSpan> progress = null)
		{
			beginAction.RequiresNotNull(nameof(beginAction));
			endAction.RequiresNotNull(nameof(endAction));

			// The user-break key is checked only when UserBreak is enabled; otherwise only the
			// time span ends the wait.
			var breakString = this.ProgramOptions.UserBreak ? " (press 'X' to terminate)" : "";
			GenericInteraction.Information(this.ServiceProvider, "Executing for ",
				timeSpan.ToStringWithInfinite(), breakString + "...");
			this.AllowEventOutput = true;
			beginAction();
			// Starts true so that an exception from the wait is not reported as a user termination
			// in the finally block.
			var result = true;
			try
			{
				// Loop until expiration or until it is aborted by user.
				result = ThreadUtilities.SpinSleepUntilTimeSpan(
					() => this.ProgramOptions.UserBreak && ConsoleUtilities.KeyPressed("Xx"),
					timeSpan, 50, progress ?? ActionDefinedProgress<TimeSpan>.Empty);
			}
			finally
			{
				GenericInteraction.Information(this.ServiceProvider);
				if (!result)
				{
					GenericInteraction.Warning(this.ServiceProvider, "The execution has been terminated by the user.", null);
				}
				// endAction runs and event output is turned off even if the wait throws, so begun
				// work is always ended.
				endAction();
				this.AllowEventOutput = false;
			}
			return result;
		}

		protected bool ExecuteSynchronously<THandle>(Func<THandle> beginFunction, Action<THandle> endAction,
			IProgress<TimeSpan> progress = null)
		{
			beginFunction.RequiresNotNull(nameof(beginFunction));
			endAction.RequiresNotNull(nameof(endAction));

			// The handle is captured by both closures so that the value returned by beginFunction
			// reaches endAction.
			THandle handle = default;
			return this.ExecuteSynchronously(
				() =>
				{
					handle = beginFunction();
				},
				() =>
				{
					endAction(handle);
				},
				progress);
		}

		protected virtual void FromDefault()
		{
			// Can be overridden in a derived class, if there exist properties
			// the shall be reloaded before any other operation.
		}

		protected virtual TimeSpan? GetDefaultNullableExecutionTimeSpan() => TimeSpan.FromMinutes(1);

		protected virtual IEnumerable<string> GetEnterMessageParts()
		{
			return new[] { "", this.GetPromptName(), " ready (type 'exit' to return)" };
		}

		protected virtual string GetLeaveMessage(int result)
		{
			return null;
		}

		protected override IEnumerable<(string, string)> GetParameters()
		{
			return base.GetParameters().Concat(
				this.ApplicationConfigureCommandLineOptions.ParameterList.Select(
				parameter => (parameter.Name, parameter.Description)));
		}

		protected virtual void LeaveInteractiveLoop(int result)
		{
			var leaveMessage = this.GetLeaveMessage(result);
			if (leaveMessage is not null)
			{
				GenericInteraction.Information(this.ServiceProvider, leaveMessage);
			}
		}

		protected virtual IEnumerable<string> GetFinishedMessageParts()
		{
			// Milliseconds over 1000.0 give seconds with one decimal place, e.g. 12345 ms shows as
			// "12.3".
			var runTimeInSeconds = this._commandStopwatch.ElapsedMilliseconds / 1000.0;
			return new[] { "Command finished: ", this.Application.Name, " (", runTimeInSeconds.ToString("F1"), " seconds)."};
		}

		protected bool IsEventOutputAllowed(bool isAmbient)
		{
			if (isAmbient)
			{
				return this.ProgramOptions.AmbientOutput;
			}
			else
			{
				return this.AllowEventOutput;
			}
		}

		protected bool OutputEvent(int index, EventEntry eventEntry, Exception? exception = null, bool isAmbient = false)
		{
			// An index of -1 means the event has no number, and the title then gets no "[n]"
			// prefix.
			Always.Requires<ArgumentOutOfRangeException>(index >= -1, nameof(index));
			eventEntry.RequiresNotNull(nameof(eventEntry));

			//lock interactionProvider in case of multi-thread events rised from subscriber,
			//so that no thread safety issue in console output
			lock (this.InteractionProvider)
			{
				if (!this.IsEventOutputAllowed(isAmbient))
				{
					return false;
				}

				this.InterpretViewOptions(this.ProgramOptions.View);

				// Name for the view and the data object.
				var jsonName = ""; // An empty string means default (no caption).
				// The sender, or failing that the declaring type, names the event unless it is the
				// default sender; default events are shown by event name only.
				if (eventEntry.Sender != this.DefaultEventSender)
				{
					jsonName = eventEntry.Sender?.ToString() ?? eventEntry.DeclaringTypeName;
				}
				else if ((eventEntry.SenderType?.IsSubclassOf(eventEntry.DeclaringType) ?? false) &&
						(eventEntry.DeclaringType != this.DefaultEventDeclaringType))
				{
					jsonName = eventEntry.DeclaringTypeName;
				}
                // The event name is left out only when there is no prefix and it equals the
                // default name, so the default event may have an empty caption.
                if (!string.IsNullOrEmpty(jsonName) || (eventEntry.EventName != this.DefaultEventName))
				{
					if (!string.IsNullOrEmpty(jsonName))
					{
						jsonName += ".";
					}
					jsonName += eventEntry.EventName;
				}

				// Ellaborate the view title.
				var title = jsonName;
				if (index != -1)
				{
					if (!string.IsNullOrEmpty(title))
					{
						title = " " + title;
					}
					// E.g. index 3 and name "Obj.Changed" give "[3] Obj.Changed"; index 3 with no
					// name gives "[3]".
					title = $"[{index}]" + title;
				}

				// Present the views.
				if (exception is null)
				{
					this.ViewEventInteraction.ViewValue(this.ServiceProvider, eventEntry.EventArgs, title);
					return true;
				}
				else
				{
					var message = string.IsNullOrEmpty(title) ? $"{eventEntry.EventArgs}" : $"{title}: {eventEntry.EventArgs}";
					// Only the inner exceptions' messages are appended; the outer exception's
					// message is not part of the warning.
					var extraMessages = ExceptionUtilities.GetDescendMessages(exception.InnerException);
					if (!string.IsNullOrEmpty(extraMessages))
					{
						message += Environment.NewLine + extraMessages.TrimEnd();
					}

					this.GenericInteraction.Warning(this.ServiceProvider, message, null);

					// Returns false also when an exception was shown, so true means the event was
					// displayed as a value.
					return false;
				}
			}
		}

		protected void OutputObject(object obj, string title)
		{
			// Determine the view kind.
			var viewValueSpecified = this.ViewValueCommandOption.HasValue();
			var viewSequenceSpecified = this.ViewSequenceCommandOption.HasValue();
			var viewTreeSpecified = this.ViewTreeCommandOption.HasValue();
			Type sequenceElementType = null;
			IEnumerable sequence = null;
			Type treeNodeType = null;
			ITreeTraversable treeTraversable = null;
			// With no view option, the kind is inferred in the order tree, then sequence, then
			// value; only one of them is shown.
			if (!viewSequenceSpecified && !viewTreeSpecified && !viewValueSpecified)
			{
				if (obj is not null)
				{
					// If nothing is specified, determine kind of the output automatically.
					(treeTraversable, treeNodeType) = this.GetTreeFromObject(obj, false);
					if (treeNodeType is not null)
					{
						viewTreeSpecified = true;
					}
					else
					{
						(sequence, sequenceElementType) = this.GetSequenceFromObject(obj, false);
						if (sequenceElementType is not null)
						{
							viewSequenceSpecified = true;
						}
						else
						{
							viewValueSpecified = true;
						}
					}
				}
				else
				{
					// Treat null as the value (even if it does not implement ITreeTraversable or IEnumerable).
					viewValueSpecified = true;
				}
			}
			else
			{
				// Try to satisfy the specified views as much as possible
				// by conversions to sequence and conversion to tree.
				if (viewSequenceSpecified)
				{
					(sequence, sequenceElementType) = this.GetSequenceFromObject(obj, true);
				}
				if (viewTreeSpecified)
				{
					(treeTraversable, treeNodeType) = this.GetTreeFromObject(obj, true);
				}
			}

			if (viewValueSpecified)
			{
				this.OutputValue(obj, title + " (value)");
			}

			if (viewSequenceSpecified)
			{
				if (sequenceElementType is null)
				{
					GenericInteraction.Warning(this.ServiceProvider, "Cannot output object. Object (" +
						(obj?.GetType().FullName ?? "null") + ") is not a sequence and cannot be converted to a sequence.", null);
				}
				else
				{
				    this.OutputSequence(sequence, sequenceElementType, title + " (sequence)");
				}
			}

			if (viewTreeSpecified)
			{
				if (treeNodeType is null)
				{
					GenericInteraction.Warning(this.ServiceProvider, "Cannot output object. Object (" +
						(obj?.GetType().FullName ?? "null") + ") is not a tree and cannot be converted to a tree.", null);
				}
				else
				{
				    this.OutputTree(treeTraversable, treeNodeType, title + " (tree)");
				}
			}
		}

		protected void OutputResult(object resultObject, string title)
		{
			title.RequiresNotNull(nameof(title));

			var objectToOutput = resultObject;

			Exception exception = null;
			var descriptionParts = new List<string>();
			// Perform operations on objectToOutput here, if any.
			if (this._extractElement != -1)
			{
				// Intentionally podcasting so that we can verify that it is an enumerable if needed.
				if (objectToOutput is IEnumerable sequence)
				{
					try
					{
						objectToOutput = sequence.ElementAt(this._extractElement);
					}
					catch (Exception e)
					{
						objectToOutput = null;
						exception = e;
					}
					descriptionParts.Add($"element {this._extractElement}");
				}
			}

			// Member extraction runs after element extraction, on the element if one was taken,
			// and is skipped when that gave null.
			if (!string.IsNullOrEmpty(this._extractMember) && (objectToOutput is not null))
			{
				try
				{
					objectToOutput = this.EvaluateGetObjectPropertyPath(this._extractMember, objectToOutput);
				}
				catch (Exception e)
				{
					objectToOutput = null;
					exception = e;
				}
				descriptionParts.Add("member '" + this._extractMember + "'");
			}

			if (descriptionParts.Count > 0)
			{
				title += " (extracting: " + string.Join(", ", descriptionParts) + ")";
			}

			// On failure only a warning with the exception is shown and the command is not marked
			// as failed.
			if (exception is not null)
			{
				// Experimenting: for the time being output the exception directly so that its formatting works as elsewhere.
				// Do not treat it as an error yet, something may have been output.
				this.GenericInteraction.Warning(this.ServiceProvider, title, exception);
			}
			else
			{
				this.OutputObject(objectToOutput, title);
			}
		}

		protected void OutputSequence(IEnumerable sequence, Type elementType, string title)
		{
			this.InterpretViewOptions(this.ProgramOptions.View);

			this.ViewSequenceInteraction.ViewSequence(this.ServiceProvider, elementType, sequence, title);
		}

		protected void OutputTree(ITreeTraversable treeTraversable, Type elementType, string title)
		{
			this.InterpretViewOptions(this.ProgramOptions.View);

			this.ViewTreeInteraction.ViewTree(this.ServiceProvider, elementType, treeTraversable, title);
		}

		protected void OutputValue(object value, string title)
		{
			this.InterpretViewOptions(this.ProgramOptions.View);

			this.ViewValueInteraction.ViewValue(this.ServiceProvider, value, title);
		}

		/// <summary>
		/// Reads one input line from the standard input, possibly as a series of more lines concatenated
		/// with a line-continuation backspace. May return a null.
		/// </summary>
		/// <param name="needsNewLine"></param>
		[Throws(typeof(IOException))]
		protected virtual string ReadInteractiveCommandLine(bool needsNewLine)
		{
			// We support multi-line syntax on the input. If the line ends with a backslash, it means to logically
			// link the lines together (hence exact symmetry with the semicolon syntax.
			string commandText;
			while (true)
			{
				commandText = "";
				var currentPrompt = this.GetPromptName() + ">";
				string partialCommandText;
				bool lineContinues;
				do
				{
					if (this.ScriptStreamReader is not null)
					{
						partialCommandText = this.ScriptStreamReader.ReadLine();
					}
					else
					{
						if (needsNewLine)
						{
							GenericInteraction.Information(this.ServiceProvider);
						}
						partialCommandText = GenericInteraction.InputString(this.ServiceProvider, currentPrompt);
					}
					// End of input, from a script or from the console, aborts any partially joined
					// line and returns null, which ends the interactive loop.
					if (partialCommandText is null)
					{
						commandText = null;
						break;
					}
					needsNewLine = false;

					// A trailing backslash joins the next line to this one; the backslash itself
					// is removed and no space is inserted, so "ab\" then "cd" gives "abcd".
					lineContinues = partialCommandText.EndsWith("\\");
					commandText += lineContinues ? partialCommandText.LeftExcept(1) : partialCommandText;
					// Continuation lines get a bare ">" prompt so the user can tell them from a
					// new command.
					currentPrompt = ">"; // From now on, indicate continuation.
				} while (lineContinues);

				// Input that comes from a script should not go through history expansion.
				if ((this.ScriptStreamReader is not null) || (commandText is null))
				{
					return commandText;
				}

				// Do we have the root command (which has the history)?
				var commandHistory = this.FindAncestorCommand<CommonRootCommand>()?.CommandHistory;
				if (commandHistory is null)
				{
					return commandText;
				}

				// There is the history and input came from standard input.
				var timeStamp = DateTime.UtcNow;
				var exception = commandHistory.ExpandAndRememberCommand(timeStamp, commandText,
					!this.ProgramOptions.CaseSensitive, out var expandedCommandText);
				if (exception is null)
				{
					// A null expansion means the line had nothing to expand and is used as typed;
					// an expanded line is echoed so the user sees what will run.
					if (expandedCommandText is not null)
					{
						commandText = expandedCommandText;
						GenericInteraction.Information(this.ServiceProvider, commandText);
					}
					return commandText;
				}
				// On a history expansion fault the error is reported and the whole line is read
				// again from the start.
				this.GenericInteraction.Fault(this.ServiceProvider, "History expansion", exception);
			}
		}

		protected override void Reset(CommandBase parentCommand)
		{
			base.Reset(parentCommand);

			this.Application.HelpOption("-?|-h|--help");

			// Subcommands must be added in each instance of derived command class,
			// otherwise default values would shared for all instances.
			// Technical reason: Complex types are instantiated only within Reset().
			this.InteractiveCommandOption = null;

			this.ApplicationConfigureCommandLineOptions = new ApplicationConfigureCommandLineOptions(
				this.Application);

			this.NullableExecutionTimeSpan = this.GetDefaultNullableExecutionTimeSpan();

			// History is added as a subcommand only in interactive mode.
			if (this.IsInteractive)
			{
				HistoryCommand.AddToParent(this);
			}

			this.Reset2();
		}

		protected virtual void Reset2()
		{
			// These commands are both a top commands accessible from anywhere anytime in the interactive mode.
			// (in non-interactive mode, these are just command-line arguments).
			if (this.IsInteractive)
			{
				TreeToSequenceCommand.AddToParent(this);
				ViewEventCommand.AddToParent(this);
				ViewSequenceCommand.AddToParent(this);
				ViewTreeCommand.AddToParent(this);
				ViewValueCommand.AddToParent(this);
			}
			else
			{
			    // Normal options
			    this.AddOption("--!extractElement|-!xe <index>", "Extract element at given index of the result sequence",
			        CommandOptionType.SingleValue, (_, option) => { this._extractElement = -1; }, (_, option) => { this._extractElement = int.Parse(option.ValueNotNull()); });
                this.AddOption("--!extractMember|-!xm <elementPath>", "Extract member of the result object",
                    CommandOptionType.SingleValue, (_, option) => { this._extractMember = string.Empty; }, (_, option) => { this._extractMember = option.ValueNotNull(); });
                this.InputFileCommandOption = this.Application.OptionNotNull("--!inputFile|-!if <filePath>",
					"Read input from a specified file", CommandOptionType.SingleValue);
				this.OutputFileCommandOption = this.Application.OptionNotNull("--!outputFile|-!of <filePath>",
					"Write output to a specified file", CommandOptionType.SingleValue);
				this.AppendOutputCommandOption = this.Application.OptionNotNull("--!appendOutput|-!ao",
					"Append to the existing content of the output file", CommandOptionType.NoValue);
				this.TeeOutputCommandOption = this.Application.OptionNotNull("--!teeOutput|-!to",
					"Write to the output file in addition to the original output destination", CommandOptionType.NoValue);
				this.TreeToSequenceCommandOption = this.Application.OptionNotNull(
					$"--!treeToSequence|-!t2s {StockParameters.TreeTraversalType(this)}",
					"Define how to convert trees to sequences", CommandOptionType.SingleValue);
				this.ViewEventCommandOption = this.Application.OptionNotNull(
					$"--!viewEvent|-!ve {StockParameters.ViewValueSpecifier(this)}",
					"Specify how to view events", CommandOptionType.SingleOrNoValue);
				this.ViewValueCommandOption = this.Application.OptionNotNull(
					$"--!viewValue|-!vv {StockParameters.ViewValueSpecifier(this)}",
					"Specify to view the result as a value, and how", CommandOptionType.SingleOrNoValue);
				this.ViewSequenceCommandOption = this.Application.OptionNotNull(
					$"--!viewSequence|-!vs {StockParameters.ViewSequence(this)}",
					"Specify to view the result as a sequence, and how", CommandOptionType.SingleOrNoValue);
				this.ViewTreeCommandOption = this.Application.OptionNotNull(
					$"--!viewTree|-!vt {StockParameters.ViewTreeSpecifier(this)}",
					"Specify view the result as a tree, and how", CommandOptionType.SingleOrNoValue);
			}
		}

		protected override int RunCommand()
		{
			this.ExitCode = 0;
			this.BeforeExecuteCommand();

			// Run the main function.
			var finished = false;
			try
			{
				finished = this.ExecuteCommand();
			}
			finally
			{
				// Do not return from finally
				this.AfterExecuteCommand(finished);
			}

			return this.ExitCode;
		}

		/// <summary>
		/// Writes a message about subscribing to the default event.
		/// </summary>
		/// <param name="message"></param>
		protected void SubscribePrologMessage(string message)
		{
			var parts = new List<string> { message };
			if ((this.DefaultEventDeclaringType is not null) || !string.IsNullOrEmpty(this.DefaultEventName))
			{
				parts.Add("");
				parts.Add(" (default event ");
				parts.Add(this.DefaultEventDeclaringType?.Name + "." + this.DefaultEventName);
				parts.Add(")");
				parts.Add("");
			}

			GenericInteraction.Information(this.ServiceProvider, parts.ToArray());
		}

		protected virtual void ToDefault()
		{
			// Nothing currently, can be overridden.
		}

		#region Secondary behaviors (private)

		#region Top-level properties

		/// <summary>
		/// True if -ao (-!appendOutput) option was specified.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption AppendOutputCommandOption { get; set; }

		/// <summary>
		/// True if -if (--!inputFile) option was specified.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption InputFileCommandOption { get; set; }

		/// <summary>
		/// True if -i (--interactive) option was specified.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption InteractiveCommandOption { get; set; }

		/// <summary>
		/// True if -of (--!outputFile) option was specified.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption OutputFileCommandOption { get; set; }

		/// <summary>
		/// True if -to (-!teeOutput) option was specified.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption TeeOutputCommandOption { get; set; }

		/// <summary>
		/// Specifies how to convert trees to sequences.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption TreeToSequenceCommandOption { get; set; }

		/// <summary>
		/// Specifies how to view events.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption ViewEventCommandOption { get; set; }

		/// <summary>
		/// Specifies how to view sequences.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption ViewSequenceCommandOption { get; set; }

		/// <summary>
		/// Specifies how to view trees.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption ViewTreeCommandOption { get; set; }

		/// <summary>
		/// Specifies how to view values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommandOption ViewValueCommandOption { get; set; }

		#endregion

		private TextReader _saveConsoleIn;
		private TextWriter _saveConsoleOut;
		private readonly ITraceRecordingControl _traceRecordingControl;

		private int _traceEntryCount;
		private int _traceEntryStartingIndex;
		internal StreamReader ScriptStreamReader { get; set; }

		/// <summary>
		/// Value for the internal use of the command, which is true if the first evaluation has been done.
		/// </summary>
		private bool _evaluatedOnce;

		private int _extractElement = -1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _extractMember = "";

		private TreeTraversalType _treeTraversalType = TreeTraversalType.DepthFirst;

		#region EvaluateViewSpecifier

		private void EvaluateViewSpecifier<TViewType>(string value,
			Func<IInteraction> getInteractionFunction, Action<TViewType, string> createAndSetViewInteractionAction)
			where TViewType : Enum
		{
			// The specifier is "type:format"; splitting on the first colon keeps any later colons
			// in the format, e.g. "Json:a:b" gives format "a:b".
			var split = value.Split(new[] { ':' }, 2);
			var viewValueTypeName = split[0];
			var viewValueFormat = "";
			if (split.Length > 1)
			{
				viewValueFormat = split[1];
			}
			// An empty type, as in ":fmt", keeps the current viewer and only changes its format,
			// when the viewer supports one.
			if (string.IsNullOrEmpty(viewValueTypeName))
			{
				// Just change format in the existing Interaction object.
				if (getInteractionFunction() is IStringFormat existingObject)
				{
					existingObject.Format = viewValueFormat;
				}
			}
			else
			{
				// Parse the ViewValueType
				var viewValueType = this.ParseEnum<TViewType>(viewValueTypeName);
				// Create an appropriate Interaction object and set it in the appropriate property
				createAndSetViewInteractionAction(viewValueType, viewValueFormat);
			}
		}
		#endregion

		#region GetCommandAndArgs
		private (CommandBase Command, string[] Arguments)? GetCommandAndArgs(string commandLine)
		{
			var currentLevelCommand = (CommandBase)this;

			// Find the specified command.
			commandLine = commandLine.TrimStart();
			// A single leading slash means the root command; a leading double slash is left alone
			// and is not treated as a path.
			if (commandLine.StartsWith("/", StringComparison.Ordinal) && !commandLine.StartsWith("//", StringComparison.Ordinal))
			{
				// Root command, and at least one slash (unless double that is misinterpreted as a comment.)
				while (currentLevelCommand.ParentCommand is not null)
				{
					currentLevelCommand = currentLevelCommand.ParentCommand;
				}
				// Removes only the leading slash; the rest is parsed as arguments of the root
				// command.
				commandLine = commandLine.Mid(1); // Skip the first character
			}
			else if (commandLine.StartsWith("."))
			{
				var dots = 1;
				while (dots < commandLine.Length && commandLine[dots] == '.')
				{
					dots++;
				}
				// There may be as many dots as we wish, it is irrelevant.
				if (dots >= commandLine.Length || commandLine[dots] == '/')
				{
					// One dot is the current level, so the loop climbs dots - 1 parents; e.g.
					// "..." climbs two.
					for (var i = 0; i < dots - 1; i++)
					{
						currentLevelCommand = currentLevelCommand.ParentCommand;
						if (currentLevelCommand is null)
						{
							this.GenericInteraction.Fault(this.ServiceProvider, "The specified command parent level is above the root.", null);
							return default;
						}
					}
					// Removes the dots and the following slash; when the line is only dots, Mid
					// gets an index past the end.
					commandLine = commandLine.Mid(dots + 1); // Skip and remove a number of dots.
				}
			}

			// Split by spaces (respecting quotes).
			var args = EnvironmentUtilities.ParseCommandLine(commandLine);
			return (currentLevelCommand, args);
		}
		#endregion

		#region GetTreeAndElementTypeFrom
		private (IEnumerable Sequence, Type ElementType) GetSequenceFromObject(object obj, bool force)
		{
			// Null and atomic values are never converted to sequences, even when forced.
			if (obj is null || obj.IsAtomic())
			{
				return (null, null);
			}
			// Trees are flattened with index paths, so each element is a KeyValuePair of the int[]
			// path and the node, traversed in the chosen order.
			var treeNodeType = obj.TreeNodeType();
			if (treeNodeType is not null)
			{
				var method = typeof(ITreeTraversableExtension2).GetMethod(
					"ToForestTraversable").MakeGenericMethod(treeNodeType);
				var forestTraversableGeneric = (IForestTraversable)method.FoldedInvoke(null, [obj]);
				var forestTraversableGenericNew = (IForestTraversable)typeof(IForestTraversableExtension).GetMethod(
					"AddIndexes").MakeGenericMethod(treeNodeType).FoldedInvoke(null, [forestTraversableGeneric]);
				var elementType = typeof(KeyValuePair<,>).MakeGenericType([typeof(int[]), treeNodeType]);
				var sequenceExtensionType = typeof(IForestTraversableExtension);
				var sequenceExtensionOverloads = sequenceExtensionType.GetMethods();
				var sequenceExtensionMethod = sequenceExtensionOverloads.
					Where(info => info.Name == "ToEnumerable").Single(
						info => info.GetParameters().Length == 2);
				var sequenceExtensionMethodTyped = sequenceExtensionMethod.MakeGenericMethod([elementType]);
				var sequence = (IEnumerable)sequenceExtensionMethodTyped.FoldedInvoke(null,
						[forestTraversableGenericNew, this._treeTraversalType]);
				return (sequence, elementType);
			}
			var sequenceElementType = obj.SequenceElementType(true);
			// Only a forced view turns a non-sequence into its property grid entries; otherwise a
			// null element type means not a sequence.
			if (force && (sequenceElementType is null))
			{
				var forestTraversable = PropertyGridTreeEntry.GetForestTraversable(obj);
				var treeTraversableSimple = forestTraversable.ToEnumerable();
				var propertyGridSequenceEntries = treeTraversableSimple.Select(entry => new PropertyGridSequenceEntry(entry));
				return (propertyGridSequenceEntries, typeof(PropertyGridSequenceEntry));
			}
			return (obj as IEnumerable, sequenceElementType);
		}

		private (ITreeTraversable TreeTraversable, Type ElementType) GetTreeFromObject(object obj, bool force)
		{
			if (obj is null || obj.IsAtomic())
			{
				return (null, null);
			}
			var treeNodeType = obj.TreeNodeType();
			// Only a forced view builds a property-grid tree for objects that are not trees
			// themselves.
			if (force && (treeNodeType is null))
			{
				var forestTraversable = PropertyGridTreeEntry.GetForestTraversable(obj);
				var treeTraversable = forestTraversable.ToTreeTraversable(null);
				return (treeTraversable, typeof(PropertyGridTreeEntry));
			}
			return (obj as ITreeTraversable, treeNodeType);
		}
		#endregion

		private void InterpretViewOptions(ViewOptions viewValueOptions)
		{
			if (viewValueOptions.HasFlag(ViewOptions.Cls))
			{
				GenericInteraction.ClearScreen(this.ServiceProvider);
			}
		}

		/// <summary>
		/// Recognizes intrinsic (shell) commands, either fully or partly.
		/// </summary>
		/// <param name="commandLine"></param>
		/// <returns>Negative when shell work is done and we desire to exit from the loop; zero when there is no
		/// more work to do and we just need to output a new prompt; positive to indicate that
		/// the command should be executed normally.</returns>
		private int ProcessIntrinsicCommand(string commandLine)
		{
			var trimmedCommandLine = commandLine.Trim();
			// Lines starting with "::" are comments and only cause a new prompt.
			if (trimmedCommandLine.StartsWith("::"))
			{
				// A comment
				return 0;
			}

			// Only the first word decides the intrinsic command; the rest stays in the original
			// text, which is passed on unchanged to keep its quoting.
			var words = trimmedCommandLine.Split(new[] { ' ' }, 2);
			// Intrinsic commands match case-insensitively, whatever the case-sensitivity option
			// says.
			var wordsPart1 = words[0].ToUpperInvariant();

			switch (wordsPart1)
			{
				case "":
					return 0;

				case "!!":
					// Execute shell commands
					this.OutputOperationError(new NotImplementedException("Executing shell command is not yet implemented."));
					// After the error is reported, control falls to the final return 0, so a new
					// prompt is shown.
					break;


				case "CLS":
					{
						GenericInteraction.ClearScreen(this.ServiceProvider);
						return 0;
					}

				case "EXIT":
					// Quit current subshell
					return -1;

				case "QUIT":
					// Quit everything
					return int.MinValue;

				default:
					// Command line that cannot be analyzed and eventually executed
					// We need to keep the original version so that it can be parsed for quotes elsewhere.
					return 1;
			}

			return 0;
		}

		#endregion

		#region EventLog management

		private readonly List<EventEntry> _eventList = [];
		private int _eventCount, _eventStartIndex;

		internal int InternalAddEvent(EventEntry eventEntry)
		{
			lock (this._eventList)
			{
				// The index is taken before the increment, so the first event after a clear gets
				// index 0.
				var index = this._eventCount;
				// Only the first 10000 events are stored, but the count keeps growing, so returned
				// indexes may exceed the list size and callers must not index the list with them.
				if (this._eventCount < 10000)
				{
					this._eventList.Add(eventEntry);
				}
				this._eventCount++;
				return index;
			}
		}

		internal int InternalBeginEvents(bool clear)
		{
			lock (this._eventList)
			{
				if (clear)
				{
					this._eventCount = 0;
					this._eventList.Clear();
				}
				// Without clear, the start index marks where this batch begins while earlier
				// events stay counted and stored.
				this._eventStartIndex = this._eventCount;
				return this._eventStartIndex;
			}
		}

		internal int InternalEndEvents()
		{
			lock (this._eventList)
			{
				return this._eventCount;
			}
		}
		#endregion

		#region Execution timer control

		protected internal TimeSpan? NullableExecutionTimeSpan { get; set; }

		private readonly Stopwatch _commandStopwatch = new ();

		protected internal bool ExecuteSynchronously(Action beginAction, Action endAction,
			IProgress<TimeSpan> progress = null)
		{
			beginAction.RequiresNotNull(nameof(beginAction));
			endAction.RequiresNotNull(nameof(endAction));

			// Only a bounded run is supported; a null time span throws instead of running.
			if (this.NullableExecutionTimeSpan is not null)
			{
				var result = this.ExecuteFor(this.NullableExecutionTimeSpan.Value,
					beginAction, endAction, progress);
				return result;
			}
			else
			{
				throw new InvalidOperationException("The command cannot be executed asynchronously.");
			}
		}
		#endregion

		#region Trace control

		/// <summary>
		/// Gets a trace record entry count in the command.
		/// </summary>
		internal (int TraceEntryStartingIndex, int TraceEntryCount) InternalGetTraceEntryStartingIndexAndCount()
		{
			return (this._traceEntryStartingIndex, this._traceEntryCount);
		}

		/// <summary>
		/// Called after the command.
		/// </summary>
		internal void InternalAfterExecuteCommand(bool finished)
		{
			// Clamped at zero because the recorder's entry count may be lower than the starting
			// index, e.g. start 120 and current 100 give 0, not -20.
			this._traceEntryCount = Math.Max((this._traceRecordingControl?.CurrentEntryCount ?? 0) - this._traceEntryStartingIndex, 0);
		}

		/// <summary>
		/// Called before the command.
		/// </summary>
		internal void InternalBeforeExecuteCommand()
		{
			this.Error = null;
			this.Result = null;
			// The trace count is taken before the command so the entries it records can later be
			// measured as the difference from this index.
			this._traceEntryStartingIndex = this._traceRecordingControl?.CurrentEntryCount ?? 0;
			this._traceEntryCount = 0;
		}

		#endregion

		internal void EvaluateTreeToSequenceSpecifier(string value)
		{
			this._treeTraversalType = this.ParseEnum<TreeTraversalType>(value);
		}

		internal void EvaluateViewEventSpecifier(string value)
		{
			this.EvaluateViewSpecifier<ViewValueType>(value,
				() => this.ViewEventInteraction, (viewValueType, viewValueFormat) =>
				{
					this.ViewEventInteraction = this.CreateViewValueInteraction(viewValueType, viewValueFormat);
				});
		}

		internal void EvaluateViewValueSpecifier(string value)
		{
			this.EvaluateViewSpecifier<ViewValueType>(value,
				() => this.ViewValueInteraction, (viewValueType, viewValueFormat) =>
				{
					this.ViewValueInteraction = this.CreateViewValueInteraction(viewValueType, viewValueFormat);
				});
		}

		internal void EvaluateViewSequenceSpecifier(string value)
		{
			this.EvaluateViewSpecifier<ViewSequenceType>(value,
				() => this.ViewSequenceInteraction, (viewSequenceType, viewSequenceFormat) =>
				{
					this.ViewSequenceInteraction = this.CreateViewSequenceInteraction(viewSequenceType, viewSequenceFormat);
				});
		}

		internal void EvaluateViewTreeSpecifier(string value)
		{
			this.EvaluateViewSpecifier<ViewTreeType>(value,
				() => this.ViewTreeInteraction, (viewTreeType, viewTreeFormat) =>
				{
					this.ViewTreeInteraction = this.CreateViewTreeInteraction(viewTreeType, viewTreeFormat);
				});
		}

		internal int InteractiveLoop()
		{
			var needsNewLine = true;

			while (true)
			{
				// Give derived class a chance to output something before a line of a command is read.
				this.BeforeInteractiveCommand();

				// Read a command-line.
				var commandText = this.ReadInteractiveCommandLine(needsNewLine);
				if (commandText is null)
				{
					return 0;
				}
				var x = this.ProgramOptions;
				var macrosEnabled = x.MacroExpansion;
				// Do macro expansion when requested.
				string commandText2;
				IEnumerable<string> macroArguments;
				if (macrosEnabled)
				{
					commandText2 = MacroExpander.ExpandString(commandText, !this.ProgramOptions.CaseSensitive, out macroArguments);
				}
				else
				{
					commandText2 = commandText;
					macroArguments = null;
				}

				// Do shell operations when requested.
				var intrinsicCommandResult = this.ProcessIntrinsicCommand(commandText2);
				if (intrinsicCommandResult < 0)
				{
					// A negative result ends this loop and is returned as is: -1 for EXIT,
					// int.MinValue for QUIT, which the caller keeps passing outward.
					return intrinsicCommandResult;
				}


				// Intrinsic command line may still go through
				if (intrinsicCommandResult == 0)
				{
					needsNewLine = false;
				}
				else
				{
					needsNewLine = true;

					// Find the command that shall handle the command line (current top-level or identified).
					var commandAndArgs = this.GetCommandAndArgs(commandText2);
					if (commandAndArgs is not null)
					{
						var (command, args) = commandAndArgs.Value;

						// Prepare the command of the same type as the current one.
						command.Prepare();

                        var executeResult = command.Application.SafeExecute(args);

                        // SafeExecute results below -1 are counted up by one before returning, so
                        // a QUIT (int.MinValue) leaves one nesting level per loop until it reaches
                        // -1 or above; an EXIT result of -1 ends only the current loop.
                        if (executeResult < -1)
						{
							return executeResult + 1;
						}
						else
						{
							this.AfterInteractiveCommand();
						}

					}
				}
			}
		}
	};
}
