/*
 * Exposes a PubSub-specialized OPC UA client, derived from EasyUAPublishSubscribeClientCore, to
 * COM through explicit implementations of the _EasyUAPublishSubscribeClient interface.
 * Constructors null-check their argument and forward it to the base class, and Clone builds a new
 * instance through the copy constructor. Each COM member converts COM-friendly signatures to the
 * .NET members. Endpoint arguments arrive as object, are null-checked and cast to
 * UAEndpointDescriptor, and results are cast to COM interface types for configuration and security
 * key service objects. Several members catch OperationException and rethrow the base exception of
 * its inner exception. Null strings from COM are replaced by empty strings.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.Extensions;


namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// A specialized OPC UA client object for PubSub.
    /// </summary>
    [TesterCopyCtor]
    [TesterDefaultCtor]
    [Guid("0CBFF3B4-A000-445F-A931-9AFAA496A234")]
    [Designable]
    [DisplayName("AlleRo Publish-Subscribe Client")]
    [Description("A specialized OPC UA client object for PubSub.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAPublishSubscribeClient))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    public sealed class EasyUAPublishSubscribeClient : EasyUAPublishSubscribeClientCore,
        ComTypes._EasyUAPublishSubscribeClient
    {
        /// <summary/>
        public EasyUAPublishSubscribeClient()
        {
        }

        /// <summary/>
        public EasyUAPublishSubscribeClient
        (
            [NotNull] EasyUAPublishSubscribeClient publishSubscribeClient
        )
            : base(Always.PassThroughNonNull(publishSubscribeClient, nameof(publishSubscribeClient)))
        {
        }

        /// <summary/>
        public EasyUAPublishSubscribeClient
        (
            [NotNull] IEasyUAClient originalClient
        )
            : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)))
        {
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type. It is private because the class
        /// is sealed, and it hands info and context to the base class.
        /// </summary>
        private EasyUAPublishSubscribeClient
        (
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Returns a new EasyUAPublishSubscribeClient built by the copy constructor, so COM and
        /// .NET callers get this sealed type and not the base type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "It does not need to be; virtual here only to allow 'new' in this scenario.")]
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// COM display text, which is simply whatever ToString returns for this client.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAPublishSubscribeClient.DisplayString => ToString();


        /// <summary>
        /// COM view of CustomReference. Reads pass the base value through, and a null written from
        /// COM is stored as an empty string, so the base property never receives null from this
        /// path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAPublishSubscribeClient.CustomReference
        {
            [ThrowsNothing]
            get => base.CustomReference;
            [ThrowsNothing]
            set => base.CustomReference = value ?? "";
        }

        /// <summary>
        /// The cast reaches the explicitly implemented _EasyUASpecializedClient member, which
        /// cannot be called on this directly. That member gives the result, so both COM interfaces
        /// return the same client view.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.ComTypes._EasyUAClient ComTypes._EasyUAPublishSubscribeClient.AsClient()
        {
            return ((BriviNex.EasyOpc.UA.ComTypes._EasyUASpecializedClient)this).AsClient();
        }

        /// <summary>
        /// Delegates to the _EasyUASpecializedClient implementation by casting this. The service
        /// lookup by type name is therefore shared between both COM interfaces.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        object ComTypes._EasyUAPublishSubscribeClient.GetServiceByName(string serviceTypeName)
        {
            return ((BriviNex.EasyOpc.UA.ComTypes._EasyUASpecializedClient)this).GetServiceByName(serviceTypeName);
        }

        /// <summary>
        /// Exposes the base class's UAEncodedReadOnlyConfigurationLoader to COM under the COM
        /// stream-loader interface type.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.IO.ComTypes._StreamLoader ComTypes._EasyUAPublishSubscribeClient.UAEncodedReadOnlyConfigurationLoader =>
            UAEncodedReadOnlyConfigurationLoader;

        /// <summary>
        /// The endpoint comes in as object because COM cannot carry the .NET type. It must actually
        /// be a UAEndpointDescriptor, or the cast throws InvalidCastException. The result is cast
        /// to the COM read-only configuration interface.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration ComTypes._EasyUAPublishSubscribeClient.AccessOrLoadReadOnlyConfiguration
        (
            object endpointDescriptor,
            UAPubSubConfigurationAccessMethod pubSubConfigurationAccessMethod
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            try
            {
                return (BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration)this.AccessOrLoadReadOnlyConfiguration((UAEndpointDescriptor)endpointDescriptor, pubSubConfigurationAccessMethod);
            }
            catch (OperationException e)
            {
                // An OperationException wrapper is replaced by the innermost exception of its
                // inner chain. For example, an OperationException wrapping an error that itself
                // wraps an IOException reaches COM as that IOException.
                throw e.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Same argument handling as the access-or-load member. There is no try/catch here, so an
        /// OperationException from the .NET call reaches the COM caller still wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration ComTypes._EasyUAPublishSubscribeClient.AccessReadOnlyConfiguration
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            return (BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration)this.AccessReadOnlyConfiguration((UAEndpointDescriptor)endpointDescriptor);
        }

        /// <summary>
        /// Null-checks and casts the endpoint, then returns the read-only security key service
        /// under its COM interface type. Exceptions propagate unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes._UAReadOnlyPubSubSecurityKeyService ComTypes._EasyUAPublishSubscribeClient.AccessReadOnlySecurityKeyService
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            return (BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes._UAReadOnlyPubSubSecurityKeyService)this.AccessReadOnlySecurityKeyService((UAEndpointDescriptor)endpointDescriptor);
        }

        /// <summary>
        /// Like the read-only variant, but returns the writable security key service interface.
        /// Exceptions are not unwrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes._UAPubSubSecurityKeyService ComTypes._EasyUAPublishSubscribeClient.AccessSecurityKeyService
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            return (BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes._UAPubSubSecurityKeyService)this.AccessSecurityKeyService((UAEndpointDescriptor)endpointDescriptor);
        }

        /// <summary>
        /// Returns the UAPublishSubscribeElement as is, with no interface cast, because the COM
        /// signature uses the same type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        UAPublishSubscribeElement ComTypes._EasyUAPublishSubscribeClient.GetPublishSubscribeElement
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            try
            {
                return this.GetPublishSubscribeElement((UAEndpointDescriptor) endpointDescriptor);
            }
            catch (OperationException e)
            {
                // Unwraps OperationException the same way as the configuration loading members.
                throw e.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// The cast to IEasyUAPublishSubscribeClient selects that interface's
        /// HasConfigurationFileNode. Calling through the COM interface instead would recurse into
        /// this member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        bool ComTypes._EasyUAPublishSubscribeClient.HasConfigurationFileNode
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            try
            {
                return ((IEasyUAPublishSubscribeClient)this).HasConfigurationFileNode((UAEndpointDescriptor) endpointDescriptor);
            }
            catch (OperationException e)
            {
                throw e.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Null-checks and casts the endpoint, returns the .NET result, and rethrows the root cause
        /// of an OperationException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        bool ComTypes._EasyUAPublishSubscribeClient.HasConfigurationModel
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            try
            {
                return this.HasConfigurationModel((UAEndpointDescriptor) endpointDescriptor);
            }
            catch (OperationException e)
            {
                throw e.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Same pattern for the security key service model check. A non-descriptor argument fails
        /// at the cast before any call is made.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        bool ComTypes._EasyUAPublishSubscribeClient.HasSecurityKeyServiceModel
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            try
            {
                return this.HasSecurityKeyServiceModel((UAEndpointDescriptor) endpointDescriptor);
            }
            catch (OperationException e)
            {
                throw e.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// The file path is not null-checked. A null path from COM is passed on as an empty string,
        /// and what that means is left to the .NET implementation. The result is cast to the COM
        /// configuration interface.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration ComTypes._EasyUAPublishSubscribeClient.LoadReadOnlyConfiguration
        (
            string filePathAndName
        )
        {
            try
            {
                return (BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration) ((IEasyUAPublishSubscribeClient)this).LoadReadOnlyConfiguration(filePathAndName ?? "");
            }
            catch (OperationException e)
            {
                throw e.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Uses the same endpoint cast as the other members, calls through
        /// IEasyUAPublishSubscribeClient, and casts the loaded configuration to its COM interface.
        /// OperationException is unwrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Compile-time issue with C#8.")]
        BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration ComTypes._EasyUAPublishSubscribeClient.LoadReadOnlyConfigurationFromFileNode
        (
            object endpointDescriptor
        )
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            try
            {
                return (BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes._UAReadOnlyPubSubConfiguration)((IEasyUAPublishSubscribeClient)this).LoadReadOnlyConfigurationFromFileNode((UAEndpointDescriptor)endpointDescriptor);
            }
            catch (OperationException e)
            {
                throw e.InnerException.GetBaseException();
            }
        }


        /// <summary>
        /// Builds the clone through the public copy constructor. How deep the copy goes depends on
        /// the base class copy constructor.
        /// </summary>
        [NotNull]
        private EasyUAPublishSubscribeClient DeepClone()
        {
            return new EasyUAPublishSubscribeClient(this);
        }


#pragma warning disable 109
        // ReSharper disable once InconsistentNaming
        Type ComTypes._EasyUAPublishSubscribeClient.GetType()
        {
            // Explicit COM GetType. base.GetType() is Object.GetType, which returns the runtime
            // type, here EasyUAPublishSubscribeClient.
            return base.GetType();
        }
#pragma warning restore 109
    }
}
