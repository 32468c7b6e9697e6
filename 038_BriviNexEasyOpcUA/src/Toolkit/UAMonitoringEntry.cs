#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Filtering;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Represents an item to monitor.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class UAMonitoringEntry
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="monitoringEntry">Monitoring entry to clone.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAMonitoringEntry([NotNull] UAMonitoringEntry monitoringEntry)
            : this(new UANodeDescriptor(monitoringEntry.NodeDescriptor), monitoringEntry.AttributeId,
                new UAIndexRangeList(monitoringEntry.IndexRangeList),
                new UAMonitoringParameters(monitoringEntry.MonitoringParameters),
                monitoringEntry.AutoConditionRefresh)
        {
            ContractUtils.RequiresNotNull(monitoringEntry, "monitoringEntry");
            Contract.Requires<ArgumentException>(monitoringEntry.NodeDescriptor != null,
                    "The NodeId must be specified in the UAMonitoringEntry.", "monitoringEntry.NodeDescriptor != null");
            Contract.Requires<ArgumentException>(monitoringEntry.IndexRangeList != null,
                    "The IndexRangeList must be specified in the UAMonitoringEntry.", "monitoringEntry.IndexRangeList != null");
            Contract.Requires<ArgumentException>(monitoringEntry.MonitoringParameters != null,
                    "The MonitoringParameters must be specified in the UAMonitoringEntry.", "monitoringEntry.MonitoringParameters != null");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeDescriptor">Node to monitor.</param>
        /// <param name="attributeId">Attribute of the referenced node to monitor. Should be UAAttributeId.Value for data monitoring, and UAAttributeId.EventNotifier for event monitoring.</param>
        /// <param name="indexRangeList">Specifics of attribute monitoring, if any.</param>
        /// <param name="monitoringParameters">Monitoring parameters.</param>
        /// <param name="autoConditionRefresh">Whether to perform automatic refresh on conditions on the monitored item.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAMonitoringEntry([NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList, [NotNull] UAMonitoringParameters monitoringParameters,
            bool autoConditionRefresh)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeDescriptor">Node to monitor.</param>
        /// <param name="monitoringParameters">Monitoring parameters.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoringEntry([NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : this(nodeDescriptor, UAAttributeId.Value, UAIndexRangeList.Empty, monitoringParameters, false)
        {
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
        }

        /// <summary>
        /// Gets the attribute of the node to monitor.
        /// </summary>
        /// <returns>Attribute.</returns>
        public UAAttributeId AttributeId { get; private set; }

        /// <summary>
        /// Gets a Boolean value indicating whether to perform automatic refresh on conditions.
        /// </summary>
        /// <returns>true if automatic refresh is requested; false otherwise.</returns>
        public bool AutoConditionRefresh { get; private set; }

        /// <summary>
        /// Gets the specifics of attribute monitoring.
        /// </summary>
        /// <returns>Index ranges.</returns>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public UAIndexRangeList IndexRangeList { get; private set; }

        /// <summary>
        /// Gets or sets monitoring parameters.
        /// </summary>
        /// <returns>Monitoring parameters.</returns>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UAMonitoringParameters MonitoringParameters { get; set; }

        /// <summary>
        /// Gets the description of the node to monitor.
        /// </summary>
        /// <returns>Node descriptor.</returns>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Sets up the SDK monitored item.
        /// </summary>
        /// <param name="monitoredItem">Monitored item.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <param name="sdkMonitoredItem">SDK monitored item.</param>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        internal void SetupSdkMonitoredItem([NotNull] UAClientMonitoredItemBase monitoredItem, [NotNull] UAClientSession clientSession,
            [NotNull] UAUpdateContextItem updateContextItem, [NotNull] MonitoredItem sdkMonitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");
            ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");
        }

        /// <summary>
        /// Updates the SDK monitored item according to the current content of this MonitoringEntry object.
        /// </summary>
        /// <param name="monitoredItem">Monitored item.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <param name="sdkMonitoredItem">SDK monitored item.</param>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        internal void UpdateSdkMonitoredItem([NotNull] UAClientMonitoredItemBase monitoredItem, [NotNull] UAClientSession clientSession,
            [NotNull] UAUpdateContextItem updateContextItem, [NotNull] MonitoredItem sdkMonitoredItem)
        {
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");
            ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");
        }


        /// <summary>
        /// Makes the SDK monitoring filter object.
        /// </summary>
        /// <param name="monitoringParameters">Monitoring parameters.</param>
        /// <param name="monitoredItem">Monitored item.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <returns>SDK monitoring filter.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        [CanBeNull]
        protected virtual MonitoringFilter MakeSdkMonitoringFilter([NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UAClientMonitoredItemBase monitoredItem, [NotNull] UAClientSession clientSession,
            [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            // Stays null when the monitored attribute is neither Value nor EventNotifier, so any
            // other attribute is monitored with no filter at all.
            MonitoringFilter sdkFilter = null;

            // The attribute is taken from the monitored item, not from this entry's AttributeId,
            // so the two must agree for the expected filter kind to be built.
            if (monitoredItem.AttributeId == UAAttributeId.Value)
            {
                DataChangeFilter sdkDataChangeFilter = GetSdkDataChangeFilter(monitoringParameters.DataChangeFilter);
                sdkFilter = sdkDataChangeFilter;
            }
            else if (monitoredItem.AttributeId == UAAttributeId.EventNotifier)
            {
                // The event filter depends on the session and update context because its operands
                // are resolved by calls on the session; resolution failures are recorded in the
                // update context and are not thrown here.
                EventFilter sdkEventFilter = GetSdkEventFilter(monitoringParameters.EventFilter, monitoredItem, clientSession, updateContextItem);
                sdkFilter = sdkEventFilter;
            }

            return sdkFilter;
        }

        /// <summary>
        /// Converts an attribute operand to the corresponding SDK filter operand.
        /// </summary>
        /// <param name="attributeOperand">Attribute operand to convert.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <returns>SDK filter operand.</returns>
        [CanBeNull]
        private static FilterOperand ConvertAttributeOperand([NotNull] UAAttributeOperand attributeOperand,
            [NotNull] UAClientSession clientSession, [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(attributeOperand, "attributeOperand");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            // The same relative path object is put into the operand and passed for resolution, so
            // both refer to one browse path.
            var sdkRelativePath = UAHelper.GetSdkBrowsePathAsRelativePath(attributeOperand.BrowsePath);

            var sdkAttributeOperand = new AttributeOperand
            {
                BrowsePath = sdkRelativePath,
                AttributeId = (uint)attributeOperand.AttributeId,
                IndexRange = attributeOperand.IndexRangeList.ToSdkIndexRangeString(),
            };

            // The operand is returned before its TypeDefinitionId is known; the callback fills it
            // in on success or records the failure in updateContextItem.Result. Callers must not
            // rely on TypeDefinitionId being set when this method returns.
            clientSession.ResolveRelativePathInNamespaceZero(null, sdkRelativePath, updateContextItem,
                valueResult => UAMonitoringEntry.OnCompleteResolveWhereClauseOperand(valueResult, sdkAttributeOperand, updateContextItem));

            return sdkAttributeOperand;
        }

        /// <summary>
        /// Converts a literal operand to the corresponding SDK filter operand.
        /// </summary>
        /// <param name="literalOperand">Literal operand to convert.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <returns>SDK filter operand.</returns>
        [CanBeNull]
        private static FilterOperand ConvertLiteralOperand([NotNull] UALiteralOperand literalOperand,
            [NotNull] UAClientSession clientSession, [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(literalOperand, "literalOperand");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            var sdkValue = literalOperand.Value;
            var sdkLiteralOperand = new LiteralOperand(sdkValue);
            return sdkLiteralOperand;
        }

        /// <summary>
        /// Converts a simple attribute operand to the corresponding SDK filter operand.
        /// </summary>
        /// <param name="simpleAttributeOperand">Simple attribute operand to convert.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <returns>SDK filter operand.</returns>
        [CanBeNull]
        private static FilterOperand ConvertSimpleAttributeOperand([NotNull] UASimpleAttributeOperand simpleAttributeOperand,
            [NotNull] UAClientSession clientSession, [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(simpleAttributeOperand, "simpleAttributeOperand");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            var sdkQualifiedNameCollection = UAHelper.GetSdkQualifiedNameCollection(simpleAttributeOperand.BrowsePath);

            // The type definition is passed as null here and is set only by the resolution
            // callback below.
            var sdkSimpleAttributeOperand = new SimpleAttributeOperand(null, sdkQualifiedNameCollection)
            {
                AttributeId = (uint)simpleAttributeOperand.AttributeId,
                IndexRange = simpleAttributeOperand.IndexRangeList.ToSdkIndexRangeString(),
            };

            // As with attribute operands, the operand is returned right away and its
            // TypeDefinitionId is set later by the callback, or the failure is stored in the
            // update context.
            clientSession.ResolveSimpleBrowsePathInNamespaceZero(null, sdkQualifiedNameCollection, updateContextItem,
                valueResult => UAMonitoringEntry.OnCompleteResolveWhereClauseOperand(valueResult, sdkSimpleAttributeOperand, updateContextItem));

            return sdkSimpleAttributeOperand;
        }

        /// <summary>
        /// Converts the data change filter to the corresponding SDK object.
        /// </summary>
        /// <param name="dataChangeFilter">Data change filter.</param>
        /// <returns>SDK data change filter.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static DataChangeFilter GetSdkDataChangeFilter([NotNull] UADataChangeFilter dataChangeFilter)
        {
            ContractUtils.RequiresNotNull(dataChangeFilter, "dataChangeFilter");
            ContractUtils.EnsuresNotNullResult<DataChangeFilter>();

            // Trigger, deadband kind and magnitude are copied as they stand; the magnitude's
            // meaning depends on DeadbandType (absolute units versus percent of range in OPC UA).
            var sdkDataChangeFilter = new DataChangeFilter
            {
                Trigger = dataChangeFilter.Trigger.ToSdkDataChangeTrigger(),
                DeadbandType = dataChangeFilter.DeadbandFilter.DeadbandType.ToSdkDeadbandType(),
                DeadbandValue = dataChangeFilter.DeadbandFilter.DeadbandMagnitude,
            };

            return sdkDataChangeFilter;
        }

        /// <summary>
        /// Converts the event filter to the corresponding SDK object.
        /// </summary>
        /// <param name="eventFilter">Event filter.</param>
        /// <param name="monitoredItem">The monitored item.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <returns>SDK event filter.</returns>
        [CanBeNull]
        private static EventFilter GetSdkEventFilter([NotNull] UAEventFilter eventFilter,
            [NotNull] UAClientMonitoredItemBase monitoredItem, [NotNull] UAClientSession clientSession,
            [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(eventFilter, "eventFilter");
            ContractUtils.RequiresNotNull(monitoredItem, "monitoredItem");
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            // Select clauses are filled before node IDs are resolved on them, and both happen
            // before the where clause; ResolveEventNodeIdsIfNeeded works on the select clauses
            // already added, so moving it above line 315 would leave it nothing to work on.
            var sdkEventFilter = new EventFilter();
            eventFilter.ToSdkSelectClauses(sdkEventFilter.SelectClauses, clientSession, updateContextItem);
            // MonitoringMode.Reporting is passed fixed, whatever mode the item was created with.
            monitoredItem.ResolveEventNodeIdsIfNeeded(sdkEventFilter.SelectClauses, MonitoringMode.Reporting, clientSession, updateContextItem);
            eventFilter.ToSdkWhereClause(sdkEventFilter.WhereClause, clientSession, updateContextItem);
            return sdkEventFilter;
        }

        /// <summary>
        /// Makes SDK system exception for internal error.
        /// </summary>
        /// <param name="text">The message of the internal error.</param>
        /// <returns>New exception instance.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        [NotNull]
        [ContractVerification(false)]
        private static Exception InternalError([NotNull, LocalizationRequired(true)] string text)
        {
            ContractUtils.RequiresNotNull(text, "text");
            ContractUtils.EnsuresNotNullResult<Exception>();

            // A plain Exception is built and returned, not thrown; the caller decides whether to
            // throw it.
            return new Exception(text);
        }

        /// <summary>
        /// Determines whether the specified sdk element is SDK ordered content filter element.
        /// </summary>
        /// <param name="index">Index of the SDK element.</param>
        /// <param name="sdkContentFilterElement">SDK element to examine.</param>
        /// <returns>True if the specified SDK element is ordered, false otherwise.</returns>
        private static bool IsSdkContentFilterElementOrdered(int index,
            [NotNull] ContentFilterElement sdkContentFilterElement)
        {
            ContractUtils.RequiresNotNull(sdkContentFilterElement, "sdkContentFilterElement");

            // Reads FilterOperands[0] without a count check, so the element must have at least one
            // operand; AreValidSdkElements checks this before calling.
            var sdkElementOperand = sdkContentFilterElement.FilterOperands[0].Body as ElementOperand;
            // -1 marks "first operand is not an element operand" and can never equal a valid
            // index, so such elements always count as not ordered.
            int value = (sdkElementOperand != null) ? (int)sdkElementOperand.Index : -1;
            return value == index;
        }

        /// <summary>
        /// Determines whether the specified SDK element operand is valid.
        /// </summary>
        /// <param name="sdkFilterOperand">SDK element operand.</param>
        /// <param name="elementCount">Number of elements in the collection.</param>
        /// <param name="elementIndex">Index of this evaluated element.</param>
        /// <returns>True if the specified SDK element operand is valid, false otherwise.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private static bool IsValidSdkFilterOperand([NotNull] ExtensionObject sdkFilterOperand, int elementCount,
            int elementIndex)
        {
            ContractUtils.RequiresNotNull(sdkFilterOperand, "sdkFilterOperand");

            // Only an ElementOperand in first position counts as valid; literal, attribute or
            // other operands there make the whole collection invalid.
            var sdkElementOperand = sdkFilterOperand.Body as ElementOperand;
            if (sdkElementOperand == null)
                return false;

            // The uint index is cast to int, so values above Int32.MaxValue become negative and
            // fail the range test below.
            int value = (int)sdkElementOperand.Index;
            // The operand must point to another element in the collection: for 3 elements at
            // position 1, only 0 and 2 pass.
            return (0 <= value) && (value < elementCount) && (value != elementIndex);
        }

        /// <summary>
        /// Makes SDK filter operator object from UA filter operator, or returns a system exception if the operator cannot be converted.
        /// </summary>
        /// <param name="filterOperator">The filter operator to convert.</param>
        /// <param name="sdkFilterOperator">The resulting SDK object.</param>
        /// <returns>New exception instance, or null if the operator was converted.</returns>
        [CanBeNull]
        private static Exception MakeSdkFilterOperator(UAFilterOperator filterOperator, out FilterOperator sdkFilterOperator)
        {
            // Each UA operator maps one to one onto the SDK operator of the same name; an added UA
            // operator needs its own case or it falls to the default.
            switch (filterOperator)
            {
                case UAFilterOperator.And:
                    sdkFilterOperator = FilterOperator.And;
                    return null;
                case UAFilterOperator.Between:
                    sdkFilterOperator = FilterOperator.Between;
                    return null;
                case UAFilterOperator.BitwiseAnd:
                    sdkFilterOperator = FilterOperator.BitwiseAnd;
                    return null;
                case UAFilterOperator.BitwiseOr:
                    sdkFilterOperator = FilterOperator.BitwiseOr;
                    return null;
                case UAFilterOperator.Cast:
                    sdkFilterOperator = FilterOperator.Cast;
                    return null;
                case UAFilterOperator.Equals:
                    sdkFilterOperator = FilterOperator.Equals;
                    return null;
                case UAFilterOperator.GreaterThan:
                    sdkFilterOperator = FilterOperator.GreaterThan;
                    return null;
                case UAFilterOperator.GreaterThanOrEqual:
                    sdkFilterOperator = FilterOperator.GreaterThanOrEqual;
                    return null;
                case UAFilterOperator.InList:
                    sdkFilterOperator = FilterOperator.InList;
                    return null;
                case UAFilterOperator.InView:
                    sdkFilterOperator = FilterOperator.InView;
                    return null;
                case UAFilterOperator.IsNull:
                    sdkFilterOperator = FilterOperator.IsNull;
                    return null;
                case UAFilterOperator.LessThan:
                    sdkFilterOperator = FilterOperator.LessThan;
                    return null;
                case UAFilterOperator.LessThanOrEqual:
                    sdkFilterOperator = FilterOperator.LessThanOrEqual;
                    return null;
                case UAFilterOperator.Like:
                    sdkFilterOperator = FilterOperator.Like;
                    return null;
                case UAFilterOperator.Not:
                    sdkFilterOperator = FilterOperator.Not;
                    return null;
                case UAFilterOperator.OfType:
                    sdkFilterOperator = FilterOperator.OfType;
                    return null;
                case UAFilterOperator.Or:
                    sdkFilterOperator = FilterOperator.Or;
                    return null;
                case UAFilterOperator.RelatedTo:
                    sdkFilterOperator = FilterOperator.RelatedTo;
                    return null;
                default:
                    // The out value must be assigned on every path; -1 is no defined operator, and
                    // callers must check the returned exception before using it.
                    sdkFilterOperator = unchecked((FilterOperator)(-1));
                    return InternalError(
                            String.Format(CultureInfo.CurrentCulture,
                                Resource1.UAMonitoringEntry_InternalErrorText_UnrecognizedFilterOperator, filterOperator));
            }
        }

        /// <summary>
        /// Makes SDK WhereClause object.
        /// </summary>
        /// <param name="whereClause">Where clause item to convert.</param>
        /// <param name="clientSession">The client session.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        /// <returns>Where clause.</returns>
        [CanBeNull]
        private static ContentFilter MakeSdkWhereClause([CanBeNull] UAContentFilterElement whereClause,
            [NotNull] UAClientSession clientSession, [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(clientSession, "clientSession");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            // A where clause is always returned, even when none is given; a null whereClause
            // yields an empty content filter, not null.
            var sdkContentFilter = new ContentFilter();
            if (whereClause != null)
                whereClause.ToSdkContentFilterElement(sdkContentFilter, clientSession, updateContextItem);
            return sdkContentFilter;
        }

        /// <summary>
        /// Called when complete resolving select clause operand.
        /// </summary>
        /// <param name="valueResult">Value result.</param>
        /// <param name="sdkSimpleAttributeOperand">SDK simple attribute operand.</param>
        /// <param name="sdkSelectClauses">SDK select clauses collection.</param>
        /// <param name="selectClauseResult">Select clause operation result.</param>
        private static void OnCompleteResolveSelectClauseOperand(
            [NotNull] ValueResult<NodeId> valueResult, [NotNull] SimpleAttributeOperand sdkSimpleAttributeOperand,
            [NotNull] SimpleAttributeOperandCollection sdkSelectClauses, [NotNull] OperationResult selectClauseResult)
        {
            ContractUtils.RequiresNotNull(valueResult, "valueResult");
            ContractUtils.RequiresNotNull(sdkSimpleAttributeOperand, "sdkSimpleAttributeOperand");
            ContractUtils.RequiresNotNull(sdkSelectClauses, "sdkSelectClauses");
            ContractUtils.RequiresNotNull(selectClauseResult, "selectClauseResult");

            // Only resolved operands are added to the select clauses; a failed one is left out and
            // its error goes to selectClauseResult, so the select clauses can end up shorter than
            // requested.
            if (valueResult.Succeeded)
            {
                sdkSimpleAttributeOperand.TypeDefinitionId = valueResult.Value;
                sdkSelectClauses.Add(sdkSimpleAttributeOperand);
            }
            else
            {
                // The failure is recorded in the select clause result, not in the update context,
                // unlike the where clause callbacks.
                selectClauseResult.SetArray(valueResult);
            }
        }

        /// <summary>
        /// Called when complete resolving where clause operand.
        /// </summary>
        /// <param name="valueResult">Value result.</param>
        /// <param name="sdkAttributeOperand">SDK attribute operand.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        private static void OnCompleteResolveWhereClauseOperand([NotNull] ValueResult<NodeId> valueResult,
            [NotNull] AttributeOperand sdkAttributeOperand, [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(valueResult, "valueResult");
            ContractUtils.RequiresNotNull(sdkAttributeOperand, "sdkAttributeOperand");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            // Failure leaves TypeDefinitionId as it was and puts the error into the shared update
            // context result.
            if (valueResult.Succeeded)
                sdkAttributeOperand.TypeDefinitionId = valueResult.Value;
            else
                updateContextItem.Result.SetArray(valueResult);
        }

        /// <summary>
        /// Called when complete resolving where clause operand.
        /// </summary>
        /// <param name="valueResult">Value result.</param>
        /// <param name="sdkSimpleAttributeOperand">SDK simple attribute operand.</param>
        /// <param name="updateContextItem">UpdateContext item.</param>
        private static void OnCompleteResolveWhereClauseOperand([NotNull] ValueResult<NodeId> valueResult,
            [NotNull] SimpleAttributeOperand sdkSimpleAttributeOperand, [NotNull] UAUpdateContextItem updateContextItem)
        {
            ContractUtils.RequiresNotNull(valueResult, "valueResult");
            ContractUtils.RequiresNotNull(sdkSimpleAttributeOperand, "sdkSimpleAttributeOperand");
            ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

            // Same rule as the AttributeOperand overload: set the type definition on success,
            // record the error otherwise.
            if (valueResult.Succeeded)
                sdkSimpleAttributeOperand.TypeDefinitionId = valueResult.Value;
            else
                updateContextItem.Result.SetArray(valueResult);
        }


        /// <summary>
        /// Orders the SDK content filter element collection.
        /// </summary>
        /// <param name="sdkElements">Elements to order.</param>
        private static void OrderSdkContentFilterElementCollection([NotNull] ContentFilterElementCollection sdkElements)
        {
            ContractUtils.RequiresNotNull(sdkElements, "sdkElements");
            // Every element must have a first operand that is an ElementOperand pointing at
            // another in-range element; the loop casts without checking and relies on this.
            Contract.Requires(AreValidSdkElements(sdkElements, mustBeOrdered: false));
            Contract.Ensures(AreValidSdkElements(sdkElements, mustBeOrdered: true));

            // Elements at positions at or beyond unorderedCount are not examined again by the
            // inner scan.
            int unorderedCount = sdkElements.Count;

            // Worked case with first-operand indices [2, 0, 1]: position 0 holds 2, so positions 0
            // and 2 are swapped, giving [0, 0, 2]; position 1 then holds 0, so positions 1 and 0
            // are swapped, giving [0, 1, 2].
            while (unorderedCount > 0)
            {
                int index = 0;
                int previousSwappedIndex;

                do
                {
                    // Marks where this scan starts; if the scan then finds nothing to swap, index
                    // stays equal to it only when the scan had no positions left to check.
                    previousSwappedIndex = index;

                    // Enumerate elements of the collection, compare them with their index
                    for (; index < unorderedCount; index++)
                    {
                        ContentFilterElement sdkContentFilterElement = sdkElements[index];

                        // Determine whether this item needs to be swapped - i.e. whether it is ordered
                        if (!IsSdkContentFilterElementOrdered(index, sdkContentFilterElement))
                        {
                            // Get the operand of the element
                            ExtensionObject sdkFilterOperand = sdkContentFilterElement.FilterOperands[0];

                            // Get the element at the position where the examined element is pointing to
                            int operandValue = (int)((ElementOperand)sdkFilterOperand.Body).Index;

                            // Swap them
                            SwapSdkContentFilterElements(sdkElements, index, operandValue, unorderedCount);
                            // Leaving the for loop without incrementing makes the do-while scan
                            // resume at the same position, so the element swapped into it is
                            // checked again.
                            break;
                        }
                    }
                } while (index < unorderedCount);

                // Swapping pushed one element to the end of the list, so the size of the unordered part must be decreased
                unorderedCount--;

                // Terminate if no exchange was performed this time
                if (index == previousSwappedIndex)
                    break;
            }
        }

        /// <summary>
        /// Swaps the specified SDK content filter elements.
        /// </summary>
        /// <param name="sdkElements">The element collection.</param>
        /// <param name="index1">Index of the first element to swap.</param>
        /// <param name="index2">Index of the second element to swap.</param>
        /// <param name="unorderedCount">Number of elements in the unordered part of the collection.</param>
        private static void SwapSdkContentFilterElements([NotNull] ContentFilterElementCollection sdkElements,
            int index1, int index2, int unorderedCount)
        {
            ContractUtils.RequiresNotNull(sdkElements, "sdkElements");
            Contract.Requires((0 <= index1) && (index1 < sdkElements.Count));
            Contract.Requires((0 <= index2) && (index2 < sdkElements.Count));
            Contract.Requires((0 <= unorderedCount) && (unorderedCount <= sdkElements.Count));
            ContentFilterElement sdkContentFilterElement1 = sdkElements[index1];
            ContentFilterElement sdkContentFilterElement2 = sdkElements[index2];

            ((ElementOperand)sdkContentFilterElement1.FilterOperands[0].Body).Index = (uint)index2;
            ((ElementOperand)sdkContentFilterElement2.FilterOperands[0].Body).Index = (uint)index1;

            // The stored elements are exchanged after their operands are updated; the
            // unorderedCount argument is only checked by the contract and not used in the swap.
            sdkElements[index1] = sdkContentFilterElement2;
            sdkElements[index2] = sdkContentFilterElement1;
        }

        /// <summary>
        /// Determines whether <paramref name="sdkElements"/> are valid.
        /// </summary>
        /// <param name="sdkElements">The element collection.</param>
        /// <param name="mustBeOrdered">True if the specified <paramref name="sdkElements"/> must be ordered, False otherwise.</param>
        /// <returns>True if the specified <paramref name="sdkElements"/> are valid, false otherwise.</returns>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private static bool AreValidSdkElements([NotNull] ContentFilterElementCollection sdkElements,
            bool mustBeOrdered)
        {
            ContractUtils.RequiresNotNull(sdkElements, "sdkElements");
            int elementCount = sdkElements.Count;
            for (int elementIndex = 0; elementIndex < elementCount; elementIndex++)
            {
                ContentFilterElement sdkContentFilterElement = sdkElements[elementIndex];
                ExtensionObjectCollection sdkOperands = sdkContentFilterElement.FilterOperands;
                // An element with no operands makes the collection invalid, which also protects
                // the [0] access below and in IsSdkContentFilterElementOrdered.
                if (sdkOperands.Count < 1)
                    return false;

                ExtensionObject sdkOperand = sdkOperands[0];
                // The element count is taken once before the loop, so the range check uses the
                // size at entry.
                if (!IsValidSdkFilterOperand(sdkOperand, elementCount, elementIndex))
                    return false;

                // The order check is applied only when asked for; the validity check above is
                // always applied.
                if (mustBeOrdered && !IsSdkContentFilterElementOrdered(elementIndex, sdkContentFilterElement))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checked by Code Contracts after public members; these three properties must stay
        /// non-null for the object's lifetime.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(NodeDescriptor != null);
            Contract.Invariant(IndexRangeList != null);
            Contract.Invariant(MonitoringParameters != null);
            // ReSharper restore InvocationIsSkipped
        }
    }
}
