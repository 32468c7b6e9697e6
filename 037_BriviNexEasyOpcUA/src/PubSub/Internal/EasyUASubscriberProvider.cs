/*
 * Builds EasyUASubscriber objects from a tuple of a selector, a licensing context and an alias
 * provider, through one process-wide provider instance. Instance creates that provider lazily on
 * first access, under a static lock, and the private constructor stops other code from creating
 * more. CreateObject copies the selector's instance and isolation settings onto a new subscriber,
 * then attaches the context and alias provider.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.UA.PubSub.Internal
{
    /// <include file='DocFrameworkD.xml' path='UADoc/AwareObjectMemberSummary[@name="ThreadSafeLockFree"]/*'/>
    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester(typeof(global::BriviNex.UnitTestLib.Testers.DefaultCtorTester))]
    public sealed class EasyUASubscriberProvider : ParameterizedObjectProvider<EasyUASubscriber,
        (EasyUASubscriberSelector, LicensingContext, IAliasProvider)>
    {
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object Synchronize = new object();

        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyUASubscriberProvider _instance;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUASubscriberProvider Instance
        {
            get
            {
                // Locking on every read keeps two threads racing on first access from both
                // constructing a provider.
                lock (Synchronize)
                {
                    if (_instance == null)
                        _instance = new EasyUASubscriberProvider();
                    return _instance;
                }
            }
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        private EasyUASubscriberProvider()
            : base()
        {
        }

        /// <seealso cref="BriviNex.BaseLib.Abstract.ParameterizedObjectProvider{T, TParameters}.CreateObject"/>
        protected override EasyUASubscriber CreateObject((EasyUASubscriberSelector, LicensingContext, IAliasProvider) parameters)
        {
            // Declared outside the try so the catch can reach a subscriber created before a later
            // step threw; it stays null if construction failed.
            EasyUASubscriber instance = null;
            try
            {
                instance = new EasyUASubscriber
                {
                    InstanceParameters = parameters.Item1.InstanceParameters,
                    Isolated = parameters.Item1.Isolated,
                    IsolatedParameters = parameters.Item1.IsolatedParameters
                };
                ((ILicensingContextHolder)instance).Context = parameters.Item2;
                instance.AliasProvider = parameters.Item3;
                return instance;
            }
            catch (Exception)
            {
                // Disposes a partly configured subscriber before rethrowing, so a failure while
                // attaching the context or alias provider leaves nothing undisposed.
                instance?.Dispose();
                throw;
            }
        }
    }
}
