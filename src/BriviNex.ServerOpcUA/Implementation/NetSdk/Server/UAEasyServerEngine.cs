using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.EasyOpc.UA.Toolkit.Server;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using System;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Testing;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
    /// <summary>
    ///     Provides the SDK engine for the OPC .NET API server.
    /// </summary>
    internal sealed class UAEasyServerEngine : UAEasyServerEngineBase
    {
        // --- Class fields ---
        [CanBeNull]
        private static volatile UAEasyServerEngine _mainEngine;

        // --- Class properties ---
        private static int _mainEngineUsageCount;

        // --- Constructors ---
        private UAEasyServerEngine([NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            // Registers itself on construction; only the main engine is ever built, through
            // MainEngine.
            lock (ClientServerEngineList)
                ClientServerEngineList.Add(this);
        }

        // --- Methods ---

        /// <summary>
        /// Releases a usage of the main engine.
        /// </summary>
        public static void ReleaseEngine([NotNull] UAEasyServerEngine easyServerEngine)
        {
            // The counter is changed without a lock or Interlocked, and the argument is not used.
            _mainEngineUsageCount--;
        }

        /// <summary>
        /// Requests a usage of the main engine.
        /// </summary>
        [NotNull]
        public static UAEasyServerEngine RequestEngine([NotNull] string applicationKey)
        {
            // Always returns the one shared engine whatever the key; the key is not used.
            _mainEngineUsageCount++;
            return MainEngine;
        }

        /// <summary>
        ///     Gets or sets the service provider that is to be used for additional services,
        ///     such as localization, that are not specific for the domain of this class.
        /// </summary>
        /// <remarks>
        ///     This property is helpful when there is just a single instance of the engine.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static IServiceProvider StaticServiceProvider
        {
            get => _staticServiceProvider;
            // Must be set before MainEngine is first read; the engine captures the value once when
            // it is built.
            set => _staticServiceProvider = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        ///     Gets the default instance (singleton) of this class.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static UAEasyServerEngine MainEngine
        {
            // The field is volatile, so the first check without the lock cannot see a partly built
            // engine. The second check inside the lock stops two threads from both creating one.
            get
            {
                // A "check, lock, check (again)" protocol is used for speed and safety.
                if (_mainEngine == null)
                    lock (SyncRoot)
                        if (_mainEngine == null)
                            _mainEngine = new UAEasyServerEngine(StaticServiceProvider);

                return _mainEngine;
            }
        }

        /// <summary>
        ///     Used only internally for class invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        // --- Class fields ---
        [NotNull] private static System.IServiceProvider _staticServiceProvider = NullServiceProvider.Instance;

        // --- Private Fields ---
        [NotNull] private static readonly object SyncRoot = new object();
    }
}
