using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel;

// ReSharper disable UsageOfDefaultStructEquality

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// This is the contract class for IEasyUAEngine. Its member bodies only declare preconditions
    /// and postconditions, and these apply to every implementation of the interface.
    /// </summary>
    [ContractClassFor(typeof(IEasyUAEngine))]
    internal abstract class IEasyUAEngineContract : IEasyUAEngine
    {
        /// <summary>
        /// Implementations must always return a parameters object, never null.
        /// </summary>
        public EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                return default(EasyUAAdaptableParameters);
            }
        }

        public abstract bool IsDisposed { get; }

        /// <summary>
        /// Callers may enumerate the license information without first checking it for null.
        /// </summary>
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
                return default(StringObjectDictionary);
            }
        }

        #region Operation contracts

        #region Core calls

        /// <summary>
        /// This is the first half of a paired check: the arguments object must exist at all.
        /// </summary>
        private static bool UACallOutArgumentsHasNodeDescriptor(UACallArguments arguments)
        {
            return (arguments != null);
        }

        /// <summary>
        /// A null arguments object passes here on purpose. Each failure is then reported by exactly
        /// one predicate: the missing object by the first, and a null descriptor by this one.
        /// </summary>
        private static bool UACallOutArgumentsHasMethodNodeDescriptor(UACallArguments arguments)
        {
            // Let OPC-specific validation process not check for nulls
            return (arguments == null) || !arguments.NodeDescriptor.IsNull;
        }

        /// <summary>
        /// The same pairing applies, but this time it tests MethodNodeDescriptor.
        /// </summary>
        private static bool UACallOutArgumentsHasNodeDescriptorAgain(UACallArguments arguments)
        {
            // Let OPC-specific validation process not check for nulls
            return (arguments == null) || !arguments.MethodNodeDescriptor.IsNull;
        }

        /// <summary>
        /// A result object must always be produced, even when the operation fails.
        /// </summary>
        private static bool ValueArrayResultHasValueArray(ValueArrayResult result)
        {
            return result != null;
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Subscription change requests need a non-null arguments object.
        /// </summary>
        private static bool EasyUASubscriptionChangeOutArgumentsHasNodeChangeSubscriptionAddress(
            EasyUASubscriptionChangeArguments arguments)
        {
            return (arguments != null);
        }

        #endregion

        #region Simple data access

        private static bool UAReadArgumentsHasNodeDescriptor(UAReadArguments arguments)
        {
            return arguments != null;
        }

        /// <summary>
        /// This repeats the null-tolerant pattern, so a null argument is not reported twice.
        /// </summary>
        private static bool UAReadArgumentsHasNodeDescriptor2(UAReadArguments arguments)
        {
            // Let OPC-specific validation process not check for nulls
            return (arguments == null) || !arguments.NodeDescriptor.IsNull;
        }

        private static bool UAAttributeDataResultHasValue(UAAttributeDataResult attributeDataResult)
        {
            return (attributeDataResult != null);
        }

        #endregion

        #region Monitored item management

        private static bool EasyUAMonitoredItemArgumentsHasAddress(
            EasyUAMonitoredItemArguments arguments)
        {
            return arguments != null;
        }

        /// <summary>
        /// This is the null-tolerant second check for monitored item arguments.
        /// </summary>
        private static bool EasyUAMonitoredItemArgumentsHasAddress2(EasyUAMonitoredItemArguments arguments)
        {
            // Let OPC-specific validation process not check for nulls
            return (arguments == null) || !arguments.NodeDescriptor.IsNull;
        }

        #endregion

        #region UAWrite/AddItems

        private static bool UAWriteArgumentsHasNodeDescriptor(UAWriteArguments arguments)
        {
            return (arguments != null);
        }

        /// <summary>
        /// This is the null-tolerant second check for write arguments.
        /// </summary>
        private static bool UAWriteArgumentsHasNodeDescriptor2(UAWriteArguments arguments)
        {
            // Let OPC-specific validation process not check for nulls
            return (arguments == null) || !arguments.NodeDescriptor.IsNull;
        }

        /// <summary>
        /// Write results must exist so that each requested write has its own confirmation or error.
        /// </summary>
        private static bool UAWriteResultHasWriteConfirmation(UAWriteResult result)
        {
            return (result != null);
        }

        #endregion

        #endregion

        /// <summary>
        /// The returned item is never null, so callers do not need to handle a missing item.
        /// </summary>
        public EasyUAMonitoredItem FindMonitoredItem(EasyUAClient easyClient, int handle)
        {
            ContractUtils.RequiresNotNull(easyClient, nameof(easyClient));
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItem>();
            return default(EasyUAMonitoredItem);
        }

        /// <summary>
        /// The handle array is required, but an empty array meets the contract.
        /// </summary>
        public void UnsubscribeMonitoredItems(EasyUAClient easyClient, int[] handleArray)
        {
            ContractUtils.RequiresNotNull(easyClient, nameof(easyClient));
            ContractUtils.RequiresNotNull(handleArray, nameof(handleArray));
        }
    }
}
