/*
 * Wraps another Data Access client and, before delegating each read, write, property, browse or
 * subscribe call, passes the server descriptors or technologies that call will use to
 * OpcPSBoxing.AssureBoxing. This step runs only when the wrapped client's supported technologies,
 * captured once in the constructor, include COM; otherwise every call goes straight to the base
 * client. AssureBoxing always finishes before the base call starts, so the base client is reached
 * only after it returns.
 */
#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.OperationModel;

#endregion

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    [InheritTesters(false)]
    internal class PSBoxingEasyDAClient : DelegatingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// SupportedTechnologies is read only here, so a later change to the base client's value
        /// does not affect SupportsCom.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PSBoxingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(baseClient)
        {
            ContractUtils.RequiresNotNull(baseClient, nameof(baseClient));

            _supportedTechnologies = baseClient.SupportedTechnologies;
        }

        #endregion

        #region Overrides of DelegatingEasyDAClient

        /// <summary>
        /// Passes the server descriptor of every argument, duplicates included, as a deferred
        /// Select sequence. A null argumentsArray makes Select throw ArgumentNullException here
        /// only when COM is supported; otherwise the null reaches the base client unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }
            return base.ReadMultipleItems(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }
            return base.ReadMultipleItemValues(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }
            return base.GetMultiplePropertyValues(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }
            return base.WriteMultipleItems(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }
            return base.WriteMultipleItemValues(argumentsArray);
        }
        #endregion

        #region Invocation of service
        /// <summary>
        /// Browsing servers has no server descriptor yet, so the requested technologies are passed
        /// to AssureBoxing instead.
        /// </summary>
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(technologies);
            }
            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Only the server descriptor is passed; the parent node descriptor and browse parameters
        /// go to the base client untouched.
        /// </summary>
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }
        #endregion

        #region Subscription

        /// <summary>
        /// Subscriptions get the same per-argument descriptor step as the batch calls, before the
        /// base client produces its int array.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor));
            }
            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }
        #endregion


        /// <summary>
        /// True whenever the Com flag is set in the captured technologies, whatever other flags
        /// accompany it; for example, Com combined with another flag still gives true, while a
        /// value without Com gives false.
        /// </summary>
        private bool SupportsCom
        {
            get { return _supportedTechnologies.HasFlag(OpcTechnologies.Com); }
        }
        private readonly OpcTechnologies _supportedTechnologies;
    }
}
