/*
 * Keeps one process-wide pool of EasyAEClient objects, keyed by an EasyAEClientSelector, with a
 * LicensingContext as the extra creation parameter of the ParameterizedObjectPool base.
 * CreateObject overrides the base's creation step. It builds a client from the selector's instance
 * and isolation settings, then attaches the licensing context. The private constructor means only
 * code inside the class can make a pool, and callers reach it through Instance.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    #region EasyAEClientPool class

    /// <summary>
    /// Represents a pool of <see cref="EasyAEClient" /> objects.
    /// </summary>
    [TesterAttribute(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public sealed class EasyAEClientPool :
        ParameterizedObjectPool<EasyAEClient, EasyAEClientSelector, LicensingContext>
    {
        #region Constructor

        /// <summary>
        /// Private, so no code outside the class can create a second pool.
        /// </summary>
        private EasyAEClientPool()
        {
        }

        #endregion

        #region Instance

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        /// <value>
        /// The singleton <see cref="EasyAEClientPool" /> object.
        /// </value>
        [NotNull]
        public static EasyAEClientPool Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientPool>();
                return default;
            }
        }

        #endregion

        #region Object invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Synchronize is a static readonly field initialized inline, so this holds once type
            // initialization has run.
            Contract.Invariant(Synchronize != null);
        }

        #endregion

        #region ObjectPool

        /// <summary>
        /// Creates a <see cref="EasyAEClient" /> object based on the <paramref name="clientSelector" />.
        /// </summary>
        /// <param name="clientSelector">The client selector.</param>
        /// <param name="licensingContext">The licensing context to pass to the new object.</param>
        /// <returns>
        /// The <see cref="EasyAEClient" />.
        /// </returns>
        /// <exception cref="ObjectDisposedException">
        /// The <see cref="EasyAEClientPool" /> has been disposed.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected override EasyAEClient CreateObject(EasyAEClientSelector clientSelector,
            LicensingContext licensingContext)
        {
            NoContract.RequiresNotNull(clientSelector, nameof(clientSelector));
            NoContract.RequiresNotNull(licensingContext, nameof(licensingContext));

            // If the constructor or any object initializer throws, client is still null, because
            // C# assigns the variable only after the whole initializer completes. Only a failure
            // while setting the licensing context leaves a client to dispose.
            EasyAEClient client = null;
            try
            {
                // Copies only InstanceParameters, Isolated and IsolatedParameters from the
                // selector; no other selector data reaches the client here.
                client = new EasyAEClient
                {
                    InstanceParameters = clientSelector.InstanceParameters,
                    Isolated = clientSelector.Isolated,
                    IsolatedParameters = clientSelector.IsolatedParameters
                };
                ((ILicensingContextHolder) client).Context = licensingContext;

                return client;
            }
            catch (Exception)
            {
                // Disposes the client only when it was assigned, then rethrows with a bare throw
                // so the original stack trace is kept.
                client?.Dispose();
                throw;
            }
        }

        #endregion

        #region Private fields

        [NotNull]
        private static readonly object Synchronize = new object();

        [CanBeNull]
        private static EasyAEClientPool _instance;

        #endregion
    }

    #endregion
}
