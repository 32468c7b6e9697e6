using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    #region Class EasyAEClientPool

    /// <summary>
    /// Pool of <see cref="BriviNex.EasyOpc.AlarmsAndEvents.Implementation.EasyAEClient" /> objects.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.AlarmsAndEvents.Implementation.EasyAEClient"/>
    // ReSharper disable once RedundantNameQualifier
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.CLSCompliant(true)]
    [ComVisible(false)]
    public sealed class EasyAEClientPool : ParameterizedObjectPool<EasyAEClient, EasyAEClientSelector,
        LicensingContext>
    {
        /// <summary>
        /// Lock object for creating the singleton; private so no outside code can take the same
        /// lock and stall Instance.
        /// </summary>
        [NotNull]
        private static readonly object Synchronize = new object();

        /// <summary>
        /// Stays null until Instance is first read; after that it is never reset, so every caller
        /// gets the same pool.
        /// </summary>
        [CanBeNull]
        private static EasyAEClientPool _instance;

        /// <summary>
        /// Private so the only way to get a pool is through Instance, which keeps one pool per
        /// process for this client kind.
        /// </summary>
        private EasyAEClientPool()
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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyAEClientPool Instance
        {
            get
            {
                // Check and create happen under one lock, so two threads reading Instance at the
                // same time cannot create two pools.
                lock (Synchronize)
                {
                    if (_instance == null)
                        _instance = new EasyAEClientPool();
                    return _instance;
                }
            }

        }

        /// <summary>
        /// Checked by name rather than called from here; it holds only once Instance has been read
        /// at least once.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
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
        protected override EasyAEClient CreateObject(EasyAEClientSelector clientSelector, LicensingContext licensingContext)
        {
            // Automatically takes care of disposing the client if initialization fails.
            EasyAEClient result = null;
            // Any exception from construction, property setting or the licence cast lands in the
            // catch block below.
            try
            {
                // Selector values are copied onto the new client, so clients made from equal
                // selectors are set up alike.
                result = new EasyAEClient()
                {
                    InstanceParameters = clientSelector.InstanceParameters,
                    Isolated = clientSelector.Isolated,
                    IsolatedParameters = clientSelector.IsolatedParameters,
                };
                ((ILicensingContextHolder) result).Context = licensingContext;
                // Ownership passes to the pool only on this successful return.
                return result;
            }
            catch (Exception)
            {
                (result as IDisposable)?.Dispose();
                // Rethrows with the original stack after the partly set up client has been
                // disposed, so a failed creation leaves no live client behind.
                throw;
            }
        }
    }

    #endregion
}
