using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Provides instances of the <see cref="EasyDAClientCore"/> object.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public sealed class EasyDAClientCoreProvider
        : ParameterizedObjectProvider<EasyDAClientCore, (EasyDAClientSelector clientSelector, LicensingContext licensingContext, IAliasProvider aliasProvider)>
    {
        /// <summary>
        /// Gets the singleton instance of this object provider.
        /// </summary>
        [NotNull]
        public static EasyDAClientCoreProvider Instance
        {
            get
            {
                // The lock makes the null check and the creation a single step, so concurrent
                // first callers all receive the same provider instead of each building its own.
                lock (Synchronize)
                {
                    if (_instance is null)
                    {
                        _instance = new EasyDAClientCoreProvider();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Set once, on first access to Instance, and never reset in the code shown.
        /// </summary>
        [CanBeNull]
        private static EasyDAClientCoreProvider _instance;
        [NotNull]
        private static readonly object Synchronize = new object();

        // Ensure a private default constructor.
        private EasyDAClientCoreProvider()
        {
        }

        /// <summary>
        /// This method has no callers in the code shown; the attribute keeps it from being reported
        /// as unused.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #region Abstract Method Overrides

        /// <summary>
        /// Creates a new instance of a client.
        /// </summary>
        /// <param name="parameters">
        /// Parameters to create an instance of the client with.<br/>
        /// - <i>clientSelector</i>: The settings for the client.<br/>
        /// - <i>licensingContext</i>: The licensing context to pass to the client.<br/>
        /// - <i>aliasProvider</i>: The alias provider to pass to the client.<br/>
        /// </param>
        /// <returns>
        /// New client.
        /// </returns>
        protected override EasyDAClientCore CreateObject((EasyDAClientSelector clientSelector, LicensingContext licensingContext, IAliasProvider aliasProvider) parameters)
        {
            // Starts as null so that the catch block can tell whether construction got as far as
            // creating the client: the null-conditional Dispose skips it when the constructor
            // itself threw.
            EasyDAClientCore result = null;
            try
            {
                // The isolation and instance settings are set in the object initializer, before
                // the licensing context and alias provider are assigned.
                result = new EasyDAClientCore()
                {
                    InstanceParameters = parameters.clientSelector.InstanceParameters,
                    Isolated = parameters.clientSelector.Isolated,
                    IsolatedParameters = parameters.clientSelector.IsolatedParameters,
                };
                ((ILicensingContextHolder)result).Context = parameters.licensingContext;
                // If any assignment after construction throws, the partly configured client is
                // disposed in the catch block rather than being left undisposed.
                result.AliasProvider = parameters.aliasProvider;
                return result;
            }
            catch (System.Exception)
            {
                // NOTE: This is for FxCop rule "DisposeObjectsBeforeLosingScope".
                ((System.ComponentModel.Component)result)?.Dispose();
                // The original exception is rethrown with its stack trace intact once disposal has
                // been attempted, so the caller never receives a partly configured client.
                throw;
            }
        }

        #endregion
    }
}
