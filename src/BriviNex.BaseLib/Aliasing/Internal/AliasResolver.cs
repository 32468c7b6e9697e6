/*
 * Keeps a per-alias-name set of subscriber callbacks and pushes values resolved by the alias
 * provider to them, first when each one subscribes and again whenever the provider reports alias
 * changes. The nested dictionary is the only shared state, and every read or write of it happens
 * under a lock on that dictionary. The provider's AliasesChanged handler is attached when the
 * first alias name gets a subscriber and detached when the last subscription is disposed.
 * Disposing the token returned by SubscribeTo is the only way a callback is removed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Aliasing.Internal.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// Helps implementing value resolving in alias providers.
    /// </summary>
    /// <typeparam name="TAlias">Alias type.
    /// Can be... well, anything actually, e.g. alias provider plus alias name, or just alias name.
    /// In other words, resolving values based on alias names which are unique in the system.
    /// </typeparam>

    // ReSharper disable once HollowTypeName
    [ComVisible(false), CLSCompliant(true)]
    [ExceptionContractAnnotation]
    public class AliasResolver<TAlias>
    {
        /// <summary>
        /// Source of both the resolved values and the change events; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IAliasProvider _aliasProvider;

        /// <summary>
        /// Outer key is the alias name; the inner dictionary maps each subscription token to its
        /// callback. Empty inner dictionaries are removed, so Count == 0 here means no handler is
        /// attached to the provider. This dictionary also serves as the lock object.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<string, Dictionary<IDisposable, Action<ValueResult<TAlias>>>> _topicDictionary = new Dictionary<string, Dictionary<IDisposable, Action<ValueResult<TAlias>>>>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="aliasProvider">
        /// Alias provider to use.
        /// </param>

        [Throws(typeof(ArgumentNullException))]
        public AliasResolver([NotNull] IAliasProvider aliasProvider)
        {
            Always.RequiresNotNull(aliasProvider, nameof(aliasProvider));

            _aliasProvider = aliasProvider;
        }

        /// <summary>
        /// Passes the same result object to every callback of one alias. Callers pass an explicitly
        /// cast null to pick this overload over the string one; null tells subscribers their alias
        /// name has gone away.
        /// </summary>
        [ThrowsNothing]
        private static void InvokeResolveActions([ElementsNotNull][NotNull] Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary, [CanBeNull] ValueResult<TAlias> valueResult)
        {
            // ReSharper disable PossibleMultipleEnumeration
            actionDictionary.Values.ForAll(action => action.Invoke(valueResult));
            // ReSharper restore PossibleMultipleEnumeration
        }

        /// <summary>
        /// Subscribes the provided action to receive notifications about change of an alias value in the
        /// represented module product.
        /// </summary>
        /// <param name="resolvedAction">
        /// The action to be subscribed.
        /// </param>
        /// <returns>
        /// Disposable token which can be used for unsubscription.
        /// </returns>

        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public IDisposable SubscribeTo([NotNull] string aliasName, [NotNull] Action<ValueResult<TAlias>> resolvedAction)
        {
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.RequiresNotNull(resolvedAction, nameof(resolvedAction));

            lock (_topicDictionary)
            {
                Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary;
                if (!_topicDictionary.TryGetValue(aliasName, out actionDictionary))
                {
                    // Attaching only when the first topic appears keeps exactly one handler
                    // registration while any topic exists; the detach at the matching point in the
                    // disposer undoes it.
                    if (_topicDictionary.Count == 0)
                    {
                        _aliasProvider.AliasesChanged += AliasProviderOnAliasesChanged;
                    }
                    // Reference equality keeps each token a distinct key even if the token type
                    // overrides Equals.
                    actionDictionary = new Dictionary<IDisposable, Action<ValueResult<TAlias>>>(ReferenceEqualityComparer<IDisposable>.Default);
                    _topicDictionary.AddNew(aliasName, actionDictionary);
                }
                // The disposer takes the lock again because it can run later from any thread. It
                // captures this inner dictionary and alias name, so it cleans up the topic it was
                // created for.
                var disposer = new ActionDefinedDisposable(s =>
                {
                    lock (_topicDictionary)
                    {
                        actionDictionary.RemoveExisting(s);
                        // Removing the empty topic matters: the Count check below relies on empty
                        // topics not lingering.
                        if (actionDictionary.Count == 0)
                        {
                            _topicDictionary.Remove(aliasName);
                            if (_topicDictionary.Count == 0)
                            {
                                _aliasProvider.AliasesChanged -= AliasProviderOnAliasesChanged;
                            }
                        }
                    }
                });
                // The token is registered before the first delivery, and both happen inside the
                // lock, so no change notification can slip in between registration and the initial
                // value. The subscriber therefore always gets a value once, right away.
                actionDictionary.AddNew(disposer, resolvedAction);
                resolvedAction.Invoke(_aliasProvider.ResolveAlias<TAlias>(aliasName));
                return disposer;
            }
        }

        /// <summary>
        /// Picks which subscribers to notify by comparing each notification's old and new alias
        /// names. For example, old "A" and new "B" send null to the "A" subscribers and
        /// ResolveAlias("B") to the "B" subscribers. Names with no subscribers are skipped.
        /// </summary>
        [ThrowsNothing]
        private void AliasProviderOnAliasesChanged([NotNull] object sender, [NotNull] AliasesChangedEventArgs aliasesChangedEventArgs)
        {
            lock (_topicDictionary)
            {
                foreach (var aliasChangedNotification in aliasesChangedEventArgs.AliasChangedNotifications)
                {
                    if (string.IsNullOrEmpty(aliasChangedNotification.OldAliasName))
                    {
                        // Both names empty gives no specific name to target, so every subscribed
                        // alias is resolved again.
                        if (string.IsNullOrEmpty(aliasChangedNotification.NewAliasName))
                        {
                            // from "" to ""
                            // invoke actions for all properties
                            _topicDictionary.ForAll(pair => this.InvokeResolveActions(pair.Value, pair.Key));
                        }
                        else
                        {
                            // from "" to "aliasNewName"
                            // invoke actions for the new property spec
                            Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary;
                            if (_topicDictionary.TryGetValue(aliasChangedNotification.NewAliasName, out actionDictionary))
                            {
                                this.InvokeResolveActions(actionDictionary, aliasChangedNotification.NewAliasName);
                            }
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(aliasChangedNotification.NewAliasName))
                        {
                            // from "aliasOldName" to ""
                            // invoke actions for the old property spec
                            Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary;
                            if (_topicDictionary.TryGetValue(aliasChangedNotification.OldAliasName, out actionDictionary))
                            {
                                // The old name no longer exists, so there is nothing to resolve
                                // and subscribers get null instead.
                                InvokeResolveActions(actionDictionary, (ValueResult<TAlias>)null);
                            }
                        }
                        else
                        {
                            // When the name is unchanged, subscribers are notified only if the
                            // ValueChanged flag is set; a notification without a value change
                            // sends nothing.
                            if (aliasChangedNotification.NewAliasName == aliasChangedNotification.OldAliasName)
                            {
                                // from "aliasOldName" to "aliasOldName"
                                // invoke actions for the property spec if the value changed
                                if ((aliasChangedNotification.ValueChanged))
                                {
                                    Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary;
                                    if (_topicDictionary.TryGetValue(aliasChangedNotification.NewAliasName, out actionDictionary))
                                    {
                                        this.InvokeResolveActions(actionDictionary, aliasChangedNotification.NewAliasName);
                                    }
                                }
                            }
                            else
                            {
                                // from "aliasOldName" to "aliasNewName"
                                // invoke actions for the old and new property spec
                                Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary;
                                // The same local is reused for the second lookup; the old name is
                                // handled before the new one, so subscribers of the old name see
                                // null first.
                                if (_topicDictionary.TryGetValue(aliasChangedNotification.OldAliasName, out actionDictionary))
                                {
                                    InvokeResolveActions(actionDictionary, (ValueResult<TAlias>)null);
                                }
                                if (_topicDictionary.TryGetValue(aliasChangedNotification.NewAliasName, out actionDictionary))
                                {
                                    this.InvokeResolveActions(actionDictionary, aliasChangedNotification.NewAliasName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the alias once per notification and shares that single result with every
        /// callback of the alias, rather than resolving once per subscriber.
        /// </summary>
        [ThrowsNothing]
        private void InvokeResolveActions([ElementsNotNull][NotNull] Dictionary<IDisposable, Action<ValueResult<TAlias>>> actionDictionary, [NotNull] string aliasName)
        {
            var valueResult = _aliasProvider.ResolveAlias<TAlias>(aliasName);
            InvokeResolveActions(actionDictionary, valueResult);
        }
    }
}
