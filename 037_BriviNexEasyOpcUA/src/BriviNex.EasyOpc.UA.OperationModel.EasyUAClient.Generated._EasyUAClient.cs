using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
        #region _EasyUAClient

        /// <summary>
        /// [CLSCompliant(false)] COM interface for the EasyUAClient object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
             Justification = "The convention requires underscores.")]
        [ComVisible(true)]
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I",
            Justification = "Double vocal.")]
        [Guid("36C8A73F-FC2B-4DA7-AFBC-B83D1438AD08")]
        [InterfaceKind(ComInterfaceKind.Primary)]
        [MembersFrom(typeof(_NotifyingComponent))]
        [Description(@"The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
            Justification = "The term is specific.")]
        public interface _EasyUAClient
        {
            /// <summary>
            /// Members of System.Object are redeclared so COM and scripting clients can call them
            /// through this interface.
            /// </summary>
            [Description(@"Returns a string that represents the current object.")]
            [CanBeNull] string ToString();

        /// <summary>
        /// Redeclared for COM callers; the parameter name follows the overridden Object.Equals.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj",
            Justification = "Due to the overriden method.")]
        [Description(@"Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Redeclared for COM callers, who cannot reach Object members otherwise.
        /// </summary>
        [Description(@"Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Kept as a method, not a property, so Visual Basic callers use it with parentheses as in
        /// .NET.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="GetType",
            Justification = "Due to the overriden method.")]
        [Description(@"Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification="Because method will be useless from Visual Basic without the parentheses.")]
        [CanBeNull] Type GetType();

            /// <summary>
            /// Implements: <see cref="DispIdAttribute">DispId</see>(0)
            /// </summary>
            [CanBeNull]
            [DispId(0)]
            string DisplayString { [Description(@"The display string for the current object.")] get; }

            /// <summary>
            /// Assigning null throws ArgumentNullException, so the property always holds an object.
            /// </summary>
            [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
            EasyUAInstanceParameters InstanceParameters { [Description(@"Contains parameters that influence the behavior of just this instance of the component.")] get; set; }

            /// <summary>
            /// When true, this instance uses its own isolated server connection, driven by
            /// IsolatedParameters instead of shared settings.
            /// </summary>
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
                Justification = "The term is specific.")]
            bool Isolated { [Description(@"Specifies that the EasyUAClient object instance works with an ""isolated"" connection to the OPC-UA server.")] get; set; }

            /// <summary>
            /// Null is rejected with ArgumentNullException; these parameters take effect only while
            /// Isolated is true.
            /// </summary>
            [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
            EasyUAAdaptableParameters IsolatedParameters { [Description(@"Contains parameters that influence the behavior of the component when it is isolated.")] get; set; }

            /// <summary>
            /// Read-only from COM, so callers can inspect the license fields but not replace the
            /// dictionary.
            /// </summary>
            [NotNull]
            StringObjectDictionary LicenseInfo { [Description(@"Provides dictionary of license data fields and their values.")] get; }

            /// <summary>
            /// Browses the data nodes, specifying an endpoint descriptor, and a starting Node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor (identifier) of the node which to start from.</param>
            /// <returns>
            /// A collection of UANodeElement objects.
            /// </returns>
            [Description(@"Browses the data nodes, specifying an endpoint descriptor, and a starting Node Id.")]
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [NotNull] UANodeElementCollection BrowseDataNodes([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Browses the Data Variables, specifying an endpoint descriptor, and a starting Node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor (identifier) of the node which to start from.</param>
            /// <returns>
            /// A collection of UANodeElement objects.
            /// </returns>
            [Description(@"Browses the Data Variables, specifying an endpoint descriptor, and a starting Node Id.")]
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [NotNull] UANodeElementCollection BrowseDataVariables([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Browses the Methods, specifying an endpoint descriptor, and a starting Node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor (identifier) of the node which to start from.</param>
            /// <returns>
            /// A collection of UANodeElement objects.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Browses the Methods, specifying an endpoint descriptor, and a starting Node Id.")]
            [NotNull] UANodeElementCollection BrowseMethods([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Browses the nodes in server's address space. Starts from the specified node, and returns
            /// information about child nodes found.
            /// </summary>
            /// <param name="endpointDescriptor">Descriptor of the endpoint.</param>
            /// <param name="nodeDescriptor">Descriptor of the node.</param>
            /// <param name="browseParameters">Browse parameters.</param>
            /// <returns>
            /// Address space elements of the browsed nodes
            /// </returns>
            [Description(@"Browses the nodes in server's address space. Starts from the specified node, and returns information about child nodes found.")]
            [NotNull] UANodeElementCollection BrowseNodes([NotNull] object endpointDescriptor, [NotNull] object nodeDescriptor, [NotNull] object browseParameters);

            /// <summary>
            /// Browses the Objects, specifying an endpoint descriptor, and a starting Node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor (identifier) of the node which to start from.</param>
            /// <returns>
            /// A collection of UANodeElement objects.
            /// </returns>
            [Description(@"Browses the Objects, specifying an endpoint descriptor, and a starting Node Id.")]
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [NotNull] UANodeElementCollection BrowseObjects([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Browses the Properties, specifying an endpoint descriptor, and a starting Node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor (identifier) of the node which to start from.</param>
            /// <returns>
            /// A collection of UANodeElement objects.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Browses the Properties, specifying an endpoint descriptor, and a starting Node Id.")]
            [NotNull] UANodeElementCollection BrowseProperties([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Browses the Variables, specifying an endpoint descriptor, and a starting Node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor (identifier) of the node which to start from.</param>
            /// <returns>
            /// A collection of UANodeElement objects.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Browses the Variables, specifying an endpoint descriptor, and a starting Node Id.")]
            [NotNull] UANodeElementCollection BrowseVariables([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Calls a method with specified input arguments, using an endpoint descriptor
            /// and an object node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor of the server.</param>        /// <param name="objectNodeDescriptorString">String representation of the object node descriptor (object identifier).</param>        /// <param name="methodNodeDescriptorString">String representation of the method node descriptor, i.e. method identifier.</param>        /// <param name="inputArguments">Array containing the arguments passed to the method as input.</param>        /// <param name="inputTypeCodes">Array containing the type codes of the input arguments. Can be null, if Variants are being passed as input arguments.</param>
            /// <returns>
            /// An array with the results returned by the method called.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="3#",
                Justification = "To preserve inout keyword.")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="4#",
                Justification = "To preserve inout keyword.")]
            [Description(@"Calls a method with specified input arguments, using an endpoint descriptor and an object node Id.")]
            [NotNull] object[] CallMethod([CanBeNull] string endpointDescriptorString,
                [CanBeNull] string objectNodeDescriptorString, [CanBeNull] string methodNodeDescriptorString, [NotNull] ref object[] inputArguments, [CanBeNull] ref object[] inputTypeCodes);

            /// <summary>
            /// Calls multiple methods, using array of argument objects as an input.
            /// </summary>
            /// <param name="callArgumentsArray">An array containing CallArguments objects</param>
            /// <returns>
            /// An array with the results returned by methods called.
            /// </returns>
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [Description(@"Calls multiple methods, using array of argument objects as an input.")]
            [NotNull] object[] CallMultipleMethods([NotNull] ref object[] callArgumentsArray);

            /// <summary>
            /// Changes parameters of a subscription. Specify the handle, and a new sampling interval.
            /// </summary>
            /// <param name="handle">The handle of monitored item.</param>        /// <param name="samplingInterval">The sampling interval, in milliseconds.</param>
            [Description(@"Changes parameters of a subscription. Specify the handle, and a new sampling interval.")]
            void ChangeMonitoredItemSubscription(int handle,
                int samplingInterval);

            /// <summary>
            /// Changes parameters of multiple subscriptions, specifying objects containing all necessary arguments.
            /// </summary>
            /// <param name="subscriptionChangeArgumentsArray">An array containing subscription change argument objects.</param>
            [Description(@"Changes parameters of multiple subscriptions, specifying objects containing all necessary arguments.")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            void ChangeMultipleMonitoredItemSubscriptions(
                [NotNull] ref object[] subscriptionChangeArgumentsArray);

            /// <summary>
            /// Discovers available OPC-UA applications and returns information about them, using the specified discovery host, and filtering by specified application types.
            /// </summary>
            /// <param name="discoveryHost">String representation of the discovery host or URI.</param>
            /// <param name="applicationTypes">UA application types.</param>
            /// <returns>
            /// Information about applications.
            /// </returns>
            [Description(@"Discovers available OPC-UA applications and returns information about them, using the specified discovery host, and filtering by specified application types.")]
            [NotNull] UAApplicationElementCollection DiscoverApplications([CanBeNull] string discoveryHost, UAApplicationTypes applicationTypes);

            /// <summary>
            /// Discovers available OPC-UA servers and returns information about them, using the specified discovery host.
            /// </summary>
            /// <param name="discoveryHost">String representation of the discovery host or URI.</param>
            /// <returns>
            /// Information about applications.
            /// </returns>
            [Description(@"Discovers available OPC-UA servers and returns information about them, using the specified discovery host.")]
            [NotNull] UAApplicationElementCollection DiscoverServers([CanBeNull] string discoveryHost);

            /// <summary>
            /// Discovers available OPC-UA applications and returns information about them, using the specified discovery URI strings and filtering by specified application types.
            /// </summary>
            /// <param name="discoveryUriStringArray">String representations of discovery URIs of LDSes or individual Discovery Servers.</param>        /// <param name="applicationTypes">UA application types.</param>
            /// <returns>
            /// Information about applications.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [Description(@"Discovers available OPC-UA applications and returns information about them, using the specified discovery URI strings and filtering by specified application types.")]
            [NotNull] UAApplicationElementCollection FindApplications([NotNull] ref object[] discoveryUriStringArray, UAApplicationTypes applicationTypes);

            /// <summary>
            /// Obtains parameters of certain monitored item subscription.
            /// </summary>
            /// <param name="handle">Handle to the monitored item, i.e. subscription.</param>
            [Description(@"Obtains parameters of certain monitored item subscription.")]
            [NotNull] EasyUAMonitoredItemArguments GetMonitoredItemArguments(
                int handle);

            /// <summary>
            /// Obtains information about all monitored item subscriptions on this EasyUAClient object.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Because the operation is relatively expensive.")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
                Justification = "The term is specific.")]
            [Description(@"Obtains information about all monitored item subscriptions on this EasyUAClient object.")]
            [NotNull] EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary();

            /// <summary>
            /// Reads data of a node's Value attribute, using an endpoint descriptor and a node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor.</param>        /// <param name="nodeDescriptorString">String representation of the node descriptor.</param>
            /// <returns>
            /// Value of the attribute and attribute metadata.
            /// </returns>
            [Description(@"Reads data of a node's Value attribute, using an endpoint descriptor and a node Id.")]
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [NotNull] UAAttributeData Read([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Reads multiple attributes, using array of argument objects as an input.
            /// </summary>
            /// <param name="readArgumentsArray">An array containing ReadArguments objects.</param>
            /// <returns>
            /// An array with the ReadResult objects.
            /// </returns>
            [Description(@"Reads multiple attributes, using array of argument objects as an input.")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [NotNull] object[] ReadMultiple([NotNull] ref object[] readArgumentsArray);

            /// <summary>
            /// Reads values of multiple attributes, using array of argument objects as an input.
            /// </summary>
            /// <param name="readArgumentsArray">An array containing ReadArguments objects.</param>
            /// <returns>
            /// An array with values read. These are formatted values that would normally be read by calling ReadValue().
            /// </returns>
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [Description(@"Reads values of multiple attributes, using array of argument objects as an input.")]
            [NotNull] object[] ReadMultipleValues([NotNull] ref object[] readArgumentsArray);

            /// <summary>
            /// Reads an attribute's value using an endpoint descriptor and a node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor.</param>        /// <param name="nodeDescriptorString">String representation of the node descriptor.</param>
            /// <returns>
            /// The value of the attribute.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Reads an attribute's value using an endpoint descriptor and a node Id.")]
            [CanBeNull] object ReadValue([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

            /// <summary>
            /// Subscribe to a monitored item. Specify an endpoint descriptor, node id, and sampling interval.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor.</param>
            /// <param name="nodeDescriptorString">String representation of the descriptor (id) of the node to be subscribed.</param>
            /// <param name="samplingInterval">The sampling interval, in milliseconds.</param>
            /// <returns>
            /// The handle of the established subscription.
            /// </returns>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Subscribe to a monitored item. Specify an endpoint descriptor, node id, and sampling interval.")]
            int SubscribeMonitoredItem([CanBeNull] string endpointDescriptorString,
                [CanBeNull] string nodeDescriptorString, int samplingInterval);

            /// <summary>
            /// Subscribe to changes of multiple monitored items. The MonitoredItemChanged event is generated for each significant monitored item change.
            /// </summary>
            /// <param name="monitoredItemArgumentsArray">An array containing monitored item argument objects.</param>
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_MonitoredItemChanged",
                Justification = "The term is specific.")]
            [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient",
                Justification = "The term is specific.")]
            [Description(@"Subscribe to changes of multiple monitored items. The EasyUAClient.MonitoredItemChanged event is generated for each significant monitored item change.")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [NotNull] object[] SubscribeMultipleMonitoredItems(
                [NotNull] ref object[] monitoredItemArgumentsArray);

            /// <summary>
            /// Unsubscribe from changes to all monitored items.
            /// </summary>
            [Description(@"Unsubscribe from changes to all monitored items.")]
            void UnsubscribeAllMonitoredItems();

            /// <summary>
            /// Unsubscribe from changes of a particular monitored item.
            /// </summary>
            /// <param name="handle">The handle of the monitored item.</param>
            [Description(@"Unsubscribe from changes of a particular monitored item.")]
            void UnsubscribeMonitoredItem(int handle);

            /// <summary>
            /// Unsubscribe from changes of multiple monitored items, specifying an array of integer handles.
            /// </summary>
            /// <param name="handlesToUnsubscribeArray">An array containing integer or EasyUAMonitoredItemArguments objects.</param>
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [Description(@"Unsubscribe from changes of multiple monitored items, specifying an array of integer handles.")]
            void UnsubscribeMultipleMonitoredItems([NotNull] ref object[] handlesToUnsubscribeArray);

            /// <summary>
            /// Writes data into a Value attribute of a node, using an endpoint descriptor and a node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor.</param>        /// <param name="nodeDescriptorString">String representation of the node descriptor.</param>        /// <param name="attributeData">The data to write. It is an UAAttributeData object.</param>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Writes data into a Value attribute of a node, using an endpoint descriptor and a node Id.")]
            void Write([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString,
                [NotNull] object attributeData);

            /// <summary>
            /// Writes data into multiple attributes, using array of argument objects as an input.
            /// </summary>
            /// <param name="writeArgumentsArray">An array containing WriteArguments objects.</param>
            /// <returns>
            /// An array with status codes.
            /// </returns>
            [Description(@"Writes data into multiple attributes, using array of argument objects as an input.")]
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [NotNull] object[] WriteMultiple([NotNull] ref object[] writeArgumentsArray);

            /// <summary>
            /// Writes values into multiple attributes, using array of argument objects as an input (status codes and timestamps are not written).
            /// </summary>
            /// <param name="writeValueArgumentsArray">An array containing WriteArguments or WriteValueArguments objects.</param>
            /// <returns>
            /// An array with the resulting status codes.
            /// </returns>
            [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#",
                Justification = "To preserve inout keyword.")]
            [Description(@"Writes values into multiple attributes, using array of argument objects as an input (status codes and timestamps are not written).")]
            [NotNull] object[] WriteMultipleValues([NotNull] ref object[] writeValueArgumentsArray);

            /// <summary>
            /// Writes value into a Value attribute of a node, using an endpoint descriptor and a node Id.
            /// </summary>
            /// <param name="endpointDescriptorString">String representation of the endpoint descriptor.</param>        /// <param name="nodeDescriptorString">String representation of the descriptor of the node which to write.</param>        /// <param name="value">The value to write. It cannot be null.</param>
            [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="string",
                Justification = "string is the OPC-UA name of primitive type")]
            [Description(@"Writes value into a Value attribute of a node, using an endpoint descriptor and a node Id.")]
            void WriteValue([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString,
                [CanBeNull] object value);
        }

        #endregion _EasyUAClient
}
