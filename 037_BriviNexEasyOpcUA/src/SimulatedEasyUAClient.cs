/*
 * Provides an OPC UA client component that answers from fixed, generated data and never contacts a
 * server. BrowseNodes and DiscoverApplications build their results in memory from constants and
 * the arguments. Other operations check their arguments for nulls before doing anything else. Each
 * instance owns a private component container that is created by InitializeComponent in both
 * constructors and released by Dispose. When the container-taking constructor is used, the outer
 * container also takes ownership of the instance.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Resources;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

#endregion

namespace BriviNex.EasyOpc.UA
{
    #region class SimulatedEasyUAClient
    /// <summary>
    /// Represents a component that can interact with a simulated UA server.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This type provides a set of methods that can be used for simulating interaction with UA servers. No server communication
    /// is performed; the component can therefore provide results very quickly, and is useful for demos.
    /// </para>
    /// </remarks>
    [PublicAPI]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class SimulatedEasyUAClient : Component, IEasyUAClient, IServiceProvider
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public SimulatedEasyUAClient()
        {
            // Both constructors must run this so that the private container exists before Dispose
            // can be called.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the class and adds it to the given container.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public SimulatedEasyUAClient([NotNull] IContainer container)
        {
            #region Contract
            // The argument is checked before any state is created, so a null container leaves no
            // half-built component behind.
            if (container == null)
                throw new ArgumentNullException("container");
            #endregion

            // The private container is set up first; adding the component to the caller's
            // container then lets that container dispose this instance along with its other
            // components.
            InitializeComponent();
            container.Add(this);
        }
        #endregion

        #region Auxiliary

        /// <summary>
        /// Handles checking for exceptions. If the given Exception is not null, this method throws
        /// an <see cref="UAException"/>.
        /// </summary>
        protected static void CheckException([CanBeNull] Exception exception)
        {
            // Handle exceptions
            if (exception != null)
            {
                // Throw an exception
                throw new UAException
                (
                    Resource1.SimulatedEasyUAClient_CheckException_Message,
                    -1,
                    exception
                );
            }
        }

        /// <summary>
        /// Creates an exception.
        /// </summary>
        [NotNull]
        protected static Exception CreateException([LocalizationRequired][NotNull] string message)
        {
            #region Contract
            // The null check happens before the exception object is built, so a null message
            // surfaces as ArgumentNullException instead of a malformed status-code exception.
            if (message == null)
                throw new ArgumentNullException("message");
            #endregion

            Exception result;
            // The status code is derived only from the Bad severity, so every exception built here
            // carries the same generic bad code and differs only in its message.
            result = new UAStatusCodeException(message, UAStatusCode.FromUASeverity(UASeverity.Bad));
            return result;
        }
        #endregion

        #region Operations

        /// <summary>
        /// Browses Nodes of a UA server.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UANodeElementCollection BrowseNodes(
            UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, UABrowseParameters browseParameters)
        {
            #region Contract
            // All three arguments are required, although only the node descriptor affects the
            // result; the endpoint and browse parameters are checked and then ignored.
            if (endpointDescriptor == null)
                throw new ArgumentNullException("endpointDescriptor");

            if (nodeDescriptor == null)
                throw new ArgumentNullException("nodeDescriptor");

            if (browseParameters == null)
                throw new ArgumentNullException("browseParameters");
            #endregion

            UANodeElementCollection result;

            // Nodes in the simulated namespace have no children
            if (nodeDescriptor.NodeId.NamespaceUriString == "http://simulated.example/SimulatedNamespace1")
            {
                // The shared Empty collection is returned instead of a new one, so callers should
                // not try to add to it.
                result = UANodeElementCollection.Empty;
                return result;
            }


            // Create Nodes
            UANodeElementCollection elements = new UANodeElementCollection();

            // Each element pairs a numeric node id (i=1 to i=5) with a string-based browse name, a
            // display name and the same type definition. The node ids share the namespace URI that
            // the check above tests, which is what makes a second-level browse come back empty.
            elements.Add(new UANodeElement((UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=1",
                UANodeClass.Variable, (UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable1",
                "Simulated Variable 1", (UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"));

            elements.Add(new UANodeElement((UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=2",
                UANodeClass.Variable, (UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable2",
                "Simulated Variable 2", (UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"));

            elements.Add(new UANodeElement((UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=3",
                UANodeClass.Variable, (UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable3",
                "Simulated Variable 3", (UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"));

            elements.Add(new UANodeElement((UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=4",
                UANodeClass.Variable, (UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable4",
                "Simulated Variable 4", (UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"));

            elements.Add(new UANodeElement((UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;i=5",
                UANodeClass.Variable, (UAQualifiedName)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedVariable5",
                "Simulated Variable 5", (UANodeId)"nsu=http://simulated.example/SimulatedNamespace1;s=SimulatedTypeDefinition1"));

            // A new collection is built on every call, so callers can change their copy without
            // affecting later results.
            result = elements;
            return result;
        }

        /// <summary>
        /// Calls a multiple UA methods.
        /// </summary>
        public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            #region Contract
            // The array itself is checked eagerly, and each precondition below then checks one
            // property of its elements.
            if (callArgumentsArray == null)
                throw new ArgumentNullException("callArgumentsArray");

            // Each element check lets a null element pass through the later preconditions, so a
            // null element is reported by this message alone rather than causing a
            // NullReferenceException while NodeDescriptor is read.
            Contract.Requires<ArgumentException>((callArgumentsArray == null) || Contract.ForAll(callArgumentsArray, arguments => arguments != null),
                "At least one UACallArguments is a null reference.");

            Contract.Requires<ArgumentException>((callArgumentsArray == null) ||
                Contract.ForAll(callArgumentsArray, arguments => (arguments == null) || (!arguments.NodeDescriptor.IsNull)),
                "NodeDescriptor in at least one UACallArguments is a null descriptor.");

            Contract.Requires<ArgumentException>((callArgumentsArray == null) ||
                Contract.ForAll(callArgumentsArray, arguments => (arguments == null) || (!arguments.MethodNodeDescriptor.IsNull)),
                "MethodNodeDescriptor in at least one UACallArguments is a null descriptor.");
            #endregion

            throw new NotImplementedException();
        }

        /// <summary>
        /// Updates multiple customized subscriptions to changes of UA monitored items.
        /// </summary>
        public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            #region Contract
            // Only the array and its elements are checked for null here; the contents of each
            // element are not inspected.
            if (subscriptionChangeArgumentsArray == null)
                throw new ArgumentNullException("subscriptionChangeArgumentsArray");

            Contract.Requires<ArgumentException>((subscriptionChangeArgumentsArray == null) ||
                Contract.ForAll(subscriptionChangeArgumentsArray, arguments => arguments != null),
                "At least one EasyUASubscriptionChangeArguments is a null reference.");
            #endregion

            throw new NotImplementedException();
        }

        /// <summary>
        /// Discover applications.
        /// </summary>
        public UAApplicationElementCollection DiscoverApplications(string discoveryHost, UAApplicationTypes applicationTypes)
        {
            #region Contract
            // The host is only null-checked; its text goes straight into the generated URLs.
            if (discoveryHost == null)
                throw new ArgumentNullException("discoveryHost");
            #endregion

            UAApplicationElementCollection result;

            // The applicationTypes filter is not consulted, so every call returns the same five
            // applications for the given host.
            UAApplicationElementCollection elements = new UAApplicationElementCollection();

            // The loop counter doubles as the port number and as the suffix in each name and URI.
            // For example, with host "plant" and number 2, the entry gets an opc.tcp discovery URL
            // on port 2 of that host and the name "Simulated Application 2".
            for (int number = 1; number <= 5; number++)
            {
                // The four strings are passed to the element in this order: discovery URL,
                // application name, product URI and application URI. InvariantCulture keeps the
                // number formatting the same on every machine locale.
                elements.Add(new UAApplicationElement(new UriBuilder("opc.tcp", discoveryHost, number).ToString(),
                    String.Format(System.Globalization.CultureInfo.InvariantCulture, "Simulated Application {0}", number),
                    String.Format(System.Globalization.CultureInfo.InvariantCulture, "http://simulated.example/SimulatedProduct{0}", number),
                    String.Format(System.Globalization.CultureInfo.InvariantCulture, "http://simulated.example/SimulatedApplication{0}", number)
                ));
            }

            result = elements;
            return result;
        }

        /// <summary>
        /// Find applications on given discovery endpoint URL's.
        /// </summary>
        public UAApplicationElementCollection FindApplications(string[] discoveryUriStringArray, UAApplicationTypes applicationTypes)
        {
            #region Contract
            // Null entries in the URL array are rejected separately by the precondition below,
            // with their own message.
            if (discoveryUriStringArray == null)
                throw new ArgumentNullException("discoveryUriStringArray");

            Contract.Requires<ArgumentException>((discoveryUriStringArray == null) ||
                Contract.ForAll(discoveryUriStringArray, arguments => arguments != null),
                "At least one string is a null reference.");
            #endregion

            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the arguments used to subscribe a previously subscribed OPC monitored item.
        /// </summary>
        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a dictionary of arguments that were used to subscribe the currently OPC monitored items.
        /// </summary>
        /// <returns>The dictionary.</returns>
        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads multiple UA attributes.
        /// </summary>
        public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            #region Contract
            // The element checks follow the same pattern as the other batch operations: a null
            // element is reported once, and only non-null elements have their node descriptor
            // tested.
            if (readArgumentsArray == null)
                throw new ArgumentNullException("readArgumentsArray");

            Contract.Requires<ArgumentException>((readArgumentsArray == null) ||
                Contract.ForAll(readArgumentsArray, arguments => arguments != null),
                "At least one UAReadArguments is a null reference.");

            Contract.Requires<ArgumentException>((readArgumentsArray == null) ||
                Contract.ForAll(readArgumentsArray, arguments => (arguments == null) || !arguments.NodeDescriptor.IsNull),
                "Node descriptor in at least one UAReadArguments is a null descriptor.");
            #endregion

            throw new NotImplementedException();
        }

        /// <summary>
        /// Subscribes to multiple monitored items.
        /// </summary>
        public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            #region Contract
            // Subscription arguments are validated in the same way as reads: the array must be
            // present, each element must be non-null and each node descriptor must be non-null.
            if (monitoredItemArgumentsArray == null)
                throw new ArgumentNullException("monitoredItemArgumentsArray");

            Contract.Requires<ArgumentException>((monitoredItemArgumentsArray == null) ||
                Contract.ForAll(monitoredItemArgumentsArray, arguments => arguments != null),
                "At least one EasyUAMonitoredItemArguments is a null reference.");

            Contract.Requires<ArgumentException>((monitoredItemArgumentsArray == null) ||
                Contract.ForAll(monitoredItemArgumentsArray, arguments => (arguments == null) || !arguments.NodeDescriptor.IsNull),
                "Node descriptor in at least one EasyUAMonitoredItemArguments is a null descriptor.");
            #endregion

            throw new NotImplementedException();
        }

        /// <summary>
        /// Unsubscribes from multiple monitored items.
        /// </summary>
        public void UnsubscribeMultipleMonitoredItems(System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
        {
            #region Contract
            // An empty sequence passes this check; only a null sequence is rejected.
            if (handlesToUnsubscribe == null)
                throw new ArgumentNullException("handlesToUnsubscribe");
            #endregion

            throw new NotImplementedException();
        }

        /// <summary>
        /// Unsubscribes all monitored items, previously subscribed by the subscribe methods of this object.
        /// </summary>
        public void UnsubscribeAllMonitoredItems()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes multiple UA attributes.
        /// </summary>
        public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            #region Contract
            // Write arguments are validated in the same way as reads, and a null element never
            // reaches the NodeDescriptor check.
            if (writeArgumentsArray == null)
                throw new ArgumentNullException("writeArgumentsArray");

            Contract.Requires<ArgumentException>((writeArgumentsArray == null) ||
                Contract.ForAll(writeArgumentsArray, arguments => arguments != null),
                "At least one UAWriteArguments is a null reference.");

            Contract.Requires<ArgumentException>((writeArgumentsArray == null) ||
                Contract.ForAll(writeArgumentsArray, arguments => (arguments == null) || (!arguments.NodeDescriptor.IsNull)),
                "NodeDescriptor in at least one UAWriteArguments is a null descriptor.");
            #endregion

            throw new NotImplementedException();
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised for every significant change in a subscribed OPC monitored item.
        /// </summary>
        [Description("Raised for every significant change in a subscribed OPC monitored item.")]
        [field: NonSerialized]
        public event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;
        #endregion

        #region Sample

        /// <summary>
        /// Gets a new instance of <see cref="SimulatedEasyUAClient"/>.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static SimulatedEasyUAClient Sample
        {
            // Each read creates a new, unsited component, and the caller owns it and must dispose
            // of it.
            get
            {
                return new SimulatedEasyUAClient();
            }
        }

        #endregion

        #region Implementation of IServiceProvider
        /// <summary>
        /// The explicit interface forwards to Component.GetService, which asks the component's site
        /// for the service and gives null when the component has not been added to a container.
        /// </summary>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            return GetService(serviceType);
        }
        #endregion

        #region Component

        /// <summary>
        /// The private container is created in InitializeComponent and released in Dispose; it is
        /// null only if Dispose runs on an instance whose constructor never reached
        /// InitializeComponent.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The private container is disposed only on an explicit Dispose call, because when
            // disposing is false it may already have been finalized. The base call always runs so
            // that Component can unhook its site and raise Disposed.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// A plain Container is used with no site, so components placed in it are owned and
        /// disposed here but get no design-time services.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
    #endregion
}
