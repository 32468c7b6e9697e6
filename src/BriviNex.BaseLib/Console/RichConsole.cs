using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Console;

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <include file='DocLibCSharp.xml' path='doc/member[@name="T:BriviNex.BaseLib.Console.RichConsole"]/*'/>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public class RichConsole : DisposableObject, IRichConsole
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    /// Constructor(s)
    /// <include file='DocLibCSharp.xml' path='doc/member[@name="M:BriviNex.BaseLib.Console.RichConsole.#ctor(BriviNex.BaseLib.Timing.ITiming,System.Object,System.Func{System.IO.TextReader},System.Func{System.IO.TextWriter})"]/*'/>
    public RichConsole([NotNull] ITiming timing, [NotNull] object serializeReaderAndWriter,
        [NotNull] Func<TextReader> getTextReaderFunction, [NotNull] Func<TextWriter> getTextWriterFunction) : this(
        Always.PassThroughNonNull(timing, nameof(timing)),
        Always.PassThroughNonNull(serializeReaderAndWriter, nameof(serializeReaderAndWriter)),
        Always.PassThroughNonNull(getTextReaderFunction, nameof(getTextReaderFunction)),
        Always.PassThroughNonNull(getTextWriterFunction, nameof(getTextWriterFunction)), DefaultInputBufferSize)
    {
    }

    /// <summary>
    /// Main constructor; the shorter overload passes DefaultInputBufferSize. A buffer size of zero
    /// is allowed and means the standard input reader is never replaced with a buffered one.
    /// </summary>
    public RichConsole([NotNull] ITiming timing, [NotNull] object serializeReaderAndWriter,
        [NotNull] Func<TextReader> getTextReaderFunction, [NotNull] Func<TextWriter> getTextWriterFunction,
        int inputBufferSize)
    {
        Always.RequiresNotNull(timing, nameof(timing));
        Always.RequiresNotNull(serializeReaderAndWriter, nameof(serializeReaderAndWriter));
        Always.RequiresNotNull(getTextReaderFunction, nameof(getTextReaderFunction));
        Always.RequiresNotNull(getTextWriterFunction, nameof(getTextWriterFunction));
        // Negative sizes are rejected here and in the InputBufferSize setter, so _inputBufferSize
        // is never below zero.
        Always.Requires<ArgumentOutOfRangeException>(inputBufferSize >= 0, nameof(inputBufferSize));

        this.GetTextReaderFunction = getTextReaderFunction;
        this.GetTextWriterFunction = getTextWriterFunction;
        this._inputBufferSize = inputBufferSize;
        this.SerializeReaderAndWriter = serializeReaderAndWriter;
        this.Timing = timing;
    }
    #region Fields

    /// <summary>
    /// Zero keeps the system's own input reader on non-Windows platforms; see GetTextReader.
    /// </summary>
    private const int DefaultInputBufferSizeOnOtherPlatforms = 0;

    private const int DefaultInputBufferSizeOnWindows = 8192;

    /// <summary>
    /// Rich Console instance powered by the <c>System.Console</c> class.
    /// This instance serves as a default for other Rich Console instances where required.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly RichConsole SystemInstance = new((ITiming)SystemTiming.Instance,
        ConsoleUtilities.SerializeAccess, () => System.Console.In, () => System.Console.Out);

    /// <summary>
    /// Shared default for callers that do not hold their own instance; the setter refuses null, so
    /// this is never null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static RichConsole _currentInstance = SystemInstance;

    /// <summary>
    /// Captured once at type load, so GetTextReader and ReadLine can tell whether Console.In has
    /// been replaced since then, including by this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly TextReader InitialConsoleIn = System.Console.In;

    /// <summary>
    /// Reader installed as Console.In by GetTextReader. It is paired with _textReaderAdaptedFrom,
    /// and both are cleared together when the reader function returns something else.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TextReader? _adaptedTextReader;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _inputBufferSize;

    /// <summary>
    /// Tick count taken when an input action starts; DequeueAndPerformWithheldOutputActions uses it
    /// to report how long output was held back.
    /// </summary>
    private long _inputStartTick;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ConsoleInteractionParameters? _lastTransientProgressParameters;

    /// <summary>
    /// Non-null only while an incremental progress line is on screen without a trailing newline.
    /// Writers that start new output call SeparateFromTransientProgress first, which ends that line
    /// and clears this field.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    private string[]? _lastTransientProgressTextArray;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TextReader? _textReaderAdaptedFrom;

    /// <summary>
    /// Input actions hold the write lock and output actions take the read lock. Recursion is
    /// allowed so an input action may call back into methods that take this lock again on the same
    /// thread.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ReaderWriterLockSlim _inputActionsReaderWriterLockSlim = new(LockRecursionPolicy.SupportsRecursion);

    /// <summary>
    /// Serializes individual writes and colour changes. Where both are held, it is taken inside
    /// SerializeReaderAndWriter, matching the lock order documented on that property.
    /// </summary>
    [NotNull]
    private readonly object _outputLock = new();

    /// <summary>
    /// Output actions held back while an input action holds the write lock; drained in FIFO order
    /// after the input action returns.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly ConcurrentQueue<Action> _withheldOutputActionQueue = new();

    #endregion
    #region Invariants

    private static void ClassInvariant()
    {
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Pairs each choice with a lowercase accelerator key. A choice with '&amp;' before a character
    /// keeps that character; the rest get the first unused letters or digits in order. Example:
    /// {"&amp;Yes", "No", "Cancel"} gives y/Yes, a/No, b/Cancel. Pairs are yielded in choiceArray
    /// order.
    /// </summary>
    [NotNull]
    private static IEnumerable<KeyValuePair<char, string>> GetAcceleratorsAndDisplayTexts(
        [NotNull] [ItemNotNull] string[] choiceArray)
    {
        var explicitPairs = new Dictionary<string, KeyValuePair<char, string>>();
        var usedAccelerators = new HashSet<char>();
        // Accelerators that can easily be identified 
        foreach (var choice in choiceArray)
        {
            var choiceIndex = choice.IndexOf('&');
            // An '&' as the last character has nothing after it, so the choice falls through to a
            // generated accelerator with the '&' kept in its text.
            if (choiceIndex >= 0 && choiceIndex < choice.Length - 1)
            {
                var accelerator = char.ToLower(choice[choiceIndex + 1]);
                var displayText = choice.Left(choiceIndex) + choice.Mid(choiceIndex + 1); // Remove the '&' sign
                explicitPairs[choice] = new KeyValuePair<char, string>(accelerator, displayText);
                // Duplicate explicit accelerators are not rejected; the set only keeps them out of
                // the generated pool.
                _ = usedAccelerators.Add(accelerator);
            }
        }
        // Accelerators that are generated
        const string allAccelerators = "abcdefghijklmnopqrstuvwxyz0123456789";
        var availableAccelerators = allAccelerators.RemoveAny(new string(usedAccelerators.ToArray()));
        foreach (var choice in choiceArray)
        {
            if (explicitPairs.TryGetValue(choice, out var explicitPair))
            {
                yield return explicitPair;
                continue;
            }
            // Once all 36 generated keys are used up, any remaining choices are left out of the
            // result.
            if (availableAccelerators.Length == 0) break;
            var accelerator = availableAccelerators[0];
            availableAccelerators = availableAccelerators.RemoveAt(0);
            yield return new KeyValuePair<char, string>(accelerator, choice);
        }
    }

    /// <summary>
    /// Yields the time slice so output from other threads can reach the console before a prompt is
    /// written.
    /// </summary>
    private static void GiveOutputAChance()
    {
        Thread.Sleep(0);
    }
    #endregion

    #region Public properties


    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Rich Console instance used to write and read information on behalf of all Rich Console operations.
    /// </summary>
    /// <value>
    /// Rich Console instance. Cannot be null.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    public static RichConsole CurrentInstance
    {
        get { return _currentInstance; }
        // Null is rejected with ArgumentNullException, which keeps the static field non-null.
        set { _currentInstance = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the default value of the <see cref="P:BriviNex.BaseLib.Console.RichConsole.InputBufferSize"/> property.
    /// </summary>
    /// <value>
    /// Default value of the <see cref="P:BriviNex.BaseLib.Console.RichConsole.InputBufferSize"/> property.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static int DefaultInputBufferSize => RuntimeInformationUtilities.OSPlatformIsWindows
        ? DefaultInputBufferSizeOnWindows
        : DefaultInputBufferSizeOnOtherPlatforms;

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a function that returns the current text reader to be used.
    /// </summary>
    /// <value>
    /// The function that returns the current text reader to be used. Cannot be <c>null</c>.
    /// </value>
    [NotNull]
    public Func<TextReader> GetTextReaderFunction { get; }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a function that returns the current text writer to be used.
    /// </summary>
    /// <value>
    /// The function that returns the current text writer to be used. Cannot be <c>null</c>.
    /// </value>
    [NotNull]
    public Func<TextWriter> GetTextWriterFunction { get; }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the input buffer size.
    /// </summary>
    /// <value>
    /// The input buffer size.
    /// </value>
    /// <remarks>
    /// <para>
    /// This is only effective when the current text reader is the <c>System.Console.In</c> instance.
    /// </para>
    /// <para>
    /// Set to zero to leave the input buffer size to be whatever it is on the system.
    /// </para>
    /// <para>
    /// The default value is <see cref="P:BriviNex.BaseLib.Console.RichConsole.DefaultInputBufferSize"/>.
    /// </para>
    /// </remarks>
    public int InputBufferSize
    {
        get => this._inputBufferSize;
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            this._inputBufferSize = value;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets an object that serializes reading and writing.
    /// </summary>
    /// <value>
    /// Object that serializes reading and writing. Whoever wants to read or write from/to <see cref='RichConsole'/> (for example using the <see cref="M:BriviNex.BaseLib.Console.Interaction.ConsoleInteractionParameters.AskStringLine(System.String,System.String,System.String,System.Boolean)">ConsoleInteractionParameters.AskStringLine</see> method), must enter a lock on this object (<c>Monitor.Lock</c> method), retrieve the <see cref='TextReader'/> and <see cref='TextWriter'/> instances, perform the reading and writing, and then exit the lock on this object (<c>Monitor.Exit</c> method). This property value is guaranteed to be the first thing locked when there are nested locks. Cannot be <c>null</c>.
    /// </value>
    [NotNull]
    public object SerializeReaderAndWriter { get; }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the timing service used by this object.
    /// </summary>
    /// <value>
    /// The timing service. Cannot be <c>null</c>.
    /// </value>
    [NotNull]
    public ITiming Timing { get; }

    #endregion

    #region Public methods

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Asks a single choice from a list on standard output.
    /// </summary>
    /// <param name="parameters">
    /// Console interaction parameters. Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="title">
    /// Title displayed together with the question. Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="question">
    /// Question to be asked. Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="choiceArray">
    /// Array of choices. Each choice can contain an ampersand,
    /// which, in such case, will be removed,
    /// and the prompting accepts an input consisting of
    /// the characters immediately following the ampersand.
    /// For example, choice "&amp;Yes" will start at position 0,
    /// removing the ampersand, and the user can press 'Y' or 'y';
    /// choice "N&amp;o" will start at position 1,
    /// removing the ampersand, and the user can press 'O' or 'o'.
    /// Must have at least two elements. Cannot be <see langword='null'/>, or contain
    /// <see langword='null'/> elements. Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="promptId">
    /// Prompt identifier that can be used to identify the same prompt,
    /// to automatically respond to or skip this prompt.
    /// Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="verbose">
    /// If <see langword='true' />, the prompting will explain the choice strings;
    /// otherwise, it will just prompt.
    /// </param>
    /// <param name="defaultChoice">
    /// Zero-based index of the choice that will be taken when the
    /// user just presses &lt;Enter&gt;.
    /// </param>
    /// <param name="millisecondsTimeout">
    /// Timeout in milliseconds;
    /// if it is not decided within this timeout, the <paramref name="defaultChoice"/> value is returned.
    /// Specify <c>-1</c> for infinite timeout (no timeout),
    /// or <c>0</c> for no wait.
    /// </param>
    /// <returns>
    /// The decided choice.
    /// </returns>
    [Throws(typeof(ObjectDisposedException))]
    public int AskSingleChoice(ConsoleInteractionParameters parameters, string title, string question,
        string[] choiceArray, string promptId, bool verbose, int defaultChoice, int millisecondsTimeout)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(title, nameof(title));
        Always.RequiresNotNull(question, nameof(question));
        Always.RequiresAllNotNull(choiceArray, nameof(choiceArray));
        Always.RequiresNotNull(promptId, nameof(promptId));
        Always.Requires<ArgumentOutOfRangeException>(defaultChoice >= 0, nameof(defaultChoice));

        // The returned index follows the order from GetAcceleratorsAndDisplayTexts, which matches
        // the choiceArray order.
        return this.DisposeGuard<int>(() =>
        {
            GiveOutputAChance();
            var acceleratorAndDisplayTextList = GetAcceleratorsAndDisplayTexts(choiceArray).ToList();
            // The default choice's key is shown in upper case and '?' is appended for help. For
            // example, keys y and n with default 0 give "<Y/n/?>".
            var acceleratorList = acceleratorAndDisplayTextList.Select((pair, i) =>
                i == defaultChoice ? char.ToUpper(pair.Key, CultureInfo.CurrentCulture) : pair.Key).AppendOne('?').ToList();
            var promptText = question + " <" + string.Join("/", acceleratorList) + ">:";
            if (!string.IsNullOrEmpty(title))
                promptText = title + Environment.NewLine + promptText;
            lock (this.SerializeReaderAndWriter)
            {
                this.SeparateFromTransientProgress();
                if (verbose)
                    ShowChoicesHelp(false);
                // The timeout counts from here across all prompt repeats, so pressing '?' or an
                // unknown key does not restart it.
                var startTickCount = this.Timing.GetTickCount64();
                while (true)
                {
                    this.WritePrompt(parameters, promptText);
                    this.OnEvent(RichConsoleEventKind.WaitingForInput);
                    // With redirected input no key can be read interactively, so the default is
                    // returned without waiting.
                    if (System.Console.IsInputRedirected)
                    {
                        this.TextWriter.WriteLine();
                        return defaultChoice;
                    }
                    while (true)
                    {
                        // A negative timeout waits forever; zero returns the default on the first
                        // check.
                        if (millisecondsTimeout >= 0)
                        {
                            if (TickCountUtilities.IsIntervalOver(startTickCount, millisecondsTimeout, this.Timing.GetTickCount64()))
                            {
                                this.TextWriter.WriteLine();
                                return defaultChoice;
                            }
                        }
                        // We need to sleep now a little not to be in an active loop for indefinite time
                        Thread.Sleep(100);
                        // Polling KeyAvailable every 100 ms lets the timeout be checked, because
                        // ReadKey alone would block.
                        if (ConsoleUtilities.SafeGetKeyAvailable()) break;
                    }
                    ConsoleKeyInfo keyInfo;
                    using (this.WithInputStyle(parameters))
                        try
                        {
                            keyInfo = System.Console.ReadKey(false);
                        }
                        catch
                        {
                            // Any failure while reading the key is treated as choosing the
                            // default.
                            return defaultChoice;
                        }
                    this.TextWriter.WriteLine();
                    // Enter selects the default.
                    if (keyInfo.KeyChar == '\r') return defaultChoice;
                    if (keyInfo.KeyChar == '?')
                        ShowChoicesHelp(true);
                    else
                    {
                        var lowerKeyChar = char.ToLower(keyInfo.KeyChar, CultureInfo.CurrentCulture);
                        // Matching is case-insensitive. '?' is handled before this, so it never
                        // matches its own slot. An unmatched key loops back and rewrites the
                        // prompt.
                        var matchingIndex = acceleratorList.FindIndex(ch => char.ToLower(ch, CultureInfo.CurrentCulture) == lowerKeyChar);
                        if (matchingIndex >= 0)
                            return matchingIndex;
                    }
                }
            }

            // Lists each choice with its key, with '*' marking the default.
            void ShowChoicesHelp(bool showHelpChoice)
            {
                this.WriteAlternatingTextLine(parameters, new[]
                    { "Press a key to select a single choice, <", "Enter", "> for default (*):" });
                for (var i = 0; i < acceleratorAndDisplayTextList.Count; i++)
                {
                    var defaultMarker = i == defaultChoice ? "*" : " ";
                    var pair = acceleratorAndDisplayTextList[i];
                    this.WriteAlternatingTextLine(parameters, new[]
                        { "  <", char.ToUpper(pair.Key, CultureInfo.CurrentCulture).ToString(), ">" + defaultMarker + " " + pair.Value });
                }
                if (showHelpChoice)
                    this.WriteAlternatingTextLine(parameters, new[] { "  <", '?'.ToString(), ">  Help" });
            }
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Asks for a single line of standard input, writing a prompt to standard output, using the specified parameters.
    /// </summary>
    /// <param name="parameters">Parameters.</param>
    /// <param name="prompt">Prompt text.</param>
    /// <returns>The input value.</returns>
    [Throws(typeof(ObjectDisposedException))]
    public string AskStringLine(ConsoleInteractionParameters parameters, string prompt)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(prompt, nameof(prompt));

        return this.DisposeGuard<string>(() =>
        {
            GiveOutputAChance();
            lock (this.SerializeReaderAndWriter)
            {
                this.SeparateFromTransientProgress();
                this.WritePrompt(parameters, prompt);
                return this.ReadLine(parameters);
            }
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a disposable that can be used to perform output in serialized manner.
    /// </summary>
    /// <returns>Output serializer.</returns>
    [Throws(typeof(ObjectDisposedException))]
    public IDisposable GetOutputSerializer()
    {
        return this.DisposeGuardNotNull<ActionDefinedDisposable>(() =>
        {
            // The lock stays held until the returned object is disposed. Monitor.Exit requires the
            // owning thread, so disposal must happen on the thread that called this method.
            Monitor.Enter(this.SerializeReaderAndWriter);
            this.SeparateFromTransientProgress();
            return new ActionDefinedDisposable(() =>
            {
                Monitor.Exit(this.SerializeReaderAndWriter);
            });
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Immediately performs, or queues, the specified action that writes to a device.
    /// </summary>
    /// <param name="outputAction">
    /// Action that performs the output.
    /// </param>
    /// <remarks>
    /// <para>
    /// If the <c>RichConsole.Instance</c> instance is currently waiting for input,
    /// the action will not be performed immediately; rather, it will be queued,
    /// and will be performed once the input wait is over. Queued actions will
    /// be performed in the same sequence as they were launched.
    /// </para>
    /// <para>
    /// If the <c>RichConsole.Instance</c> instance is not waiting for input,
    /// the action is performed immediately. In such case, the action must avoid
    /// performing any <c>RichConsole.Instance</c> methods which would result
    /// in a deadlock.
    /// </para>
    /// </remarks>
    [Throws(typeof(ObjectDisposedException))]
    public void PerformOrQueueOutputAction(Action outputAction)
    {
        Always.RequiresNotNull(outputAction, nameof(outputAction));

        DisposeGuard(() =>
        {
            // The read lock can be shared with other output actions but is not granted while an
            // input action holds the write lock.
            if (this._inputActionsReaderWriterLockSlim.TryEnterReadLock(0))
            {
                try
                {
                    outputAction();
                }
                finally
                {
                    this._inputActionsReaderWriterLockSlim.ExitReadLock();
                }
            }
            else
            {
                // Queued actions run later on the thread that performed the input action, not on
                // the caller's thread.
                this._withheldOutputActionQueue.Enqueue(outputAction);
                this.OnEvent(RichConsoleEventKind.OutputWithheld);
            }
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Performs serialization so that it does not clash with output (and does not mix input and output on the same line,
    /// or add extra newlines), and performs the specified action that reads from a device, and that needs to be written
    /// in uninterruptible way (otherwise there would be a risk that user would launch more than one input user interface,
    /// and answer in the wrong one).
    /// </summary>
    /// <typeparam name="TResult">The type of the result.</typeparam>
    /// <param name="parameters">
    /// Console interaction parameters. Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="inputAction">
    /// Action that performs the input. Cannot be <see langword='null'/>.
    /// </param>
    /// <returns>The result.</returns>
    /// <remarks>
    /// <para>
    /// Output actions which are performed via the <see cref="PerformOrQueueOutputAction"/> method
    /// will be queued, and will be performed
    /// once the serialized action ends.
    /// </para>
    /// </remarks>
    [Throws(typeof(ObjectDisposedException))]
    public TResult SerializeAndPerformInputAction<TResult>(ConsoleInteractionParameters parameters, Func<TResult> inputAction)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(inputAction, nameof(inputAction));

        return this.DisposeGuard<TResult>(() =>
        {
            // The write lock keeps output actions out for the whole input action.
            this._inputActionsReaderWriterLockSlim.EnterWriteLock();
            try
            {
                this._inputStartTick = this.Timing.GetTickCount64();
                var result = inputAction();
                // Withheld output is released while the write lock is still held, so new output
                // actions keep queueing until these have run. If inputAction throws, the queue is
                // not drained here.
                this.DequeueAndPerformWithheldOutputActions(parameters);
                return result;
            }
            finally
            {
                this._inputActionsReaderWriterLockSlim.ExitWriteLock();
            }
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates and enters a disposable that will write to the <see cref="P:System.Console.Out">Console.Out</see>
    /// with a specified text <see cref="P:System.Console.ForegroundColor">ForegroundColor</see> and/or
    /// <see cref="P:System.Console.BackgroundColor">BackgroundColor</see> property values, influenced by
    /// the parameters.
    /// </summary>
    /// <param name="parameters">
    /// Console interaction parameters.  Cannot be <see langword="null"/>.
    /// </param>
    /// <param name="foregroundColor">The foreground color to be entered.</param>
    /// <param name="backgroundColor">The background color to be entered.</param>
    /// <returns>Disposable that serializes the output.</returns>
    [Throws(typeof(ObjectDisposedException))]
    public IDisposable WithColors(ConsoleInteractionParameters parameters, ConsoleColor? foregroundColor, ConsoleColor? backgroundColor = null)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));

        return this.DisposeGuard<IDisposable>(() =>
        {
            // No colour means no lock and no style change; callers wrap the result in using, and
            // C# accepts a null value there.
            if (foregroundColor == null && backgroundColor == null) return null;
            return this.CreateStyleSerializer(parameters,
                () => foregroundColor == null ? ConsoleUtilities.WithBackgroundColor((ConsoleColor)backgroundColor!) : backgroundColor == null ? ConsoleUtilities.WithForegroundColor((ConsoleColor)foregroundColor) : ConsoleUtilities.WithForegroundAndBackgroundColor((ConsoleColor)foregroundColor, (ConsoleColor)backgroundColor), disposable => disposable.Dispose());
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes a progress message to standard output.
    /// </summary>
    /// <param name="parameters">
    /// Console interaction parameters. Cannot be <see langword='null'/>.
    /// </param>
    /// <param name="incremental">
    /// If <see langword='true' />, the progress message is incremental,
    /// and the <see cref="ConsoleUtilities.WriteProgress">ConsoleUtilities.WriteProgress</see>
    /// method will reset the default foreground color after it is done writing;
    /// otherwise, the progress message will assume default foreground color at the time
    /// it gets called.
    /// </param>
    /// <param name="textArray">
    /// Array of texts that, alternately, are written with the two distinct text styles,
    /// as requested by the <paramref name="parameters"/>.
    /// Cannot be <see langword='null'/>, or contain <see langword='null'/> elements.
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    public void WriteProgress(ConsoleInteractionParameters parameters, bool incremental, string[] textArray)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresAllNotNull(textArray, nameof(textArray));
        DisposeGuard(() => 
        {
            // Repeating the same incremental text is skipped so the line is not redrawn.
            if (incremental && this._lastTransientProgressTextArray != null &&
                this._lastTransientProgressTextArray.SequenceEqual(textArray))
                return;
            lock (this._outputLock)
            {
                string? extraSpaces = null;
                if (this._lastTransientProgressTextArray != null)
                {
                    // The carriage return moves back to the start of the previous progress line so
                    // it is overwritten.
                    ConsoleUtilities.SafeWrite('\r');
                    var length = this._lastTransientProgressTextArray.Sum(s => s.Length);
                    var newLength = textArray.Sum(s => s.Length);
                    // Pads with spaces when the new text is shorter. For example, an old length of
                    // 20 and a new length of 12 give 8 spaces to blank the leftover characters.
                    extraSpaces = new string(' ', Math.Max(length - newLength, 0));
                }
                this.WriteProgressText(parameters, textArray);
                // A non-incremental message ends its own line, and any padding is written after
                // that newline.
                if (!incremental)
                    this.InternalWriteStyledTextLine(parameters);
                if (extraSpaces != null)
                    this.WriteAlternatingText(parameters, extraSpaces);
            }
            // "Save" the current state
            if (incremental)
            {
                // Copies are stored so later changes the caller makes to textArray or parameters
                // do not affect the comparison or the separating newline.
                this._lastTransientProgressParameters = new ConsoleInteractionParameters(parameters);
                this._lastTransientProgressTextArray = new string[textArray.Length];
                Array.Copy(textArray, this._lastTransientProgressTextArray, textArray.Length);
            }
        });

    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes a line of standard output with a set of text/style pairs provided.
    /// </summary>
    /// <param name="parameters">
    /// Console interaction parameters. Cannot be <see langword="null"/>.
    /// </param>
    /// <param name="stylesAndTextArray">
    /// Array of tuples each one containing: text to be written and the
    /// <see cref="BriviNex.BaseLib.Interaction.InteractionTextStyles">style</see> that
    /// indicates how the text should be shown. Cannot be <see langword="null"/>.
    /// </param>
    [Throws(typeof(ObjectDisposedException))]
    public void WriteStyledTextLine(ConsoleInteractionParameters parameters, params (InteractionTextStyles Styles, string Text)[] stylesAndTextArray)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(stylesAndTextArray, nameof(stylesAndTextArray));

        this.DisposeGuard(() =>
        {
            lock (this.SerializeReaderAndWriter)
            {
                this.SeparateFromTransientProgress();
                this.InternalWriteStyledTextLine(parameters, stylesAndTextArray);
            }

        });
    }

    // //////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes a line of standard output with specified text, based on the provided parameters.
    /// </summary>
    /// <param name="parameters">
    /// Output parameters.  Cannot be <see langword="null"/>.
    /// </param>
    /// <param name="value">Value to be written out.</param>
    [Throws(typeof(ObjectDisposedException))]
    public void WriteTextLine(ConsoleInteractionParameters parameters, string value)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(value, nameof(value));
        DisposeGuard(() =>
        {
            // DenseLines suppresses blank lines.
            if (parameters.DenseLines && string.IsNullOrWhiteSpace(value)) return;
            TextWriter.WriteLine(value);
        });
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// Returns null, taking no lock, when colouring is off or output is redirected. Otherwise
    /// _outputLock stays held until the returned object is disposed, which restores the style first
    /// and then releases the lock.
    /// </summary>
    [CanBeNull]
    protected IDisposable? CreateStyleSerializer<TState>([NotNull] ConsoleInteractionParameters parameters, [NotNull] Func<TState> enterStyleFunction, [NotNull] Action<TState> leaveStyleAction)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(enterStyleFunction, nameof(enterStyleFunction));
        Always.RequiresNotNull(leaveStyleAction, nameof(leaveStyleAction));
        if (!parameters.ColorizeOutput) return null;
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (System.Console.IsOutputRedirected) return null;
        Monitor.Enter(this._outputLock);
        var saveState = enterStyleFunction();
        return new ActionDefinedDisposable(() =>
        {
            leaveStyleAction(saveState);
            Monitor.Exit(this._outputLock);
        });
    }

    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <inheritdoc/>
    protected override void FreeManagedObjects()
    {
        this._inputActionsReaderWriterLockSlim.Dispose();
    }

    /// <summary>
    /// Overridable colour scope for echoed user input.
    /// </summary>
    [CanBeNull]
    protected virtual IDisposable? WithInputStyle([NotNull] ConsoleInteractionParameters parameters)
    {
        Always.RequiresNotNull(parameters, nameof(parameters));
        return this.WithColors(parameters, parameters.UserInputForegroundColor, null);
    }
    #endregion

    #region Private Properties

    [NotNull]
    private TextReader AdaptedTextReader => this.GetTextReader(true);

    [NotNull]
    private TextReader TextReader => this.GetTextReader(false);

    [NotNull]
    private TextWriter TextWriter => this.GetTextWriterFunction();
    #endregion

    #region Private Methods
    /// <summary>
    /// Runs the held actions under _outputLock. Before the first one it ends any progress line and,
    /// if MarkWithheldOutput is set, writes a blue header with the wait time. After the last one it
    /// writes a closing "&gt; &gt; &gt;" line. Nothing is written when the queue is empty.
    /// </summary>
    private void DequeueAndPerformWithheldOutputActions([NotNull] ConsoleInteractionParameters parameters)
    {
        lock (this._outputLock)
        {
            var textWriter = this.TextWriter;
            var delayMilliseconds = this.Timing.GetTickCount64() - this._inputStartTick;
            var maxWidth = ConsoleUtilities.SafeGetWindowWidth() - 1;
            var actionCount = 0;
            while (this._withheldOutputActionQueue.TryDequeue(out var outputAction))
            {
                if (actionCount == 0)
                {
                    this.OnEvent(RichConsoleEventKind.WithheldOutputReleased);
                    this.SeparateFromTransientProgress();
                    if (parameters.MarkWithheldOutput)
                        using (WithColors(parameters, ConsoleColor.Blue, null))
                        {
                            var delaySeconds = delayMilliseconds / 1000.0;
                            var text = $" Output withheld while waiting for input ({delaySeconds:F1} seconds)";
                            // The header is padded with "< " pairs to roughly fill the window. For
                            // example, a width of 81 gives maxWidth 80, and a 55-character text
                            // gives (80-1-55)/2 = 12 pairs. Math.Max keeps the count from going
                            // negative on narrow windows.
                            textWriter.WriteLine("<" + " <".Repeat(Math.Max((maxWidth - 1 - text.Length) / 2, 0)) + text);
                        }
                }
                outputAction();
                actionCount++;
            }
            if (actionCount != 0)
                if (parameters.MarkWithheldOutput)
                    using (WithColors(parameters, ConsoleColor.Blue, null))
                        textWriter.WriteLine(">" + " >".Repeat(Math.Max((maxWidth - 1) / 2, 0)));
        }
    }

    /// <summary>
    /// Maps a style to a colour: Alternate uses the parameter colour, Highlight white, and both
    /// together green. Any other value gives null, which WithColors treats as no colour change.
    /// </summary>
    [CanBeNull]
    private ConsoleColor? GetForegroundColor([NotNull] ConsoleInteractionParameters parameters,
        InteractionTextStyles interactionTextStyles)
    {
        switch (interactionTextStyles)
        {
            case InteractionTextStyles.Alternate:
                return parameters.AlternateForegroundColor;
            case InteractionTextStyles.Highlight:
                return ConsoleColor.White;
            case InteractionTextStyles.Alternate | InteractionTextStyles.Highlight:
                return ConsoleColor.Green;
        }
        return null;
    }

    /// <summary>
    /// Returns the current reader. When forceAdapted is set, the reader is still the original
    /// Console.In and the buffer size is non-zero, standard input is reopened with that buffer size
    /// and installed as Console.In once. Later calls reuse it while the reader function keeps
    /// returning either the original or the replacement.
    /// </summary>
    [NotNull]
    private TextReader GetTextReader(bool forceAdapted)
    {
        var textReader = this.GetTextReaderFunction();
        if (!ReferenceEquals(textReader, this._adaptedTextReader) &&
            !ReferenceEquals(textReader, this._textReaderAdaptedFrom))
        {
            this._textReaderAdaptedFrom = null;
            this._adaptedTextReader = null;
        }
        // Adapt if not already done
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (forceAdapted && ReferenceEquals(textReader, InitialConsoleIn) && this._adaptedTextReader == null &&
            this._inputBufferSize != 0)
        {
            this._textReaderAdaptedFrom = textReader;
            this._adaptedTextReader =
                new StreamReader(System.Console.OpenStandardInput(this._inputBufferSize));
            ConsoleUtilities.SafeSetIn(this._adaptedTextReader);
            // Re-read after SafeSetIn so the stored reference is whatever Console.In now holds,
            // which is what the reader function returns on later calls.
            this._adaptedTextReader = System.Console.In;
            textReader = this._adaptedTextReader;
        }
        return textReader;
    }

    private void InternalWriteStyledTextLine([NotNull] ConsoleInteractionParameters parameters,
        [NotNull] params (InteractionTextStyles style, string text)[] stylesAndTextArray)
    {
        // DenseLines skips lines whose parts are all blank, including a call with no parts at all.
        if (parameters.DenseLines && stylesAndTextArray.All(tuple => string.IsNullOrWhiteSpace(tuple.text))) return;
        lock (this._outputLock)
        {
            this.WriteStyledText(parameters, stylesAndTextArray);
            this.TextWriter.WriteLine();
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void OnEvent(RichConsoleEventKind eventKind)
    {
    }

    [CanBeNull]
    private string ReadLine([NotNull] ConsoleInteractionParameters parameters)
    {
        using (this.WithInputStyle(parameters))
        {

            this.OnEvent(RichConsoleEventKind.WaitingForInput);
            var value = this.AdaptedTextReader.ReadLine();
            // Echoes the line when the terminal did not show it: input is redirected, or
            // Console.In is neither the original reader nor this class's replacement.
            if (System.Console.IsInputRedirected || !ReferenceEquals(System.Console.In, InitialConsoleIn) && !ReferenceEquals(System.Console.In, this._adaptedTextReader))
                this.TextWriter.WriteLine(value);
            return value;
        }
    }

    /// <summary>
    /// Ends a pending incremental progress line with a newline so following output starts on a
    /// fresh line. Under DenseLines that newline is skipped, but the field is still cleared.
    /// </summary>
    private void SeparateFromTransientProgress()
    {
        if (this._lastTransientProgressTextArray == null) return;
        this.InternalWriteStyledTextLine(this._lastTransientProgressParameters!);
        this._lastTransientProgressTextArray = null;
    }

    private void WriteAlternatingText([NotNull] ConsoleInteractionParameters parameters,
        [NotNull] [ItemNotNull] params string[] textArray)
    {
        if (parameters.DenseLines && textArray.All(string.IsNullOrWhiteSpace)) return;
        this.WriteStyledText(parameters, InteractionUtilities.MakeAlternatingStylesAndTextArray(textArray));
    }

    private void WriteProgressText([NotNull] ConsoleInteractionParameters parameters,
        [NotNull] [ItemNotNull] string[] textArray)
    {
        lock (this._outputLock)
        {
            using (this.WithColors(parameters, ConsoleColor.DarkYellow))
                this.TextWriter.Write("Progress: ");
            this.WriteAlternatingText(parameters, textArray);
        }
    }

    private void WritePrompt([NotNull] ConsoleInteractionParameters parameters, [NotNull] string value)
    {
        lock (this._outputLock)
        {
            var textWriter = this.TextWriter;
            using (this.WithColors(parameters, parameters.PromptForegroundColor, parameters.PromptBackgroundColor))
                textWriter.Write(value);
            textWriter.Write(" ");
        }
    }

    /// <summary>
    /// Without colouring, the parts are joined and written at once. With colouring, empty parts are
    /// skipped and each part is written inside its own colour scope.
    /// </summary>
    private void WriteStyledText([NotNull] ConsoleInteractionParameters parameters,
        [NotNull] params (InteractionTextStyles style, string text)[] stylesAndTextArray)
    {
        var textWriter = this.TextWriter;
        if (!parameters.ColorizeOutput || System.Console.IsOutputRedirected)
            textWriter.Write(string.Concat(stylesAndTextArray.Select(tuple => tuple.text)));
        else
            for (var index = 0; index < stylesAndTextArray.Length; index++)
            {
                var text = stylesAndTextArray[index].text;
                if (string.IsNullOrEmpty(text)) continue;
                var styles = stylesAndTextArray[index].style;
                var foregroundColor = this.GetForegroundColor(parameters, styles);
                using (this.WithColors(parameters, foregroundColor))
                    textWriter.Write(text);
            }
    }
    #endregion

    #region Nested types

    private enum RichConsoleEventKind
    {
        WaitingForInput = 1,
        OutputWithheld = 2,
        WithheldOutputReleased = 3,
    }
    #endregion
}
