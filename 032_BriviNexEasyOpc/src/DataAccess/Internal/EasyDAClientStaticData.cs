/*
 * Holds per-instance connection settings: three flags that enable the native, Net API and service
 * clients, plus the binding and endpoint descriptor for the service client. Each field starts from
 * its matching default when an instance is built, and the flags can be set freely afterwards. The
 * binding and endpoint setters reject null, and together with the Code Contracts invariant this
 * keeps both references non-null. The Testing attributes list valid and invalid values for the
 * test framework's property testers.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ServiceModel.Channels;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    internal class EasyDAClientStaticData : EasyDAClientStaticDataBase
    {
        /// <summary>
        /// By default the native and Net API clients are enabled and the service client is
        /// disabled.
        /// </summary>
        public const bool DefaultEnableNativeClient = true;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
        public const bool DefaultEnableNetApiClient = true;
        public const bool DefaultEnableServiceClient = false;

        public const string DefaultServiceProviderUrlString = @"http://localhost:13667/EasyDAClientService.svc";

        /// <summary>
        /// DebuggerBrowsable Never hides the backing fields in the debugger so that only the
        /// properties show their values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNativeClient = DefaultEnableNativeClient;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableNetApiClient = DefaultEnableNetApiClient;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableServiceClient = DefaultEnableServiceClient;
        /// <summary>
        /// The initializer calls the static default getter once for each new instance, not once for
        /// the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Binding _serviceClientBinding = DefaultServiceClientBinding;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EndpointDescriptor _serviceProviderEndpointDescriptor = DefaultServiceProviderEndpointDescriptor;

        /// <summary>
        /// The Ensures clause declares a non-null result for the Code Contracts tools; this getter
        /// supplies the starting value of _serviceClientBinding.
        /// </summary>
        [NotNull]
        public static Binding DefaultServiceClientBinding
        {
            get
            {
                Contract.Ensures(Contract.Result<Binding>() != null);

                Binding binding = default(Binding);
                return binding;
            }
        }

        /// <summary>
        /// This getter supplies the starting value of _serviceProviderEndpointDescriptor, and its
        /// Ensures clause declares a non-null result.
        /// </summary>
        [NotNull]
        public static EndpointDescriptor DefaultServiceProviderEndpointDescriptor
        {
            get
            {
                Contract.Ensures(Contract.Result<EndpointDescriptor>() != null);

                EndpointDescriptor endpointDescriptor = default(EndpointDescriptor);
                return endpointDescriptor;
            }
        }

        [Testing.PropertyBehavior]
        [Testing.ValidValue(false)]
        [Testing.ValidValue(true)]
        public bool EnableNativeClient
        {
            get { return _enableNativeClient; }
            set { _enableNativeClient = value; }
        }

        [Testing.PropertyBehavior]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
        [Testing.ValidValue(false)]
        [Testing.ValidValue(true)]
        public bool EnableNetApiClient
        {
            get { return _enableNetApiClient; }
            set { _enableNetApiClient = value; }
        }

        [Testing.PropertyBehavior]
        [Testing.ValidValue(false)]
        [Testing.ValidValue(true)]
        public bool EnableServiceClient
        {
            get { return _enableServiceClient; }
            set { _enableServiceClient = value; }
        }

        /// <summary>
        /// Null is rejected by RequiresNotNull, which matches the ArgumentNullException the
        /// InvalidValue attribute expects and keeps the invariant on _serviceClientBinding.
        /// </summary>
        [Testing.PropertyBehavior]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Binding ServiceClientBinding
        {
            get
            {
                Contract.Ensures(Contract.Result<Binding>() != null);

                return _serviceClientBinding;
            }
            set
            {
                ContractUtils.RequiresNotNull( value, nameof(value) );

                _serviceClientBinding = value;
            }
        }

        /// <summary>
        /// Null is rejected like the binding. The two ValidValues attributes name where the testers
        /// take sample descriptors from: a type in a separate assembly and the EndpointDescriptor
        /// type.
        /// </summary>
        [Testing.PropertyBehavior]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Testing.ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Testing.ValidValues(typeof(EndpointDescriptor))]
        public EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            get
            {
                Contract.Ensures(Contract.Result<EndpointDescriptor>() != null);

                return _serviceProviderEndpointDescriptor;
            }
            set
            {
                ContractUtils.RequiresNotNull( value, nameof(value) );

                _serviceProviderEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// ContractInvariantMethod marks this for the Code Contracts tools, which check these
        /// conditions when public members exit if runtime checking is on. UsedImplicitly stops the
        /// analyzer from reporting the method as unused.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serviceClientBinding != null);
            Contract.Invariant(_serviceProviderEndpointDescriptor != null);
        }
    }
}
