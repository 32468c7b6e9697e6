using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    #region Class EasyDAClientPool

    /// <summary>
    /// Pool of <see cref="BriviNex.EasyOpc.DataAccess.Implementation.EasyDAClient"/> objects.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.DataAccess.Implementation.EasyDAClient"/>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public sealed class EasyDAClientPool : ParameterizedObjectPool<EasyDAClient, EasyDAClientSelector, LicensingContext>
    {
        /// <summary>
        /// Lock object for creating the singleton; private so no outside code can take the same
        /// lock and stall Instance.
        /// </summary>
        [NotNull]
        private static readonly object Synchronize = new object();

        /// <summary>
        /// Stays null until Instance is first read and is never reset, so every caller shares one
        /// pool.
        /// </summary>
        [CanBeNull]
        private static EasyDAClientPool _instance;

        /// <summary>
        /// Private so Instance is the only way to get a pool of this kind.
        /// </summary>
        private EasyDAClientPool()
        {
        }

        /// <summary>
        /// The singleton instance of the pool.
        /// </summary>
        /// <value>
        /// The instance is created only when this property is referenced for the first time, or when
        /// the client class is initialized. By default, the client class initializes the instance on its startup.
        /// </value>
        /// <remarks>The client class can be statically configured to not to initialize
        /// the instance upon startup, if some special licensing arrangement needs to be done
        /// before the pool is initialized.
        /// </remarks>
        [NotNull]
        public static EasyDAClientPool Instance
        {
            get
            {
                // Check and create under one lock so concurrent first reads cannot create two
                // pools.
                lock (Synchronize)
                {
                    if (_instance == null)
                        _instance = new EasyDAClientPool();
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Checked by name rather than called here; it holds only after Instance has been read.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Fails in debug builds if the pool was never created.
            Debug.Assert(_instance != null);
        }

        /// <summary>
        /// This method implements the creation of the underlying parameterized object.
        /// </summary>
        /// <param name="clientSelector">The client selector to use when creating the object.</param>
        /// <param name="licensingContext">The licensing context object for initialization.</param>
        /// <returns>
        /// The object.
        /// </returns>
        protected override EasyDAClient CreateObject(EasyDAClientSelector clientSelector, LicensingContext licensingContext)
        {
            // Automatically takes care of disposing the client if initialization fails.
            EasyDAClient result = null;
            try
            {
                // Selector values are copied onto the new client, so equal selectors give alike
                // clients.
                result = new EasyDAClient()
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
                (result as IDisposable)?.Dispose();
                // Rethrows with the original stack after the partly set up client has been
                // disposed.
                throw;
            }
        }
    }

    #endregion
}
