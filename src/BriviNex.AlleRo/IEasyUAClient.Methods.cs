using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    /// <content>
    /// Contains methods related to calling methods.
    /// </content>
    public static partial class IEasyUAClientExtension
    {
        /// <summary>
        /// Executes a UA method in a UA server at the given endpoint with no input arguments.
        /// </summary>
        /// <remarks>
        /// This method is an equivalent of the Call method in OPC UA, called with single parameters
        /// and given no input arguments.
        /// </remarks>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="callArguments">Call arguments.</param>
        /// <returns>Method outputs.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="callArguments" />
        /// is a null reference.</exception>
        /// <exception cref="UAException">The method failed with a UA error.</exception>
        [ItemCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static object[] CallMethod([NotNull] this IEasyUAClient client, [NotNull] UACallArguments callArguments)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(callArguments);

            // Call
            var singleResult = client.CallMultipleMethods(new[] {callArguments})[0];

            // Check success
            UAException.CheckSuccess(singleResult);

            // Extract the value
            return singleResult.ValueArray;
        }

        /// <summary>
        /// Executes a UA method in a UA server at the given endpoint with no input arguments.
        /// </summary>
        /// <remarks>
        /// This method is an equivalent of the Call method in OPC UA, called with single parameters
        /// and given no input arguments.
        /// </remarks>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="objectNodeDescriptor">Node descriptor, identifying the target object.</param>
        /// <param name="methodNodeDescriptor">Node descriptor, identifying the target method.</param>
        /// <returns>Method outputs.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
        /// <paramref name="objectNodeDescriptor" />, or <paramref name="methodNodeDescriptor" />
        /// is a null reference.</exception>
        /// <exception cref="UAException">The method failed with a UA error.</exception>
        [ItemCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static object[] CallMethod([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(objectNodeDescriptor);
            Always.RequiresNotNull(methodNodeDescriptor);

            // An empty input array, not null, represents "no input arguments".
            var callArguments = new UACallArguments(
                endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor,
                Array.Empty<object>());

            // Delegate
            return client.CallMethod(callArguments);
        }

        /// <summary>
        /// Executes a UA method in a UA server at the given endpoint with with specified (or no) input arguments.
        /// </summary>
        /// <remarks>
        /// This method is an equivalent of the Call method in OPC UA, called with single parameters
        /// and given no input arguments (empty array) or the given input arguments.
        /// </remarks>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="objectNodeDescriptor">Node descriptor, identifying the target object.</param>
        /// <param name="methodNodeDescriptor">Node descriptor, identifying the target method.</param>
        /// <param name="inputArguments">Explicit array of input values, or empty array when no input arguments are 
        /// required by the method.</param>
        /// <returns>Method outputs.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
        /// <paramref name="objectNodeDescriptor" />, <paramref name="methodNodeDescriptor" />, or
        /// <paramref name="inputArguments" /> is a null reference.</exception>
        /// <exception cref="UAException">The method failed with a UA error.</exception>
        [ItemCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static object[] CallMethod([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor,
            [ItemCanBeNull, NotNull] object[] inputArguments)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(objectNodeDescriptor);
            Always.RequiresNotNull(methodNodeDescriptor);
            Always.RequiresNotNull(inputArguments);

            // A null inputTypes leaves the type of each input to whatever the call path decides
            // from the values.
            return client.CallMethod(endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor,
                inputArguments, inputTypes: null);
        }

        /// <summary>
        /// Executes a UA method in a UA server at the given endpoint with with specified input arguments
        /// and using explicit array of input types.
        /// </summary>
        /// <remarks>
        /// This method is an equivalent of the Call method in OPC UA, called with single parameters
        /// and given the given input arguments and input types.
        /// </remarks>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="objectNodeDescriptor">Node descriptor, identifying the target object.</param>
        /// <param name="methodNodeDescriptor">Node descriptor, identifying the target method.</param>
        /// <param name="inputArguments">Explicit (possibly empty) array of input values.</param>
        /// <param name="inputTypes">Explicit (possibly empty) array of input data types, corresponding
        /// in number of elements and ordering to <paramref name="inputArguments" />, or a null reference.</param>
        /// <returns>Array of output arguments.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
        /// <paramref name="objectNodeDescriptor" />, <paramref name="methodNodeDescriptor" />, or
        /// <paramref name="inputArguments" /> is a null reference.</exception>
        /// <exception cref="UAException">The method failed with a UA error.</exception>
        [ItemCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public static object[] CallMethod([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor,
            [ItemCanBeNull, NotNull] object[] inputArguments, [CanBeNull, ItemNotNull] Type[] inputTypes)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(objectNodeDescriptor);
            Always.RequiresNotNull(methodNodeDescriptor);
            Always.RequiresNotNull(inputArguments);
            // inputTypes may be null, but a non-null array must have no null elements.
            Always.RequiresNullOrAllNotNull(inputTypes);

            // The argument and type arrays are passed as given; nothing here checks that their
            // lengths match.
            var callArguments = new UACallArguments(
                endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor,
                inputArguments, inputTypes);

            // Delegate
            return client.CallMethod(callArguments);
        }

        /// <summary>
        /// Executes a UA method in a UA server at the given endpoint with with specified input arguments
        /// and using array of input type codes.
        /// </summary>
        /// <remarks>
        /// This method is an equivalent of the Call method in OPC UA, called with single parameters
        /// and given the given input arguments and input type codes.
        /// </remarks>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="objectNodeDescriptor">Node descriptor, identifying the target object.</param>
        /// <param name="methodNodeDescriptor">Node descriptor, identifying the target method.</param>
        /// <param name="inputArguments">Array of input values.</param>
        /// <param name="inputTypeCodes">Explicit (possibly empty) array of input data types, corresponding
        /// in number of elements and ordering to <paramref name="inputArguments" />, or a null reference.</param>
        /// <returns>Method outputs.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />,
        /// <paramref name="objectNodeDescriptor" />, <paramref name="methodNodeDescriptor" />, or
        /// <paramref name="inputArguments" /> is a null reference.</exception>
        /// <exception cref="InvalidEnumArgumentException"> Invalid value of <paramref name="inputTypeCodes" />. </exception>
        /// <exception cref="UAException">The method failed with a UA error.</exception>
        [ItemCanBeNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        [Throws(typeof(UAException))]
        public static object[] CallMethod([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor,
            [ItemCanBeNull, NotNull] object[] inputArguments, [CanBeNull] TypeCode[] inputTypeCodes)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(objectNodeDescriptor);
            Always.RequiresNotNull(methodNodeDescriptor);
            Always.RequiresNotNull(inputArguments);

            // Convert type codes to types
            Type[] inputTypes = null;
            // A null array of type codes stays null, which means no explicit types. Otherwise each
            // code is mapped to a Type in order, keeping the positions of inputArguments.
            if (inputTypeCodes != null)
                inputTypes = inputTypeCodes.Select(TypeCodeUtilities.GetType).ToArray();

            // Delegate
            return client.CallMethod(
                endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor, inputArguments, inputTypes);
        }
    }
}
