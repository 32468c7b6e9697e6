/*
 * Keeps one shared pool of EasyDAClient objects, where each object is tied to an
 * EasyDAClientSelector. The pool is reached only through Instance, which creates it on first read
 * while holding a lock on Synchronize. CreateObject is this pool's override that builds a new
 * client from the selector's instance, isolation and isolated parameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Pools the EasyDAClient instances.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class EasyDAClientPool : ParameterizedObjectPool<EasyDAClient, EasyDAClientSelector>
    {
        /// <summary>
        /// Stays null until Instance is first read, and is then set once and reused.
        /// </summary>
        [CanBeNull]
        private static EasyDAClientPool _instance;

        /// <summary>
        /// Being private, this constructor makes Instance the only way to obtain a pool.
        /// </summary>
        private EasyDAClientPool()
        {
            /* Class is marked with TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester") */
        }

        /// <summary>
        /// Gets the singleton pool object.
        /// </summary>
        [NotNull]
        public static EasyDAClientPool Instance
        {
            get
            {
                EasyDAClientPool result;
                // Holding the lock across the null check and the assignment stops two threads that
                // read Instance together for the first time from each creating a pool.
                lock (Synchronize)
                {
                    if (_instance == null)
                    {
                        _instance = new EasyDAClientPool();
                    }
                    result = _instance;
                }
                return result;
            }
        }

        /// <summary>
        /// Creates a pooled object.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected override EasyDAClient CreateObject(EasyDAClientSelector clientSelector)
        {
            // A null selector is rejected before any client is constructed.
            NoContract.RequiresNotNull(clientSelector, "clientSelector");
            EasyDAClient result = null;
            try
            {
                // The new client copies its three settings from the selector, so its configuration
                // matches the selector it was requested for.
                result =
                    new EasyDAClient
                    {
                        InstanceParameters = clientSelector.InstanceParameters,
                        Isolated = clientSelector.Isolated,
                        IsolatedParameters = clientSelector.IsolatedParameters,
                    };
                return result;
            }
            catch (Exception)
            {
                // Clean up and rethrow, CA2000 ("Dispose objects before losing scope") would complain otherwise
                result?.Dispose();
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        [NotNull]
        private static readonly object Synchronize = new object();

        /// <summary>
        /// This checks that the lock object used by Instance has been initialized.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(Synchronize != null);
        }
    }
}
