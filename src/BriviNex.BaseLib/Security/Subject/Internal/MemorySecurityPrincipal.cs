/*
 * Holds an optional identity context and a mutable set of roles in memory, and offers a bool
 * observable for each role that reports later additions and removals. The role set raises
 * CollectionChanged, and the handler routes each added or removed role through virtual hooks to
 * NotifyIsInRoleSubject. That method pushes true or false to the role's subject only if one was
 * already requested through GetIsInRoleObservable. The subject dictionary is shared state, and
 * both its creation path and its notification path take the same lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Subject.Internal
{
#pragma warning disable 1591
    // Documentation comments are disabled because these types are intended for internal use only.
    // They have to be public in order to be testable within BriviNex.UtLib, and their names are distinctive enough
    // to prevent real-live conflicts.

    /// <summary>
    /// Implements a memory-based security principal.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1"
            + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class MemorySecurityPrincipal : ISecurityPrincipal
    {
        public MemorySecurityPrincipal() :
            this(null)
        {
        }

        public MemorySecurityPrincipal([CanBeNull] IIdentityContext identityContext)
        {
            IdentityContext = identityContext;

            // Subscribed in the constructor, so changes made through the public RoleSet reach the
            // subjects from the first change onward.
            _observableRoleSet.CollectionChanged += ObservableRoleSetOnCollectionChanged;
        }

        /// <summary>
        /// Keyed by reference, so two role objects that are equal but are not the same instance get
        /// separate subjects.
        /// </summary>
        [ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<ISecurityRole, ISubject<bool>> _isInRoleSubjectDictionary =
            new Dictionary<ISecurityRole, ISubject<bool>>(ReferenceEqualityComparer<ISecurityRole>.Default);

        [ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ObservableHashSet<ISecurityRole> _observableRoleSet = new ObservableHashSet<ISecurityRole>();

        #region Implementation of ISecurityPrincipal

        /// <exclude />
        [NotNull]
        [ElementsNotNull]
        public ISet<ISecurityRole> RoleSet => _observableRoleSet;

        #endregion

        #region Overridden Object Methods

        /// <exclude/>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Interpolating a null context gives an empty string. With roles whose ToString gives
            // A and B and no context, the result is "; {A, B}"; the doubled braces are literal
            // braces.
            return $"{IdentityContext}; {{{string.Join(", ", RoleSet)}}}";
        }

        #endregion

        #region Implementation of ISecurityPrincipal

        /// <exclude />
        public IIdentityContext IdentityContext { get; }

        /// <exclude />
        public IObservable<bool> GetIsInRoleObservable(ISecurityRole securityRole)
        {
            Always.RequiresNotNull(securityRole, nameof(securityRole));

            // Uses the same lock as NotifyIsInRoleSubject, so creating a subject and pushing to it
            // do not interleave.
            lock (_isInRoleSubjectDictionary)
            {
                // The subject is created on first request and reused afterwards, so all callers
                // asking for the same role instance share one subject.
                if (!_isInRoleSubjectDictionary.TryGetValue(securityRole, out var subject))
                {
                    // A plain Subject replays nothing, so subscribers see only changes that come
                    // after they subscribe and never the current membership; IsInRole gives that.
                    subject = new Subject<bool>();
                    _isInRoleSubjectDictionary.AddNew(securityRole, subject);
                }
                return subject;
            }
        }

        /// <exclude />
        public bool IsInRole(ISecurityRole securityRole)
        {
            // The role is null-checked before the set lookup, so a null throws instead of reaching
            // Contains.
            return RoleSet.Contains(Always.PassThroughNonNull(securityRole, nameof(securityRole)));
        }

        #endregion

        private void ObservableRoleSetOnCollectionChanged([NotNull] object sender,
            [NotNull] NotifyCollectionChangedEventArgs e)
        {
            // Actions other than Add and Remove fall through without notifying any subscriber.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (ISecurityRole securityRole in e.NewItems)
                            OnSecurityRoleAdded(securityRole);
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (ISecurityRole securityRole in e.OldItems)
                            OnSecurityRoleRemoved(securityRole);
                        break;
                    }
            }
        }

        /// <summary>
        /// Virtual hook; an override that skips the base call stops true from being pushed for that
        /// role.
        /// </summary>
        protected virtual void OnSecurityRoleAdded([NotNull] ISecurityRole securityRole)
        {
            Always.RequiresNotNull(securityRole, nameof(securityRole));

            NotifyIsInRoleSubject(securityRole, true);
        }

        /// <summary>
        /// Virtual hook; an override that skips the base call stops false from being pushed for
        /// that role.
        /// </summary>
        protected virtual void OnSecurityRoleRemoved([NotNull] ISecurityRole securityRole)
        {
            Always.RequiresNotNull(securityRole, nameof(securityRole));

            NotifyIsInRoleSubject(securityRole, false);
        }

        /// <summary>
        /// A change to a role nobody has requested an observable for is not stored, so a later
        /// subscriber does not learn of it.
        /// </summary>
        private void NotifyIsInRoleSubject([NotNull] ISecurityRole securityRole, bool isInRole)
        {
            lock (_isInRoleSubjectDictionary)
            {
                // OnNext runs while the lock is held, so subscriber callbacks execute inside it.
                if (_isInRoleSubjectDictionary.TryGetValue(securityRole, out var subject))
                    subject.OnNext(isInRole);
            }
        }
    }
}
