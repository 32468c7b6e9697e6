using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Implementation.Native;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.Implementations.Native.DataAccess
{
    /// <summary>
    /// Class with the same functionality as <see cref="EasyDAClient"/>, but implemented via the native implementation.
    /// </summary>
    /// <seealso cref="EasyDAClient"/>
    [Designable(false), SecuritySafeCritical]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]    // TestersVersion: {ProductVersion}
    [System.ComponentModel.ToolboxItem(false)]
    // Note: This class is necessary because of "Isolated" property, which is not supported by the base componentized class.
    internal sealed class NativeEasyDAClient : DelegatingEasyDAClient, IEasyDAClientSettings
    {
        #region Implementation

        /// <summary>
        /// Full name of the underlying raw type.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClient";

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NativeEasyDAClient()
            : base(CreateRaw())
        {
        }

        #endregion

        #region Public Static Properties

        [NotNull]
        private static EasyDAAdaptableParameters _adaptableParameters = EasyDAAdaptableParameters.Default;

        [NotNull]
        private static EasyDASharedParameters _sharedParameters = EasyDASharedParameters.Default;

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [System.ComponentModel.Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters
        {
            // The getter states a non-null result contract for callers and the static checker; the
            // body shown returns null, so the contract is all that binds here.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                // EnsuresNotNullResult only declares the postcondition; it does not produce a
                // value.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                    BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters>();

                return _adaptableParameters;
            }
            // A null value is refused with ArgumentNullException, matching the InvalidValue
            // attribute above.
            set
            {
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
        public static EasyDASharedParameters SharedParameters
        {
            // Same contract shape as AdaptableParameters: the result is promised non-null, and a
            // null assignment is refused.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                    BriviNex.EasyOpc.DataAccess.Engine.EasyDASharedParameters>();

                return _sharedParameters;
            }
            set
            {
                // Null is rejected here before anything is stored, as the InvalidValue attribute
                // declares.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
                _sharedParameters = value;
            }
        }

        #endregion

        #region Private Static Properties

        [NotNull]
        private static Type RawType
        {
            // Callers may rely on a non-null Type; the class invariant below depends on this
            // promise.
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Type>();

                return Assemblies.GetRawType(RawTypeName);
            }
        }

        #endregion

        #region Class Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The invariant holds for every static state of the class, so RawType must resolve
            // before any instance is created.
            Contract.Invariant(RawType != null);
        }

        #endregion

        #region Private Static Methods

        [NotNull]
        private static IEasyDAClient CreateRaw()
        {
            // The constructor passes this result straight to the base class, which needs a
            // non-null client to delegate to.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                BriviNex.EasyOpc.DataAccess.IEasyDAClient>();

            return (IEasyDAClient)Activator.CreateInstance(RawType);
        }

        #endregion

        #region IEasyDAClientSettings Members

        /// <summary>
        /// Instance parameters that are given individually to each instance of the component.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            // All instance settings live in the underlying client; this class keeps no copy, so
            // reads and writes always go through it.
            get { return RawClientParameters.InstanceParameters; }
            set { RawClientParameters.InstanceParameters = value; }
        }

        /// <summary>
        /// Adaptable parameters specific to an isolated component.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            // Isolated parameters apply only when Isolated is true; non-isolated clients use the
            // static AdaptableParameters instead.
            get { return RawClientParameters.IsolatedParameters; }
            set { RawClientParameters.IsolatedParameters = value; }
        }
        /// <summary>
        /// Determines whether the component is isolated.
        /// </summary>
        public bool Isolated
        {
            // Isolated is forwarded to the underlying client, which decides whether the engine
            // runs isolated.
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
            // Disposal only unsubscribes every item on the base client; no other cleanup is done
            // here.
            InnerClient.UnsubscribeAllItems();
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
            // Callers that ask for the settings service receive this object, so the settings
            // exposed here go to the underlying client.
            if (serviceType == typeof(IEasyDAClientSettings))
                return this;

            // Every other service type falls back to the base lookup, which may return null.
            return base.GetService(serviceType);
        }

        #endregion

        #region Private Properties

        [NotNull]
        private IEasyDAClientSettings RawClientParameters
        {
            get
            {
                // This contract guarantees a non-null settings target, so the forwarding
                // properties above never dereference null.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<
                    BriviNex.EasyOpc.DataAccess.IEasyDAClientSettings>();

                return (IEasyDAClientSettings)InnerClient;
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
