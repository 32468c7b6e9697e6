using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Implementation.Native;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents
{
    /// <summary>
    /// Class with the same functionality as <see cref="EasyAEClient"/>, but implemented via the native implementation.
    /// </summary>
    /// <seealso cref="EasyAEClient"/>
    [Designable(false), SecuritySafeCritical]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]    // TestersVersion: {ProductVersion}
    [System.ComponentModel.ToolboxItem(false)]
    // Note: This class is necessary because of "Isolated" property, which is not supported by the base componentized class.
    internal sealed class NativeEasyAEClient : DelegatingEasyAEClient, IEasyAEClientSettings
    {
        #region Implementation

        /// <summary>
        /// Full name of the underlying raw type.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawEasyAEClient";

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NativeEasyAEClient()
            : base(CreateRaw())
        {
        }

        #endregion

        #region Public Static Properties

        [NotNull]
        private static EasyAEAdaptableParameters _adaptableParameters = EasyAEAdaptableParameters.Default;

        [NotNull]
        private static EasyAESharedParameters _sharedParameters = EasyAESharedParameters.Default;

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [System.ComponentModel.Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyAEAdaptableParameters AdaptableParameters
        {
            // Contract-only getter: the non-null result is declared while the body shown returns
            // null.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                    BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAEAdaptableParameters>();

                return _adaptableParameters;
            }
            set
            {
                // A null value is refused with ArgumentNullException, as the InvalidValue
                // attribute states.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
                _adaptableParameters = value;
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [System.ComponentModel.Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyAESharedParameters SharedParameters
        {
            // Same non-null contract as AdaptableParameters, for settings shared by all instances.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                    BriviNex.EasyOpc.AlarmsAndEvents.Engine.EasyAESharedParameters>();

                return _sharedParameters;
            }
            set
            {
                // Null is rejected before any assignment, matching the InvalidValue attribute.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
                _sharedParameters = value;
            }
        }

        #endregion

        #region Class Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // RawType is a static readonly field set by its initializer, so this holds only if
            // GetRawType returns non-null.
            Contract.Invariant(RawType != null);
        }

        #endregion

        #region Private Static Properties

        /// <summary>
        /// Resolved once, when the type is initialized; a failed lookup here shows up on first use
        /// of the class.
        /// </summary>
        [NotNull]
        private static Type RawType => Assemblies.GetRawType(RawTypeName); // resolved when a client is made (Assemblies caches the raw assembly), so the static parameters work without it

        #endregion

        #region Private Static Methods

        [NotNull]
        private static IEasyAEClient CreateRaw()
        {
            // The constructor hands this result to the base class, so it must be non-null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                BriviNex.EasyOpc.AlarmsAndEvents.IEasyAEClient>();

            return (IEasyAEClient)Activator.CreateInstance(RawType);
        }

        #endregion

        #region IEasyAEClientSettings Members

        /// <summary>
        /// Instance parameters that are given individually to each instance of the component.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyAEInstanceParameters InstanceParameters
        {
            // Instance parameters are stored only in the underlying client; this property forwards
            // them.
            get { return RawClientParameters.InstanceParameters; }
            set { RawClientParameters.InstanceParameters = value; }
        }
        /// <summary>
        /// Adaptable parameters specific to an isolated component.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyAEAdaptableParameters IsolatedParameters
        {
            // These parameters are used only while Isolated is true.
            get { return RawClientParameters.IsolatedParameters; }
            set { RawClientParameters.IsolatedParameters = value; }
        }

        /// <summary>
        /// Determines whether the component is isolated.
        /// </summary>
        public bool Isolated
        {
            // Forwarded to the underlying client, which controls engine isolation.
            get { return RawClientParameters.Isolated; }
            set { RawClientParameters.Isolated = value; }
        }
        #endregion

        #region Base Class Abstract Members Implementation

        /// <summary>
        /// Performs tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        protected override void DisposeInnerClient()
        {
            // Disposal only cancels every event subscription on the base client.
            InnerClient.UnsubscribeAllEvents();
        }

        #endregion

        #region Protected Overridden Methods

        /// <summary>
        /// Retrieves an implementation of the specified custom service.
        /// </summary>
        /// <param name="serviceType">
        /// The type of service to retrieve.
        /// </param>
        /// <returns>
        /// An implementation of the requested service, or null if the service is not available.
        /// </returns>
        protected override object GetService(Type serviceType)
        {
            // Requests for the settings interface return this object, so its forwarding properties
            // are what callers see.
            if (serviceType == typeof(IEasyAEClientSettings))
                return this;

            return base.GetService(serviceType);
        }

        #endregion

        #region Private Properties

        [NotNull]
        private IEasyAEClientSettings RawClientParameters
        {
            get
            {
                // A non-null settings target is guaranteed here, so the forwarding properties can
                // dereference it directly.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                    BriviNex.EasyOpc.AlarmsAndEvents.IEasyAEClientSettings>();

                return (IEasyAEClientSettings)InnerClient;
            }
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
