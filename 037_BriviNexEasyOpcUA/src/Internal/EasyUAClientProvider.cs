/*
 * Supplies EasyUAClient objects built from a tuple of an EasyUAClientSelector, a licensing context
 * and an alias provider, through one process-wide provider instance. That instance is created on
 * first access under a static lock. CreateObject copies the selector's instance, isolation and
 * isolated parameters onto a new client, then attaches the licensing context and the alias
 * provider.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// An object provider that provides objects of type <see cref="EasyUAClient"/>.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public sealed class EasyUAClientProvider :
        ParameterizedObjectProvider<EasyUAClient, (EasyUAClientSelector, LicensingContext context, IAliasProvider aliasProvider)>
    {
        /// <summary>
        /// Private, so the Instance property is the only way to obtain a provider.
        /// </summary>
        private EasyUAClientProvider()
        {
        }

        /// <summary>
        /// Obtains the singleton instance of the provider.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUAClientProvider Instance
        {
            get
            {
                // The lock makes concurrent first accesses agree on a single instance instead of
                // each creating its own.
                lock (Synchronize)
                {
                    _instance ??= new EasyUAClientProvider();
                    return _instance;
                }
            }
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Creates an object based on the parameters specified.
        /// </summary>
        protected override EasyUAClient CreateObject((EasyUAClientSelector, LicensingContext context, IAliasProvider aliasProvider) parameters)
        {
            // Declared outside the try so the catch block can still reach a client that was
            // constructed but failed during the later setup steps.
            EasyUAClient result = null;
            try
            {
                result = new EasyUAClient
                {
                    InstanceParameters = parameters.Item1.InstanceParameters,
                    Isolated = parameters.Item1.Isolated,
                    IsolatedParameters = parameters.Item1.IsolatedParameters,
                };
                ((ILicensingContextHolder)result).Context = parameters.context;
                result.AliasProvider = parameters.aliasProvider;
                return result;
            }
            catch (System.Exception)
            {
                // Null when the constructor or initializer itself threw; otherwise the partly
                // configured client is disposed before the original exception is rethrown
                // unchanged.
                result?.Dispose();
                throw;
            }
        }

        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyUAClientProvider _instance;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object Synchronize = new object();
    }
}
