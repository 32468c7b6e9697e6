/*
 * Provides one process-wide pool of EasyAEClient objects, where each pooled client is configured
 * from an EasyAEClientSelector. The Instance getter creates the pool lazily under a lock, and the
 * private constructor ensures that no other instance can exist. CreateObject overrides the base
 * pool's creation hook: it copies the selector's instance, isolation and isolated parameters into
 * a new client. If creation fails, it disposes the partial client and rethrows the original
 * exception.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// An <see cref="EasyAEClient"/> pool that maintains <see cref="EasyAEClient"/> objects coherent with given
    /// selectors.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class EasyAEClientPool : ParameterizedObjectPool<EasyAEClient, EasyAEClientSelector>
    {
        // @note We are running contracts in this class

        #region Private fields

        [CanBeNull]
        private static EasyAEClientPool _instance;

        /// <summary>
        /// Static readonly lock object that guards the lazy creation of _instance, so every caller
        /// in every thread locks on the same object.
        /// </summary>
        [NotNull]
        private static readonly object Synchronize = new object();

        #endregion


        #region Private constructor

        /// <summary>
        /// Private so that only the Instance getter can construct the pool; callers must always go
        /// through Instance.
        /// </summary>
        private EasyAEClientPool()
        {
        }

        #endregion


        #region Public Static Properties

        /// <summary>
        /// Gets the instance for the singleton.
        /// </summary>
        /// <value>
        /// Instance for the singleton.
        /// </value>
        [NotNull]
        public static EasyAEClientPool Instance
        {
            get
            {
                Contract.Ensures(Contract.Result<EasyAEClientPool>() != null);

                EasyAEClientPool result;
                // Without the lock, two threads making the first call at the same time could each
                // see null and create separate pools.
                lock (Synchronize)
                {
                    if (_instance == null)
                    {
                        _instance = new EasyAEClientPool();
                    }
                    // The reference is copied while the lock is held, and the copy is returned
                    // after the lock is released.
                    result = _instance;
                }

                return result;
            }
        }

        #endregion


        #region Protected Overridden Methods

        /// <summary>
        /// Creates a new pooled object based on the specified selector.
        /// </summary>
        /// <param name="clientSelector">
        /// Selector to use.
        /// </param>
        /// <returns>
        /// New pooled object based on the specified <paramref name="clientSelector"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The check done by 'Contract.Requires' is consistent with the check in .NET")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification="False positive")]
        protected override EasyAEClient CreateObject(EasyAEClientSelector clientSelector)
        {
            // The selector is checked first, because the initializer below reads three of its
            // properties.
            NoContract.RequiresNotNull(clientSelector, nameof(clientSelector));

            EasyAEClient result = null;
            try
            {
                // Every setting the client needs comes from the selector, so two equal selectors
                // produce identically configured clients.
                result = new EasyAEClient
                {
                    InstanceParameters = clientSelector.InstanceParameters,
                    Isolated = clientSelector.Isolated,
                    IsolatedParameters = clientSelector.IsolatedParameters
                };
                return result;
            }
            catch (Exception)
            {
                // The null-conditional call skips disposal when no client was assigned to result,
                // for example when the constructor itself threw.
                result?.Dispose();
                // A bare throw rethrows the caught exception with its original stack trace, after
                // cleanup.
                throw;
            }
        }

        #endregion


        #region Contracts

        [ContractInvariantMethod]
        protected override void __ObjectInvariant()
        {
            // The base invariants are checked first, and then this class adds its own check on the
            // lock object.
            base.__ObjectInvariant();
            Contract.Invariant(Synchronize != null);
        }

        #endregion
    }
}
