/*
 * Supplies EasyUAClient objects from a shared pool. The pool is keyed by a client selector and a
 * licensing context. A private constructor means outside code cannot create the pool and must go
 * through Instance. CreateObject overrides the creation hook of the base ParameterizedObjectPool.
 * It copies the selector's instance parameters and isolation settings into a new client, hands the
 * client the licensing context, and disposes the client if that setup fails.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Provides a pool for <see cref="EasyUAClient"/> objects.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The pool allows getting an previously unused object, or returning an existing in-use
    /// object back to the pool so that it can be re-used again.
    /// </para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public sealed class EasyUAClientPool : ParameterizedObjectPool<EasyUAClient, EasyUAClientSelector, LicensingContext>
    {
        [CanBeNull]
        private static EasyUAClientPool _instance;

        /// <summary>
        /// Being private, this constructor stops any code outside the class from creating a pool,
        /// so callers must use Instance.
        /// </summary>
        private EasyUAClientPool()
        {
        }

        /// <summary>
        /// Returns the instance of this class. (A singleton implementation).
        /// </summary>
        [NotNull]
        public static EasyUAClientPool Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAClientPool>();
                return null;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Requires the static lock object to exist whenever the invariant is checked.
            Contract.Invariant(@synchronize != null);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected override EasyUAClient CreateObject(EasyUAClientSelector clientSelector, LicensingContext licensingContext)
        {
            // A null selector is rejected before any client is built, since every setting is read
            // from it.
            NoContract.RequiresNotNull(clientSelector, "clientSelector");
            EasyUAClient result = null;
            try
            {
                // The object initializer assigns result only after all three properties are set. A
                // throw inside the initializer therefore leaves result null, and the catch only
                // disposes a client whose licensing-context step failed.
                result = new EasyUAClient
                {
                    InstanceParameters = clientSelector.InstanceParameters,
                    Isolated = clientSelector.Isolated,
                    IsolatedParameters = clientSelector.IsolatedParameters,
                };
                ((ILicensingContextHolder) result).Context = licensingContext;
                return result;
            }
            catch (Exception)
            {
                // The null-conditional call covers the case where construction or the initializer
                // threw before result was assigned.
                result?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Static lock object, shared by every use of the class; the class invariant requires it to
        /// be non-null.
        /// </summary>
        [NotNull]
        private static readonly object @synchronize = new object();
    }
}
