/*
 * Keeps a set of UA sessions in an engine and guards changes to it with a single lock object,
 * Serialize. The public methods take that lock themselves. Protected code is expected to run while
 * the lock is held, and IsSerialized reports whether the current thread holds it. Contracts on
 * adding and removing state that a session moves between having no engine and belonging to this
 * engine. The two virtual hooks run around that change.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using System;
using System.Windows.Forms;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ExceptionHandling;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.Engine;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    // ==========================================================================
    /// <summary>
    /// UA engine.
    /// </summary>
    /// <remarks>
    /// All public methods are thread-safe whereas the protected (virtual) ones aren't.
    /// </remarks>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal partial class UAEngine : UAEngineBase
    {
        /// <summary>
        /// Sessions are compared by reference, so two distinct session objects that compare equal
        /// by Equals are still kept as separate entries.
        /// </summary>
        [NotNull]
        private readonly ThreadSafeSet<UASession> _sessions;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEngine"/> class.
        /// </summary>
        public UAEngine()
        {
            // Both fields are set here and never reassigned, which keeps the object invariant true
            // from construction on.
            _sessions = new ThreadSafeSet<UASession>(ReferenceEqualityComparer<UASession>.Instance);
            Serialize = new object();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void AddSession([NotNull] UASession session)
        {
            ContractUtils.RequiresNotNull(session, "session");
            // The session == null branch only keeps the expression valid when contract checking is
            // reordered. The null case is already rejected by the line above.
            Contract.Requires<ArgumentException>(session == null || session.Engine == null,
                Resource1.UAEngine_AddSession_SessionInEngine);
                // session must not belong to any engine
            Contract.Ensures(session.Engine == this);
        }

        public void RemoveAllSessions()
        {
            lock (Serialize)
            {
                // A list snapshot is taken under the lock, so the removal works on a fixed copy
                // rather than the live set it changes.
                var sessionList = _sessions.ToList();
                RemoveSessions(sessionList);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RemoveSession([NotNull] UASession session)
        {
            ContractUtils.RequiresNotNull(session, "session");
            // The session must already belong to this engine. Afterwards its Engine must be null,
            // per the postcondition.
            Contract.Requires<ArgumentException>(session == null || session.Engine == this,
                Resource1.UAEngine_RemoveSession_SessionNotInEngine);
            Contract.Ensures(session.Engine == null);
        }

        // ----------------------------------------------------------------------
        #region Protected Fields and Properties
        // ----------------------------------------------------------------------

        [NotNull]
        protected object Serialize { get; private set; }
        // ----------------------------------------------------------------------
        #endregion

        #region Session Management
        // ----------------------------------------------------------------------

        protected virtual void AfterSessionAdded([NotNull] UASession session)
        {
            ContractUtils.RequiresNotNull(session, "session");
            // This is the base hook, called once the session belongs to this engine. The base
            // version only checks that precondition, so overrides hold the actual behaviour.
            Contract.Requires<ArgumentException>(session == null || session.Engine == this);
        }

        protected virtual void BeforeSessionRemoved([NotNull] UASession session)
        {
            ContractUtils.RequiresNotNull(session, "session");
            // This is called while the session still belongs to this engine, before it is
            // detached.
            Contract.Requires<ArgumentException>(session == null || session.Engine == this);
        }

        // ----------------------------------------------------------------------
        #endregion

        #region Object Invariant
        // ----------------------------------------------------------------------

        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        protected internal bool IsSerialized()
        {
            // Monitor.IsEntered is true only when the calling thread holds the Serialize lock. A
            // lock held by another thread reports false.
            return Monitor.IsEntered(Serialize);
        }

        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
            Contract.Invariant(_sessions != null);
            // Serialize has a private setter and is assigned only in the constructor, so it stays
            // non-null.
            Contract.Invariant(Serialize != null);
        }

        // ----------------------------------------------------------------------
        #endregion
    }
    // ==========================================================================
}
