using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Diagnostics
{

////// A diagnostic area call.
///
/// Use Call objects inside an L(C#) or L(VB) using statement.
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public sealed class Call : Object2, IDisposable
{
    /// The trace category used to output call diagnostic trace lines.
    public const string DiagnosticsTraceCategory = "Call.Diagnostics";

    /// 
    /// Constructor.
    ///
    /// The area switch.
    /// The name of the call.
    /// The delegate to be run immediately after construction.
    /// The delegate to be run immediately before disposal.
    private Call([NotNull] BooleanSwitch areaSwitch, [NotNull] string name, [NotNull] Action<Call> prolog,
        [NotNull] Action<Call> epilogue)
    {
        // All fields are assigned before the prolog runs, because the prolog receives this partly
        // built instance and may read Name or set Details, IsCallback or MeasureCall.
        Epilogue = epilogue;
        AreaSwitch = areaSwitch;
        Name = name;
        // Details starts empty so FormatLine never sees null even if the prolog does not set it.
        Details = string.Empty;

        // The prolog runs before DisplayCall is computed and before the enter line is written, so
        // the Details and IsCallback it sets show up in that line; a DisplayCall it sets is
        // overwritten.
        prolog(this);

        // Both the global display switch and the area switch must be on; the result is fixed for
        // the whole call, so the exit line appears only if the enter line could.
        DisplayCall = Switches.CallDiagnostics.Display.EnabledSwitch.Enabled && areaSwitch.Enabled;
        if (DisplayCall)
        {
            // Callbacks are traced with the Enter/Leave ports, ordinary calls with the Call/Exit
            // ports, each behind its own switch.
            if (IsCallback)
            {
                if (PortEnabled(Switches.CallDiagnostics.Display.EnterPortSwitch))
                    OutputLine(FormatLine("<Enter"));
            }
            else
            {
                if (PortEnabled(Switches.CallDiagnostics.Display.CallPortSwitch))
                    OutputLine(FormatLine("Call>"));
            }
        }

        // Timing starts last, so the prolog and trace output are not counted in CallTime.
        if (MeasureCall)
            _stopwatch.Start();
    }

    /// 
    ///
    /// Destructor.
    ~Call()
    {
        // Place this here if needed. It makes sense the stop the next time (instead of the disposal).
        if (_stopwatch.IsRunning)
            _stopwatch.Stop();

        // The epilogue and exit line are only produced by an explicit Dispose, never from the
        // finalizer.
        Dispose(false);
    }

    /// 
    /// Creates and returns a new instance.
    ///
    /// Switch to use.
    /// Descriptive name of the call.
    ///
    /// The `areaSwitch` argument is `null`.
    ///
    ///
    /// The `name` argument is `null`.
    ///
    [NotNull]
    public static Call Diagnostics([NotNull] BooleanSwitch areaSwitch, [NotNull] string name)
    {
        Always.RequiresNotNull(areaSwitch, nameof(areaSwitch));
        Always.RequiresNotNull(name, nameof(name));
        // Delegates to the details overload with empty details, so the trace line omits the ";
        // details" part.
        return Diagnostics(areaSwitch, name, string.Empty);
    }

    /// 
    /// Creates and returns a new instance.
    ///
    /// Switch to use.
    /// Descriptive name of the call.
    /// The details.
    ///
    /// The `areaSwitch` argument is `null`.
    ///
    ///
    /// The `name` argument is `null`.
    ///
    ///
    /// The `details` argument is `null`.
    ///
    [NotNull]
    public static Call Diagnostics([NotNull] BooleanSwitch areaSwitch, [NotNull] string name,
        [NotNull] string details)
    {
        Always.RequiresNotNull(areaSwitch, nameof(areaSwitch));
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(details, nameof(details));
        // The prolog sets the details; the epilogue does nothing.
        return Diagnostics(areaSwitch, name,
            diagnostics => diagnostics.Details = details,
            _ => { });
    }

    /// 
    /// Creates and returns a new instance.
    ///
    /// Switch to use.
    /// Descriptive name of the call.
    /// The delegate to be run immediately after construction.
    /// The delegate to be run immediately before disposal.
    ///
    /// The `areaSwitch` argument is `null`.
    ///
    ///
    /// The `name` argument is `null`.
    ///
    ///
    /// The `prolog` argument is `null`.
    ///
    ///
    /// The `epilogue` argument is `null`.
    ///
    [NotNull]
    public static Call Diagnostics([NotNull] BooleanSwitch areaSwitch, [NotNull] string name,
        [NotNull] Action<Call> prolog, [NotNull] Action<Call> epilogue)
    {
        Always.RequiresNotNull(areaSwitch, nameof(areaSwitch));
        Always.RequiresNotNull(name, nameof(name));
        Always.RequiresNotNull(prolog, nameof(prolog));
        Always.RequiresNotNull(epilogue, nameof(epilogue));
        return new Call(areaSwitch, name, prolog, epilogue);
    }

    /// 
    /// Returns the  for this instance.
    ///
    ///
    /// The  containing a fully qualified type name.
    /// 
    public override string ToString()
    {
        // Invariant culture keeps the text independent of the thread's culture.
        return string.Format(CultureInfo.InvariantCulture,
            // DO NOT LOCALIZE the following message (internal diagnostic).
            "{0}: {1}", AreaSwitch.DisplayName, Name);
    }

    /// 
    /// Disposes of the resources (other than memory) used by the current instance of the class.
    ///
    public void Dispose()
    {
        // The epilogue runs before the timer stops, so its work counts toward CallTime, and before
        // the exit line so details it changes are shown there.
        Epilogue(this);

        // Stops measurement of time, but must be before calculation of the time!
        if (MeasureCall)
        {
            _stopwatch.Stop();
            // CallTime stays zero when MeasureCall is false.
            CallTime = _stopwatch.Elapsed;
        }

        // Uses the DisplayCall value fixed at construction, but the port switches are read again
        // here and may differ from when the call was entered.
        if (DisplayCall)
        {
            if (IsCallback)
            {
                if (PortEnabled(Switches.CallDiagnostics.Display.LeavePortSwitch))
                    OutputLine(FormatLine("<Leave"));
            }
            else
            {
                if (PortEnabled(Switches.CallDiagnostics.Display.ExitPortSwitch))
                    OutputLine(FormatLine("Exit>"));
            }
        }

        // A second Dispose runs the epilogue and writes the exit line again; only the inner
        // Dispose(bool) is guarded by _disposed.
        Dispose(true);

        // Do not rerun finalizers (= destructors) on this object anymore
        GC.SuppressFinalize(this);
    }

    [NotNull]
    [field: UsedImplicitly]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public BooleanSwitch /*!*/ AreaSwitch { get; }

    public bool IsCallback { get; set; }

    public bool DisplayCall { get; set; }

    public bool MeasureCall { get; set; }

    [NotNull]
    [field: UsedImplicitly]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string /*!*/ Name { get; }

    /// 
    /// Set the details text to be displayed in subsequent trace messages.
    /// 
    ///
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string /*!*/ Details
    {
        get { return _details; }
        set
        {
            // Null is rejected so FormatLine can always test Details for emptiness.
            Always.RequiresNotNull(value, nameof(value));
            _details = value;
        }
    }

    /// 
    ///
    /// 
    ///
    /// `true` if managed objects should be disposed; otherwise, `false`.
    private void Dispose(bool disposing)
    {
        // Dispose of unmanaged resources.
        // (No unmanaged resources.)

        if (!_disposed)
        {
            // Explicitly set root references to null to expressly tell the GC
            // that the resources have been disposed of and that it should not
            // consider them to be reachable/valid roots.

            // Explicitly call Dispose() on any object fields or properties of the current object that
            // implement IDisposable. Set the object fields to null.
            //
            // For a derived class, do not override this method, but perform additional cleanup code
            // in the Dispose(bool) method of the derived class.

            // Set large fields to null.

            _disposed = true;
        }
    }

    [NotNull]
    private string FormatLine([NotNull] string port)
    {
        // For example area "Io", port "Call>", name "Open", details "x" gives "(Io) Call> Open;
        // x"; with empty details the trailing "; x" is dropped.
        string format = Details.IsEmpty() ? "({0}) {1} {2}" : "({0}) {1} {2}; {3}";
        return string.Format(CultureInfo.InvariantCulture,
            // DO NOT LOCALIZE the following message (internal diagnostic).
            format, AreaSwitch.DisplayName, port, Name, Details);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// All call lines go through the shared numbered output under one category so listeners can
    /// filter them.
    /// </summary>
    private static void OutputLine([NotNull] string line)
    {
        TraceUtilities.OutputLine(line, DiagnosticsTraceCategory);
    }

    private static bool PortEnabled([NotNull] BooleanSwitch booleanSwitch)
    {
        return booleanSwitch.Enabled;
    }

    /// 
    /// 
    ///
    /// An epilogue to be performed immediately before disposal.
    [NotNull]
    [field: MaybeNull]
    private Action<Call> Epilogue { get; }

    /// 
    /// The stopwatch used to measure the call time.
    ///
    [NotNull]
    private readonly Stopwatch /*!*/ _stopwatch = new Stopwatch();

    /// 
    /// Has the current instance been disposed?
    ///
    private bool _disposed;

    /// 
    /// 
    ///
    /// The details text displayed in trace messages.
    [NotNull]
    [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string /*!*/ _details;

    /// 
    ///
    /// Time taken to execute the measured call code since the creation of the instance and until  method call.
    public TimeSpan CallTime { get; private set; }
}

}
