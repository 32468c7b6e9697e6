/*
 * Keeps one process-wide pool of EasyDAClient objects, keyed by a client selector and a licensing
 * context. Instance creates the pool lazily under a lock on a static object, so concurrent first
 * calls share one pool. CreateObject builds each client from the selector's instance and isolation
 * settings, gives it the licensing context, and disposes a partly built client before rethrowing
 * any failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// A pool for <see cref="EasyDAClient"/> objects.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class EasyDAClientPool :
        ParameterizedObjectPool<EasyDAClient, EasyDAClientSelector, LicensingContext>
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Synchronize != null);
        }

        [CanBeNull]
        private static EasyDAClientPool _instance;

        /// <summary>
        /// Private, so Instance is the only way to obtain the pool.
        /// </summary>
        private EasyDAClientPool()
        {
        }

        [NotNull]
        public static EasyDAClientPool Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientPool>();
                // The null check and the assignment both run inside the lock, so two threads
                // cannot each create a pool.
                lock (Synchronize)
                {
                    if (_instance == null)
                        _instance = new EasyDAClientPool();
                    return _instance;
                }
            }
        }

        [NotNull]
        private static readonly object Synchronize = new object();

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected override EasyDAClient CreateObject(EasyDAClientSelector clientSelector, LicensingContext licensingContext)
        {
            NoContract.RequiresNotNull(clientSelector, "clientSelector");

            EasyDAClient client = null;
            try
            {
                // If a property setter or the licensing cast throws after construction, client is
                // already non-null and the catch disposes it.
                client = new EasyDAClient
                {
                    InstanceParameters = clientSelector.InstanceParameters,
                    Isolated = clientSelector.Isolated,
                    IsolatedParameters = clientSelector.IsolatedParameters
                };
                ((ILicensingContextHolder)client).Context = licensingContext;
                return client;
            }
            catch (Exception)
            {
                // client is still null when the constructor itself throws, so nothing is disposed;
                // throw rethrows the original exception with its stack trace.
                client?.Dispose();
                throw;
            }
        }
    }
}
