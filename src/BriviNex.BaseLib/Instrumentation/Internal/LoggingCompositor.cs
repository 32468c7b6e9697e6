using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Instrumentation.Internal
{
    /// <summary>
    /// A proxy compositor for the <c>ILogging</c> interface.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class LoggingCompositor : InterfaceCompositorBase<ILogging>, ILogging
    {
        #region ILogging Members

        /// <summary>
        /// Signals that a log entry has been posted.
        /// </summary>
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;

        #endregion

        #region Privates

        /// <summary>
        /// A method that will be called after adding an implementer of the interface. Must call
        /// the base method.
        /// </summary>
        // This goes to an external or indeterminate code.
        // ReSharper disable PossibleInvalidOperationException
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void AfterAdd(ILogging service)
        {
            // The base call runs before subscribing, so the implementer is registered before any
            // entry it raises reaches this compositor.
            base.AfterAdd(service);
            // Each added implementer gets exactly one subscription; it is paired with the
            // unsubscribe in BeforeRemove.
            service.LogEntry += ServiceOnLogEntry;
        }
        // ReSharper restore PossibleInvalidOperationException

        /// <summary>
        /// A method that will be called before dropping (1) an implementer of the interface, or (2) the whole compositor.
        /// Must call the base method.
        /// </summary>
        // This goes to an external or indeterminate code.
        // ReSharper disable PossibleInvalidOperationException
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void BeforeRemove(ILogging service)
        {
            // The base call runs before unsubscribing, matching the order used in AfterAdd.
            base.BeforeRemove(service);
            // Without this, a removed implementer would keep a reference to the compositor through
            // its event and keep forwarding entries.
            service.LogEntry -= ServiceOnLogEntry;
        }
        // ReSharper restore PossibleInvalidOperationException

        private void ServiceOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Every forwarded entry must come with a sender; a null sender fails the contract here
            // instead of reaching LogEntry subscribers.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(logEntryEventArgs, "logEntryEventArgs");
        }
        #endregion
    }
}
