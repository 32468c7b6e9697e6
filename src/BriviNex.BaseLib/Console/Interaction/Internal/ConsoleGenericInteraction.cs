/*
 * Turns generic interaction requests into calls on one rich console, using one shared parameters
 * object. Each public method first checks its arguments, then, except Caption, runs its work
 * inside DisposeGuard or DisposeGuardNotNull. Output requests build a small local action and hand
 * it to PerformOrQueueOutputAction. Input requests hand theirs to SerializeAndPerformInputAction
 * and get the answer back at once. The private Internal methods make the actual console call and
 * pass Parameters each time; Fault and Warning first build their line with FormatErrorOrWarning.
 * Copies and child interactions reuse the same console and parameters.
 */
#pragma warning disable 1591

namespace BriviNex.BaseLib.Console.Interaction.Internal
{

#region Used namespaces

using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Utilities;
using BriviNex.BaseLib.Testing;

#endregion


/// <summary>
/// Routes every interaction to an IRichConsole. Output calls go through PerformOrQueueOutputAction,
/// while input calls are serialized and run synchronously.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ConsoleGenericInteraction : DisposableObject,
    IGenericInteraction
{
    #region Constructors, copy constructor

        /// <summary>Constructs console interaction.</summary>
    public ConsoleGenericInteraction(
        [NotNull] IRichConsole richConsole,
        [NotNull] ConsoleInteractionParameters consoleInteractionParameters)
    {
        Always.RequiresNotNull(richConsole, nameof(richConsole));
        Always.RequiresNotNull(consoleInteractionParameters, nameof(consoleInteractionParameters));

        // The parameters object is stored by reference, not copied, so later changes the caller
        // makes to it, such as ColorizeOutput, are seen by this instance.
        Parameters = consoleInteractionParameters;
        RichConsole = richConsole;
    }


    /// <summary>
    /// A copy shares the same console and parameter objects rather than duplicating them, so child
    /// interactions write to the same console.
    /// </summary>
    public ConsoleGenericInteraction([NotNull] ConsoleGenericInteraction consoleGenericInteraction)
        : this(
            Always.PassThroughNonNull(consoleGenericInteraction, nameof(consoleGenericInteraction)).RichConsole,
            Always.PassThroughNonNull(consoleGenericInteraction, nameof(consoleGenericInteraction)).Parameters
        )
    {
    }

    #endregion


    #region Static utilities

    /// <summary>
    /// Produces "summary: elaboration", or the summary alone when the elaboration is null or empty.
    /// </summary>
    [NotNull]
    public static string FormatErrorOrWarning(
        [NotNull] string title,
        [CanBeNull] object errorOrWarning)
    {
        // Only the title is required; errorOrWarning may be null and is passed as is to
        // GetFaultElements, which supplies the summary and elaboration.
        Always.RequiresNotNull(title, nameof(title));

        var components = GenericInteractionUtilities.GetFaultElements(title, errorOrWarning);
        var summary = components.Summary;
        var elaboration = components.Elaboration;
        // Example: summary "Load failed" with elaboration "file not found" gives "Load failed:
        // file not found", while an elaboration of "" or null gives just "Load failed".
        if (!string.IsNullOrEmpty(elaboration))
        {
            return summary + ": " + elaboration;
        }
        return summary;
    }

    #endregion


    #region Properties

    /// <summary>
    /// The same object the constructor received; every console call is passed it, so all
    /// interactions sharing it follow the same settings.
    /// </summary>
    [NotNull]
    public ConsoleInteractionParameters Parameters { get; }


    /// <summary>
    /// Copies made through the copy constructor hold this same console, so their output goes to the
    /// same place as this instance's.
    /// </summary>
    [NotNull]
    public IRichConsole RichConsole { get; }

    #endregion


    #region ICloneable Members

    /// <summary>
    /// The clone shares RichConsole and Parameters with this instance, because DeepClone goes
    /// through the copy constructor.
    /// </summary>
    public virtual object Clone()
    {
        return DeepClone();
    }

    #endregion


    #region IGenericInteraction Members

    public Task<bool> AskYesNo(
        IServiceProvider serviceProvider,
        string title,
        string question,
        string promptId,
        bool defaultAnswer,
        int millisecondsTimeout)
    {
        // AskYesNo checks its own arguments; ChooseSingle then checks them again, and the timeout
        // is passed through unchanged.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));
        Always.RequiresNotNull(question, nameof(question));
        Always.RequiresNotNull(promptId, nameof(promptId));

        return DisposeGuardNotNull(() =>
        {
            // Yes is choice 0 and No is choice 1, so the default answer maps to index 0 or 1, and
            // only index 0 is read as true.
            var response = ChooseSingle(serviceProvider, title, question,
                new[] {"&Yes", "&No"}, promptId, false, defaultAnswer ? 0 : 1, millisecondsTimeout);
            // ChooseSingle returns a task that has already completed, so task.Result does not
            // block inside the continuation. Example: defaultAnswer false gives default index 1,
            // and the answer is true only when index 0 comes back.
            return response.ContinueWith(task => task.Result == 0);
        });
    }

    public Task<int> ChooseSingle(
        IServiceProvider serviceProvider,
        string title,
        string question,
        string[] choiceArray,
        string promptId,
        bool verbose,
        int defaultChoice,
        int millisecondsTimeout)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));
        Always.RequiresNotNull(question, nameof(question));
        // The choices use RequiresAllNotNull, which fits the ItemNotNull annotation that
        // InternalChooseSingle puts on the same array.
        Always.RequiresAllNotNull(choiceArray, nameof(choiceArray));
        Always.RequiresNotNull(promptId, nameof(promptId));

        return DisposeGuardNotNull(() =>
        {
            // The local function captures every argument and runs only when the console performs
            // the serialized input action; defaultChoice and millisecondsTimeout reach
            // AskSingleChoice unchanged.
            int Result() => InternalChooseSingle(
                serviceProvider,
                title,
                question,
                choiceArray,
                promptId,
                verbose,
                defaultChoice,
                millisecondsTimeout);

            // The choice is made synchronously inside the serialized action, and the result is
            // wrapped in a task that has already completed.
            return Task.FromResult(RichConsole.SerializeAndPerformInputAction(Parameters, Result));
        });
    }


    public void ClearScreen(IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        DisposeGuard(() =>
        {
            // The clear is still queued like any output, so it keeps its place in order relative
            // to earlier queued writes.
            void Action() => InternalClearScreen();
            RichConsole.PerformOrQueueOutputAction(Action);
        });
    }


    /// <summary>
    /// Being virtual, a derived class can return its own kind of child in place of this plain copy.
    /// </summary>
    public virtual IGenericInteraction CreateChildInteraction(IServiceProvider serviceProvider, string title)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        // The title is checked but not used; the child copies this instance and so shares its
        // console and parameters.
        return DisposeGuardNotNull(() => new ConsoleGenericInteraction(this));
    }


    public void Fault(
        IServiceProvider serviceProvider,
        string title,
        object? faultObject)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        DisposeGuard(() =>
        {
            // FormatErrorOrWarning is called inside the action, so the fault object is read when
            // the action runs; if it is queued, the text reflects its state at that later time.
            void Action() => InternalFault(serviceProvider, title, faultObject);
            RichConsole.PerformOrQueueOutputAction(Action);
        });
    }


    public void Information(IServiceProvider serviceProvider, params (InteractionTextStyles Styles, string Text)[] stylesAndTextArray)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(stylesAndTextArray, nameof(stylesAndTextArray));

        DisposeGuard(() =>
        {
            // The array is captured, not copied, so if the action is queued, changes the caller
            // makes to it before the action runs show in the output.
            void Action() => InternalInformation(serviceProvider, stylesAndTextArray);
            RichConsole.PerformOrQueueOutputAction(Action);
        });
    }


    public void Message(
        IServiceProvider serviceProvider,
        string title,
        string text)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresAllNotNull(title, nameof(title));
        Always.RequiresAllNotNull(text, nameof(text));

        DisposeGuard(() =>
        {
            void Action() => InternalMessage(serviceProvider, title, text);
            RichConsole.PerformOrQueueOutputAction(Action);
        });
    }


    public void Progress(IServiceProvider serviceProvider, bool incremental, params string[] textArray)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        // No Internal helper here; the action calls WriteProgress directly with the captured
        // incremental flag and text array.
        Always.RequiresAllNotNull(textArray, nameof(textArray));

        DisposeGuard(() =>
        {
            void Action() => RichConsole.WriteProgress(Parameters, incremental, textArray);
            RichConsole.PerformOrQueueOutputAction(Action);
        });
    }


    public string InputString(IServiceProvider serviceProvider, string prompt)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(prompt, nameof(prompt));

        // Input cannot be queued; it is serialized and waits for the operator's reply, and that
        // reply can be null.
        return DisposeGuard(() =>
        {
            // The local function returns string? because AskStringLine may return null, and that
            // null is passed on to the caller.
            string? Action() => InternalInputString(serviceProvider, prompt);
            return RichConsole.SerializeAndPerformInputAction(Parameters, Action);
        });
    }


    public void Warning(
        IServiceProvider serviceProvider,
        string title,
        object? faultObject)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        DisposeGuard(() =>
        {
            // Follows the same path as Fault but ends in WriteWarningLine, so warnings and errors
            // differ only in the console method used.
            void Action() => InternalWarning(serviceProvider, title, faultObject);
            RichConsole.PerformOrQueueOutputAction(Action);
        });
    }

    #endregion


    /// <summary>
    /// Unlike the other members, this is not wrapped in DisposeGuard, so it still writes after the
    /// object has been disposed.
    /// </summary>
    public void Caption(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string text)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(text, nameof(text));

        // Although not guarded, the caption still goes through PerformOrQueueOutputAction, so it
        // keeps its order among other queued output.
        void Action() => InternalCaption(serviceProvider, text);
        RichConsole.PerformOrQueueOutputAction(Action);
    }


    #region Private data and methods

    [NotNull]
    private ConsoleGenericInteraction DeepClone()
    {
        // The copy constructor takes RichConsole and Parameters from this instance, so the result
        // is a new wrapper over the same console and settings.
        return new ConsoleGenericInteraction(this);
    }


    private void InternalCaption(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string text)
    {
        // The caption text is written as given, with no extra formatting, using the shared
        // Parameters.
        RichConsole.WriteCaption(Parameters, text);
    }


    private int InternalChooseSingle(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string title,
        [NotNull] string question,
        [NotNull] [ItemNotNull] string[] choiceArray,
        [NotNull] string promptId,
        bool verbose,
        int defaultChoice,
        int millisecondsTimeout)
    {
        // The returned index comes straight from AskSingleChoice; AskYesNo relies on that index
        // lining up with the order of the choice array it built.
        return RichConsole.AskSingleChoice(Parameters, title, question, choiceArray, promptId, verbose,
            defaultChoice, millisecondsTimeout);
    }


    private void InternalClearScreen()
    {
        // Clearing is skipped when output is redirected, so redirected streams get no clear
        // request.
        if (!System.Console.IsOutputRedirected)
        {
            ConsoleUtilities.SafeClear();
        }
    }


    private void InternalFault(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string title,
        [CanBeNull] object? faultObject)
    {
        // Example: title "Save" and a fault with no elaboration write the line "Save"; with one,
        // "Save: " and the elaboration follow.
        RichConsole.WriteErrorLine(Parameters, FormatErrorOrWarning(title, faultObject));
    }


    private void InternalInformation(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] params (InteractionTextStyles style, string text)[] stylesAndTextArray)
    {
        // The tuple element names here differ from the public method's; element names are not part
        // of the tuple type, so the array passes unchanged.
        RichConsole.WriteStyledTextLine(Parameters, stylesAndTextArray);
    }


    [CanBeNull]
    private string InternalInputString(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string prompt)
    {
        // A null reply is passed back unchanged through SerializeAndPerformInputAction to
        // InputString.
        return RichConsole.AskStringLine(Parameters, prompt);
    }


    private void InternalMessage(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string title,
        [NotNull] string text)
    {
        // Title and text go to WriteMessage as separate arguments.
        RichConsole.WriteMessage(Parameters, title, text);
    }


    private void InternalWarning(
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] string title,
        [CanBeNull] object? faultObject)
    {
        // Uses the same formatting as InternalFault, so a warning line has the same "summary:
        // elaboration" form as an error line.
        RichConsole.WriteWarningLine(Parameters, FormatErrorOrWarning(title, faultObject));
    }

    #endregion
}

}

#pragma warning restore 1591
