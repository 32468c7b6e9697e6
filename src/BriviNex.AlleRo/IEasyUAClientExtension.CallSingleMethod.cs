using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    /// <content>
    /// Contains the single method call that reports its outcome in a result object, as the PubSub information model
    /// client uses it.
    /// </content>
    public static partial class IEasyUAClientExtension
    {
        /// <summary>
        /// Executes a UA method in a UA server at the given endpoint, and returns the result of the call (its output
        /// arguments, or the failure) instead of throwing.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="objectNodeDescriptor">Node descriptor, identifying the target object.</param>
        /// <param name="methodNodeDescriptor">Node descriptor, identifying the target method.</param>
        /// <param name="inputArguments">Array of input values, or a null reference for none.</param>
        /// <param name="inputTypes">Explicit array of input data types, corresponding in number of elements and
        /// ordering to <paramref name="inputArguments" />, or a null reference.</param>
        /// <returns>The result of the call, with the output arguments when it has succeeded.</returns>
        [NotNull]
        public static ValueArrayResult CallSingleMethod([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor, [NotNull] UANodeDescriptor methodNodeDescriptor,
            [CanBeNull, ItemCanBeNull] object[] inputArguments = null, [CanBeNull, ItemNotNull] Type[] inputTypes = null)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(objectNodeDescriptor);
            Always.RequiresNotNull(methodNodeDescriptor);

            var callArguments = new UACallArguments(
                endpointDescriptor, objectNodeDescriptor, methodNodeDescriptor,
                inputArguments ?? Array.Empty<object>(), inputTypes);
            return client.CallMultipleMethods(new[] { callArguments })[0];
        }
    }
}
