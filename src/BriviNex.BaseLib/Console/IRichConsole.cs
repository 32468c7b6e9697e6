using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.BaseLib.Console
{

/// <summary>
/// Provides rich console input-output facility.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IRichConsole
{
    /// <summary>
    /// Asks the user to choose one option from several items, usually in an interactive mode.
    /// </summary>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <param name="title">
    /// Optional title.
    /// </param>
    /// <param name="question">
    /// Optional question.
    /// </param>
    /// <param name="choiceArray">
    /// List of choices; each choice is represented by one item.
    /// </param>
    /// <param name="promptId">
    /// Identifier of the main prompt. If <see langword="null" />, the main prompt is NOT displayed
    /// and only default value will be returned.
    /// </param>
    /// <param name="verbose">
    /// Determines whether the prompt should be verbose.
    /// </param>
    /// <param name="defaultChoice">
    /// Default index of the choice that will be selected when an empty value is provided by the interactive user.
    /// No default value is used if -1 is provided.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// Milliseconds timeout.
    /// </param>
    /// <returns>
    /// Index of the selected choice.
    /// </returns>
    [Throws(typeof(ObjectDisposedException))]
    int AskSingleChoice([NotNull] ConsoleInteractionParameters parameters, [NotNull] string title,
        [NotNull] string question, [NotNull, ItemNotNull] string[] choiceArray, [NotNull] string promptId, bool verbose, int defaultChoice,
        int millisecondsTimeout);

    /// <summary>
    /// Asks the user to enter a string value.
    /// </summary>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <param name="prompt">
    /// Prompt to be displayed. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// <see langword="null" /> if the user is unwilling to provide a string (i.e. e.g. clicks Cancel); empty string if the user
    /// provides an empty string; non-empty string otherwise.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ObjectDisposedException))]
    string AskStringLine([NotNull] ConsoleInteractionParameters parameters, [NotNull] string prompt);

    /// <summary>
    /// Gets an output serializer.
    /// </summary>
    /// <returns>
    /// A disposable object representing the output serializer.
    /// </returns>
    [NotNull]
    [Throws(typeof(ObjectDisposedException))]
    IDisposable GetOutputSerializer();

    /// <summary>
    /// Performs an output action (does not block; queues for later execution if necessary).
    /// </summary>
    /// <param name="outputAction">
    /// The action to perform. Cannot be <see langword="null" />.
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    void PerformOrQueueOutputAction([NotNull] Action outputAction);

    /// <summary>
    /// Performs an input action (possibly blocks).
    /// </summary>
    /// <param name="inputAction">
    /// The action to perform. Cannot be <see langword="null" />.
    /// </param>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <typeparam name="TResult">
    /// Type of the result of the input action.
    /// </typeparam>
    /// <returns>
    /// The return value of the input action.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ObjectDisposedException))]
    TResult SerializeAndPerformInputAction<TResult>([NotNull] ConsoleInteractionParameters parameters, [NotNull] Func<TResult> inputAction);

    /// <summary>
    /// Gets the <see cref="IDisposable" /> interface implement object in which you can perform operation with specific console color.
    /// Generated console color will be returned back when it performed Dispose once.
    /// </summary>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <param name="foregroundColor">
    /// Foreground color. If <see langword="null" />, current foreground color will be used.
    /// </param>
    /// <param name="backgroundColor">
    /// Background color. If <see langword="null" />, current background color will be used.
    /// </param>
    /// <returns>
    /// <see cref="IDisposable" /> interface implement object in which you can perform operation with specific console color.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ObjectDisposedException))]
    IDisposable WithColors([NotNull] ConsoleInteractionParameters parameters, ConsoleColor? foregroundColor, ConsoleColor? backgroundColor = null);

    /// <summary>
    /// Writes the specified array of strings to the output stream in a way that it supports progress notification.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If the console is redirected, writes the specified array of strings followed by a new line.
    /// </para>
    /// <para>
    /// If the console is not redirected, updates the displayed text using the backspace approach
    /// before reaching the left margin, and starts a new line when hitting the left margin.
    /// The resulting behavior may be counter-intuitive if the text arguments are not displayed
    /// contiguously.
    /// </para>
    /// </remarks>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <param name="incremental">
    /// True for incremental progress ("spinning wheel"), false for full progress e.g. percentage.
    /// </param>
    /// <param name="textArray">
    /// An array of text strings, one per item.
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    void WriteProgress([NotNull] ConsoleInteractionParameters parameters, bool incremental, [NotNull, ItemNotNull] string[] textArray);

    /// <summary>
    /// Writes a styled text line.
    /// </summary>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <param name="stylesAndTextArray">
    /// Styles and text items for which a line will be displayed (possibly in specific styles).
    /// If empty, only a terminating line break is displayed.
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    void WriteStyledTextLine([NotNull] ConsoleInteractionParameters parameters, [NotNull] params (InteractionTextStyles Styles, string Text)[] stylesAndTextArray);

    /// <summary>
    /// Writes a simple text ended with a line break.
    /// </summary>
    /// <param name="parameters">
    /// Parameters.
    /// </param>
    /// <param name="value">
    /// The text.
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    void WriteTextLine([NotNull] ConsoleInteractionParameters parameters, [NotNull] string value);


}

}
