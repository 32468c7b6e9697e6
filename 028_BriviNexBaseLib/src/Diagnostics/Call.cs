using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics
{
    /// <summary>
    /// Represents an operation invoked by the library or its caller. Provides features to help in diagnosing its
    /// invocation.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A <see cref="Call"/> consists of an area (e.g. a technology increment name) and a name,
    /// which are used to determine if the call is to be diagnosed.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Call")]
    public sealed partial class Call : IDisposable
    {
        /// <summary>
        /// Common categorization of trace to identify diagnostics tracing.
        /// </summary>
        public const string DiagnosticsTraceCategory = "Call.Diagnostics";

        /// <summary>
        /// Gets the area.
        /// </summary>
        [NotNull]
        public string Area { get; }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether to display the call.
        /// </summary>
        public bool DisplayCall { get; set; }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether the call is a callback.
        /// </summary>
        public bool IsCallback { get; set; }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether to measure the call duration.
        /// </summary>
        public bool MeasureCall { get; set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        [NotNull]
        public string Name { get; }

        /// <summary>
        /// Additional detail information, such as input/output parameters.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Details
        {
            // The getter must never return null, matching the NotNull annotation on Details.
            get
            {
                // Result validation
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }

            // Assigning null throws ArgumentNullException, as the InvalidValue attribute on
            // Details declares.
            set
            {
                // Argument validation
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets the duration time of the call.
        /// </summary>
        public TimeSpan CallTime { get; private set; }

        /// <summary>
        /// Returns a string that represents the current <see cref="Call"/>.
        /// </summary>
        /// <seealso cref="Object.ToString"/>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            // The invariant culture keeps the text the same on every machine, for example "Net:
            // Open".
            return String.Format(CultureInfo.InvariantCulture, "{0}: {1}", Area, Name);
        }

        /// <summary>
        /// The epilog is required by the constructor and kept non-null by the invariant, so it can
        /// be invoked without a null check.
        /// </summary>
        [NotNull]
        private Action<Call> Epilog { get; }

        /// <summary>
        /// Hidden from the debugger, so the Details property is shown instead of both the field and
        /// the property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _details;

        /// <summary>
        /// The stopwatch is created with the object and never replaced, so it can be stopped during
        /// finalization without a null check.
        /// </summary>
        [NotNull]
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// Set once the object is disposed; Dispose(bool) guarantees it is true on return.
        /// </summary>
        private bool _disposed;

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private Call([NotNull] string area, [NotNull] string name, [NotNull] Action<Call> prolog,
            [NotNull] Action<Call> epilog)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(area, nameof(area));
            // Every argument is required; the constructor is private, so instances come only from
            // the Diagnostics factories.
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(prolog, nameof(prolog));
            ContractUtils.RequiresNotNull(epilog, nameof(epilog));
        }

        /// <summary>
        /// Finalizes this instance of the <see cref="Call"/> class.
        /// </summary>
        ~Call()
        {
            // The finalizer may run while timing is still active, so the stopwatch is stopped
            // before the final cleanup.
            if (_stopwatch.IsRunning)
                _stopwatch.Stop();

            // Passing false means managed objects are not touched, since they may already have
            // been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Defines an area with parameters.
        /// </summary>
        public static void DefineArea([NotNull] string area, bool displayCalls)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(area, nameof(area));
        }

        /// <summary>
        /// Creates an instance of the <see cref="Call"/> class if the call is to be diagnosed, and
        /// returns a <see cref="IDisposable"/> representing an empty action otherwise.
        /// </summary>
        /// <param name="area">The diagnostics area.</param>
        /// <param name="name">The diagnostics name.</param>
        [NotNull]
        public static Call Diagnostics([NotNull] string area, [NotNull] string name)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(area, nameof(area));
            // The area and name are checked before creating anything, so a null never reaches the
            // constructor.
            ContractUtils.RequiresNotNull(name, nameof(name));

            // Result validation
            ContractUtils.EnsuresNotNullResult<Call>();
            // Callers dispose the result in a using block, so it must never be null.
            return default(Call);
        }

        /// <summary>
        /// Creates an instance of the <see cref="Call"/> class if the call is to be diagnosed, and
        /// returns a <see cref="IDisposable"/> representing an empty action otherwise.
        /// </summary>
        /// <param name="area">The diagnostics area.</param>
        /// <param name="name">The diagnostics name.</param>
        /// <param name="details">The diagnostics detail information.</param>
        [NotNull]
        public static Call Diagnostics([NotNull] string area, [NotNull] string name, [NotNull] string details)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(area, nameof(area));
            // The details must be non-null as well, since the Details property rejects null.
            ContractUtils.RequiresNotNull(name, nameof(name));
            // Details is checked last, so when several arguments are null, area is reported first.
            ContractUtils.RequiresNotNull(details, nameof(details));

            // Result validation
            ContractUtils.EnsuresNotNullResult<Call>();
            return default(Call);
        }

        /// <summary>
        /// Creates an instance of the <see cref="Call"/> class if the call is to be diagnosed, and
        /// returns a <see cref="IDisposable"/> representing an empty action otherwise.
        /// </summary>
        /// <param name="area">The diagnostics area.</param>
        /// <param name="name">The diagnostics name.</param>
        /// <param name="prolog">The prolog callback handler.</param>
        /// <param name="epilog">The epilog callback handler.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static Call Diagnostics([NotNull] string area, [NotNull] string name, [NotNull] Action<Call> prolog,
            [NotNull] Action<Call> epilog)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(area, nameof(area));
            // Both callbacks are required as well, because the constructor rejects a null prolog
            // or epilog.
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(prolog, nameof(prolog));
            ContractUtils.RequiresNotNull(epilog, nameof(epilog));

            // Result validation
            ContractUtils.EnsuresNotNullResult<Call>();
            return default(Call);
        }

        /// <summary>
        /// The line must be non-null before it is written.
        /// </summary>
        private static void OutputLine([NotNull] string line)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(line, nameof(line));
        }

        /// <summary>
        /// The switch must be non-null; its setting decides whether output goes to that port.
        /// </summary>
        private static bool PortEnabled([NotNull] BooleanSwitch booleanSwitch)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(booleanSwitch, nameof(booleanSwitch));
            return default(bool);
        }

        /// <summary>
        /// Whichever path calls it, this must leave _disposed set to true, as the postcondition
        /// requires.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Postconditions
            System.Diagnostics.Contracts.Contract.Ensures(_disposed);
        }

        /// <summary>
        /// The port name is part of the formatted line, and the result must never be null.
        /// </summary>
        [NotNull]
        private string FormatLine([NotNull] string port)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(port, nameof(port));

            // Result validation
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // ReSharper disable ConditionIsAlwaysTrueOrFalse -- let the analyzers do their job
            System.Diagnostics.Contracts.Contract.Invariant(_details != null);
            // These fields are set once, so a null here means construction did not complete.
            System.Diagnostics.Contracts.Contract.Invariant(_stopwatch != null);
            System.Diagnostics.Contracts.Contract.Invariant(Area != null);
            System.Diagnostics.Contracts.Contract.Invariant(Epilog != null);
            System.Diagnostics.Contracts.Contract.Invariant(Name != null);
            // ReSharper restore ConditionIsAlwaysTrueOrFalse
        }
    }
}
