/*
 * Supplies one shared provider that builds EasyDAClient objects from a tuple of a selector, a
 * licensing context and an alias provider. The shared provider is created on first access under a
 * lock. CreateObject copies the selector's instance and isolation settings onto a new client, then
 * sets its licensing context and alias provider.
 */
using System;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyDAClientProvider : BaseLib.Abstract.ParameterizedObjectProvider<EasyDAClient,
        ValueTuple<EasyDAClientSelector, BaseLib.Licensing.LicensingContext, BaseLib.Aliasing.Internal.IAliasProvider>>
    {
        /// <summary>
        /// Private, so Instance is the only way to obtain a provider.
        /// </summary>
        private EasyDAClientProvider()
        {
        }

        /// <summary>
        /// Returns the sole instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static EasyDAClientProvider Instance
        {
            get
            {
                // Locking makes concurrent first calls share one provider instead of each creating
                // its own.
                lock (Synchronize)
                {
                    if (_instance == null)
                    {
                        _instance = new EasyDAClientProvider();
                    }
                    return _instance;
                }
            }
        }

        [JetBrains.Annotations.CanBeNull]
        private static EasyDAClientProvider _instance;

        [JetBrains.Annotations.NotNull]
        private static readonly object Synchronize = new object();

        [JetBrains.Annotations.UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        protected override EasyDAClient CreateObject(
            ValueTuple<EasyDAClientSelector,
            BaseLib.Licensing.LicensingContext,
            BaseLib.Aliasing.Internal.IAliasProvider> parameters)
        {
            // Starts as null so the catch disposes nothing when the constructor itself throws.
            EasyDAClient instance = null;
            try
            {
                instance = new EasyDAClient()
                {
                    InstanceParameters = parameters.Item1.InstanceParameters,
                    Isolated = parameters.Item1.Isolated,
                    IsolatedParameters = parameters.Item1.IsolatedParameters,
                };
                ((BaseLib.Licensing.ILicensingContextHolder)instance).Context = parameters.Item2;
                instance.AliasProvider = parameters.Item3;
                return instance;
            }
            catch (Exception)
            {
                ((System.ComponentModel.Component)instance)?.Dispose();
                // Rethrows after disposing the partly configured client, keeping the original
                // exception and stack trace.
                throw;
            }
        }
    }
}
