/*
 * Holds the tunable settings for EasyDAClient: three flags that allow or forbid the native, .NET
 * API and service clients, plus the WCF binding and endpoint descriptor used by the service
 * client. Every property setter stores its value and then calls NoContract.ClassInvariant, which
 * runs ObjectInvariant. The two reference-typed properties reject null, so the binding and
 * endpoint fields stay non-null as ObjectInvariant requires. Defaults are exposed as constants for
 * the flags and the URL string, and as static properties for the binding and endpoint.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ServiceModel.Channels;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
#region Explicitly Used Namespaces
using BriviNex.BaseLib.Testing;
#endregion
using BriviNex.EasyOpc.Implementations.Service.DataAccess;

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Settings shared by the base type live in EasyDAClientStaticDataBase; this class adds the
    /// client-kind flags and the service connection settings.
    /// </summary>
    internal class EasyDAClientStaticData : EasyDAClientStaticDataBase
    {
        /// <summary>
        /// Hiding the backing fields in the debugger leaves only the public properties visible
        /// there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNativeClient;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableServiceClient;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNetApiClient;
        /// <summary>
        /// This must never be null: the setter rejects null and ObjectInvariant asserts it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Binding _serviceClientBinding;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EndpointDescriptor _serviceProviderEndpointDescriptor;

        [ValidValue(false), ValidValue(true)]
        [PropertyBehavior(isTunable: true)]
        public bool EnableNativeClient
        {
            get { return _enableNativeClient; }
            set
            {
                _enableNativeClient = value;
                // Rechecking the invariant after each assignment catches an object left in a bad
                // state by any earlier change.
                NoContract.ClassInvariant(this);
            }
        }

        /// <summary>
        /// Specifies whether the client should be permitted to use the .NET API client.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
        [ValidValue(false), ValidValue(true)]
        [PropertyBehavior(isTunable: true)]
        public bool EnableNetApiClient
        {
            get { return _enableNetApiClient; }
            set
            {
                _enableNetApiClient = value;
                NoContract.ClassInvariant(this);
            }
        }

        /// <summary>
        /// Its default, DefaultEnableServiceClient, is false, while the other two client kinds
        /// default to true.
        /// </summary>
        [ValidValue(false), ValidValue(true)]
        [PropertyBehavior(isTunable: true)]
        public bool EnableServiceClient
        {
            get { return _enableServiceClient; }
            set
            {
                _enableServiceClient = value;
                NoContract.ClassInvariant(this);
            }
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(isTunable: true)]
        public Binding ServiceClientBinding
        {
            get
            {
                // The getter returns the stored binding unchanged and asserts it is non-null on
                // the way out.
                Binding result = _serviceClientBinding;
                NoContract.Ensures(result != null);
                return result;
            }
            set
            {
                // Checking for null before the assignment means a failed call leaves the previous
                // binding in place.
                NoContract.RequiresArgumentNotNull(value, "value");
                _serviceClientBinding = value;
                NoContract.ClassInvariant(this);
            }
        }

        /// <summary>
        /// Provides a <see cref="EndpointDescriptor"/>, defining the WCF URL of the service.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(isTunable: true)]
        [ValidValues(typeof(EndpointDescriptor))]
        [ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            get
            {
                // Like the binding getter, this returns the stored field and asserts it is
                // non-null.
                EndpointDescriptor result = _serviceProviderEndpointDescriptor;
                NoContract.Ensures(result != null);
                return result;
            }
            set
            {
                // A null value throws before the field is touched, so the previous descriptor is
                // kept.
                NoContract.RequiresArgumentNotNull(value, "value");
                _serviceProviderEndpointDescriptor = value;
                NoContract.ClassInvariant(this);
            }
        }

        /// <summary>
        /// The default value of the <see cref="EnableNativeClient"/> property.
        /// </summary>
        public const bool DefaultEnableNativeClient = true;

        /// <summary>
        /// The default value of the <see cref="EnableNetApiClient"/> property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
        public const bool DefaultEnableNetApiClient = true;

        /// <summary>
        /// The default value of the <see cref="EnableServiceClient"/> property.
        /// </summary>
        public const bool DefaultEnableServiceClient = false;

        /// <summary>
        /// The URL string used for the <see cref="DefaultServiceProviderEndpointDescriptor"/>.
        /// </summary>
        public const string DefaultServiceProviderUrlString = "http://localhost:13667/EasyDAClientService.svc";

        /// <summary>
        /// The default value of the <see cref="ServiceClientBinding"/> property.
        /// </summary>
        [NotNull]
        public static Binding DefaultServiceClientBinding
        {
            get
            {
                // The default binding comes from WcfEasyDAClient.DefaultClientBinding, so it
                // follows whatever that class supplies.
                Binding result = WcfEasyDAClient.DefaultClientBinding;
                NoContract.Ensures(result != null);
                return result;
            }
        }

        /// <summary>
        /// The default value of the <see cref="ServiceProviderEndpointDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static EndpointDescriptor DefaultServiceProviderEndpointDescriptor
        {
            get
            {
                // Each read builds a new EndpointDescriptor from DefaultServiceProviderUrlString,
                // so every caller gets its own instance, and changing one does not affect what
                // later reads return.
                EndpointDescriptor result = new EndpointDescriptor(DefaultServiceProviderUrlString);
                NoContract.Ensures(result != null);
                return result;
            }
        }

        /// <summary>
        /// Both reference fields checked here are the ones whose setters reject null.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serviceClientBinding != null);
            Contract.Invariant(_serviceProviderEndpointDescriptor != null);
        }
    }
}
