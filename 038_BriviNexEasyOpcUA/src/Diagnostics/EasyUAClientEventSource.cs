/*
 * Provides the client library's event source, registered under Name, with one static instance
 * built when the class initializes. Its internal methods are where client code reports callback
 * errors, overflows of the data change, event and server condition queues and their clearing, and
 * licensing results. Most of them only check their arguments: strings must not be null, and counts
 * or capacities must not be negative. Only LicensingCheckValid goes on to write an entry, through
 * the inherited RaiseLogEntry.
 */
namespace BriviNex.EasyOpc.UA.Diagnostics
{
    #region Using Directives
    using System;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Instrumentation;
    using BriviNex.BaseLib.PortingAssistance;
    using JetBrains.Annotations;
    #endregion

    /// <summary>
    /// ETW event source for the EasyUAClient.dll.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class EasyUAClientEventSource : NotifyingEventSource
    {
        #region Constructor
        /// <summary>
        /// A constructor.
        /// </summary>
        public EasyUAClientEventSource()
            : base(Name)
        {
        }
        #endregion

        #region Class Members
        /// <summary>
        /// The event source name.
        /// </summary>
        public const string Name = "BriviNex-EasyUAClient";

        /// <summary>
        /// The single instance of this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        private static readonly EasyUAClientEventSource ALog = new EasyUAClientEventSource();

        /// <summary>
        /// The <see cref="EasyUAClientEventSource"/> instance.
        /// </summary>
        [NotNull]
        public static EasyUAClientEventSource Log
        {
            get
            {
                // Declares the postcondition that callers of Log never receive null.
                ContractUtils.EnsuresNotNullResult<EasyUAClientEventSource>();

                return default(EasyUAClientEventSource);
            }
        }
        #endregion

        #region Private ClassInvariant Method
        /// <summary>
        /// The class invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        #endregion

        #region Event Writing (client) API
        /// <summary>
        /// Takes the same four non-null strings as SendCallbackError, so both methods report with
        /// the same arguments.
        /// </summary>
        internal void CallbackError([NotNull] string name, [NotNull] string type,
            [NotNull] string source, [NotNull] string descend)
        {
            // Each of the four arguments is checked separately, so a failure names the argument
            // that was null.
            ContractUtils.RequiresNotNull((object) name, "name");
            ContractUtils.RequiresNotNull((object) type, "type");
            ContractUtils.RequiresNotNull((object) source, "source");
            ContractUtils.RequiresNotNull((object) descend, "descend");
        }

        /// <summary>
        /// The capacity is a queue size, so zero passes the precondition and only a negative value
        /// breaks it.
        /// </summary>
        internal void EnqueuingDataChangeNotificationOverflow(int capacity)
        {
            Contract.Requires(capacity >= 0);
        }

        /// <summary>
        /// This is the clearing counterpart of the overflow call above. A count of zero still
        /// satisfies the precondition.
        /// </summary>
        internal void EnqueuingDataChangeNotificationOverflowClearing(int count)
        {
            Contract.Requires(count >= 0);
        }

        /// <summary>
        /// Follows the same pattern as the data change pair, but for event notifications.
        /// </summary>
        internal void EnqueuingEventNotificationOverflow(int capacity)
        {
            Contract.Requires(capacity >= 0);
        }

        internal void EnqueuingEventNotificationOverflowClearing(int count)
        {
            Contract.Requires(count >= 0);
        }

        /// <summary>
        /// This third overflow pair covers server condition changes and has the same non-negative
        /// rule.
        /// </summary>
        internal void EnqueuingServerConditionChangedOverflow(int capacity)
        {
            Contract.Requires(capacity >= 0);
        }

        internal void EnqueuingServerConditionChangedOverflowClearing(int count)
        {
            Contract.Requires(count >= 0);
        }

        /// <summary>
        /// The message argument must not be null. No entry is raised here.
        /// </summary>
        internal void LicensingCheckInvalid([NotNull] string message)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        internal void LicensingCheckValid()
        {
            // The text comes from resources and is written as an Information entry with event id
            // 1203.
            this.RaiseLogEntry(Resource1.EasyUAClientEventSource_LicensingCheckValid, LogEntryType.Information, 1203);
        }

        /// <summary>
        /// The serial number is unsigned, so it needs no range check; only the two names are
        /// checked.
        /// </summary>
        internal void LicensingStarted(uint serialNumber, [NotNull] string issuerName, [NotNull] string subjectName)
        {
            ContractUtils.RequiresNotNull(issuerName, "issuerName");
            ContractUtils.RequiresNotNull(subjectName, "subjectName");
        }

        internal void SendCallbackError([NotNull] string name, [NotNull] string type,
            [NotNull] string source, [NotNull] string descend)
        {
            // Repeats the four separate non-null checks of CallbackError.
            ContractUtils.RequiresNotNull((object)name, "name");
            ContractUtils.RequiresNotNull((object)type, "type");
            ContractUtils.RequiresNotNull((object)source, "source");
            ContractUtils.RequiresNotNull((object)descend, "descend");
        }

        #endregion
    }
}
