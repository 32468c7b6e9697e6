using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Pool of <see cref="EasyAEClient"/> objects.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class EasyAEClientPool: ParameterizedObjectPool<EasyAEClient, EasyAEClientSelector>
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Private constructor.
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        private EasyAEClientPool()
        {
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns instance of this class.
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////

        [NotNull]
        public static EasyAEClientPool Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientPool>();

                lock (Synchronize)
                {
                    return _instance ?? (_instance = new EasyAEClientPool());
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
#if CONTRACTS_FULL
            Contract.Invariant(Synchronize != null);
#endif
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected override EasyAEClient CreateObject(EasyAEClientSelector clientSelector)
        {
            NoContract.RequiresNotNull(clientSelector, nameof(clientSelector));

            EasyAEClient client = null;
            try
            {
                client = new EasyAEClient
                {
                    InstanceParameters = clientSelector.InstanceParameters,
                    Isolated = clientSelector.Isolated,
                    IsolatedParameters = clientSelector.IsolatedParameters
                };
                return client;
            }
            catch (Exception)
            {
                client?.Dispose();
                throw;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [NotNull]
        private static readonly object Synchronize = new object();

        [CanBeNull]
        private static EasyAEClientPool _instance;
    }
}
