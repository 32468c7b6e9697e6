/*
 * Translates the client's Data Access browse, read, write and subscription requests into calls on
 * OPC .NET API server objects, and turns the answers back into result objects. Each browse or
 * operation method first checks its descriptors. It then opens a link from OpcServerCache inside a
 * using block, connects, converts the arguments and calls the server or OpcNetApiHelper, and maps
 * each answer back by array index. Any exception is caught and routed through
 * NetApiEasyClient.TryCheckException. Operation methods report failures as per-item results in
 * input order. Subscriptions are grouped per server descriptor in the Subscriptions dictionary,
 * which this class locks whenever it looks up or changes it, and work proceeds only while the
 * given set id matches ActiveSubscriptionSetId.
 */
namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
	using System.Xml.Serialization;

	using JetBrains.Annotations;

    using Opc;
    using Opc.Da;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
	using BriviNex.BaseLib.ComInterop;
	using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Navigation;
	using BriviNex.BaseLib.OperationModel;
	using BriviNex.BaseLib.Portable;
	using BriviNex.BaseLib.Utilities.Internal;
    using BriviNex.BaseLib.Runtime;
    using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
	using BriviNex.BaseLib.Xml;
	using BriviNex.EasyOpc.DataAccess;
	using BriviNex.EasyOpc.DataAccess.AddressSpace;
	using BriviNex.EasyOpc.DataAccess.OperationModel;
	using BriviNex.EasyOpc.Engine;
    using BriviNex.EasyOpc.Implementation.NetApi;
    using DANodeDescriptor = BriviNex.EasyOpc.DataAccess.DANodeDescriptor;
    using DAPropertyDescriptor = BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor;
	#endregion

	/// <summary>
	/// Implementation of the EasyOPC .NET API on top of the OPC .NET API.
	/// This particular class contains the Data Access-related parts.
	/// </summary>
	// ReSharper disable once InheritdocConsiderUsage
	/// <include file='EasyOpcImplementationDocumentation.xml' path='EasyOpcImplementationDocumentation/Class[@name="EasyToOpcNetApiDa"]/ClassBody/SubTypeForProgrammers/*' />
	internal class NetApiEasyToOpcNetApiDa :
        NetApiEasyToOpcNetApiWithSubscriptions<NetApiOpcDaServer, NetApiDaSubscriptions, EasyDAItemChangedEventArgs, EasyDAItemChangedEventHandler>
    {
		/// <summary>
		/// Error code handed to every argument and result conversion of the read path, and to the
		/// fallback results built when the whole read fails.
		/// </summary>
		private const int ReadMultipleItemsFromOneServerOperationCode = -1;

		/// <summary>
		/// Same role as the read code, for the multiple-property read path.
		/// </summary>
		private const int GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode = -1;

		/// <summary>
		/// Same role, for writes that carry value, timestamp and quality.
		/// </summary>
		private const int WriteMultipleItemsFromOneServerOperationErrorCode = -1;

		/// <summary>
		/// Same role, for writes that carry a bare value.
		/// </summary>
		private const int WriteMultipleItemValuesFromOneServerOperationErrorCode = -1;

		/// <summary>
		/// Internal rather than private, so other types in the assembly can refer to it; this class
		/// does not use it itself.
		/// </summary>
		internal const int SubscriptionOperationErrorCode = -1;

		/// <summary>
		/// Static constructor. Sets certain static parameters of the base class.
		/// </summary>
		// ReSharper disable once InheritdocConsiderUsage
		[SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline",
			Justification = "Explicit precedence to other settings.")]
		static NetApiEasyToOpcNetApiDa()
		{
			// A static constructor runs once, before the first instance is created or a static
			// member is used, so these base-class static lists are set before any server link is
			// created through this type.
			Schemes = new[] { "opc.xmlda", "dcom", "opcda", "http", "opc.xmlda", "opcbatch", "opcdx", "opchda" };
			PatchSchemes = new[] { "http", "opcda", "opcda", "http", "http", "opcbatch", "opcdx", "opchda" };
		}

		#region Lifetime management
		/// <summary>
		/// Constructor.
		/// </summary>
        /// <include file='EasyOpcImplementationDocumentation.xml' path='EasyOpcImplementationDocumentation/Class[@name="EasyToOpcNetApiDa"]/ClassBody/SubTypeForProgrammers/*' />
        public NetApiEasyToOpcNetApiDa([NotNull] NetApiEasyDAClient netApiEasyDaClient, [NotNull] NetApiSubscriptionHandleManager<NetApiDaSubscriptions> subscriptionHandleManager)
            : base(Check.PassThroughNonNull(netApiEasyDaClient, nameof(netApiEasyDaClient)),
                Check.PassThroughNonNull(subscriptionHandleManager, nameof(subscriptionHandleManager)))
        {
		}
		#endregion
		#region Address Space

        /// <summary>
        /// Returns the access paths the server reports for one node. When nothing is returned, or
        /// an error is left after TryCheckException, it returns an empty array. The server
        /// descriptor is checked before the node descriptor, and the ?? chain makes the first
        /// failing check win. No connection is attempted unless both checks pass.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public string[] BrowseAccessPath([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Declarations
            string[] result = null;
            // Set by each step in turn; a later step runs only while it is still null, so it ends
            // up holding the first failure.
            Exception exception;

            try
            {
                // Check server descriptor
                exception = NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor)
                    // Check node descriptor
                    ?? NetApiEasyDAClient.TryCheckNodeDescriptor(nodeDescriptor, false);
                if (exception == null)
                {
                    // The link comes from OpcServerCache and is disposed when the block ends,
                    // whether the browse succeeded or not.
                    using (NetApiOpcServerLink<NetApiOpcDaServer> link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
                    {
                        // Connect
                        link.Server.Connect(out exception);
                        if (exception == null)
                        {
                            // Browse access path
                            ItemIdentifier identifier = ToItemIdentifier(nodeDescriptor, serverDescriptor.Technology);
                            // ToItemIdentifier picks AccessPath or NodePath depending on the
                            // technology, so the server descriptor's technology must be passed
                            // along.
                            result = link.Server.BrowseAccessPath(identifier, out exception);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the checks, the connection or the server call all end up here
                // and take the same route as reported failures.
                exception = e;
            }

            // Passed true, like the other browse methods; the operation methods pass false and
            // then turn the exception into per-item results.
            NetApiEasyClient.TryCheckException(exception, true);
            // Null-coalescing keeps the NotNull promise: after an error or a null server answer,
            // the caller gets an empty array.
            return result ?? Array.Empty<string>();
        }

        /// <summary>
        /// Lists COM Data Access servers found at location, asking for the DA 3.0, 2.0 and 1.0
        /// specifications with the client's connect parameters.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public ServerElementCollection BrowseComServers(
			[NotNull, ValueDomain(typeof(BriviNex.BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string
				location)
        {
	        if (!RuntimeInformationUtilities.OSPlatformIsWindows)
				// Browsing Windows COM servers is only possible on Windows OS, just return empty collection on other platforms.
		        return new ServerElementCollection();

            Exception exception;
            // Delegates to the static helper of the generic base type; failures come back through
            // the out parameter.
            ServerElementCollection result = NetApiEasyToOpcNetApi<NetApiOpcDaServer>.BrowseComServers(location,
	            new Specification[] { Specification.COM_DA_30, Specification.COM_DA_20, Specification.COM_DA_10 },
	            NetApiEasyClient.EasyClientConnectDataParameters, out exception);

            // A failure goes through the same check as in the other browse methods, and the
            // collection is returned as the helper produced it.
            NetApiEasyClient.TryCheckException(exception, true);
            return result;
        }

        /// <summary>
        /// Returns the children of a node. Elements are keyed by name, so a branch and an item that
        /// share a name become one merged element. Browse parameters become server filters, and
        /// access-right and data-type filters are also checked on each returned element. When both
        /// branches and leaves are requested, the server is browsed twice, branches first, then
        /// items. Each pass follows continuation points until the server returns no position.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull] DABrowseParameters browseParameters)
        {
            // Created up front so that early exits (NoBrowse, errors) return an empty collection
            // rather than null.
            DANodeElementCollection resultElements = new DANodeElementCollection();
            Exception exception;

            try
            {
	            // Check server descriptor and node descriptor.
	            exception = NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor)
	                ?? NetApiEasyDAClient.TryCheckNodeDescriptor(parentNodeDescriptor, true);

                if (exception == null)
                {
                    // Convert easy browse parameters to filters
                    BrowseFilters filters = ToDaBrowseFilters(browseParameters, out var noBrowse, out var postFiltering);
                    // NoBrowse returns the empty collection without opening a link or connecting.
                    if (noBrowse)
	                    return resultElements;

                    // Opened only after the filters are built, so NoBrowse and the Flat filter
                    // never cause a connection.
                    using (NetApiOpcServerLink<NetApiOpcDaServer> link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
                    {
	                    // Connect
	                    link.Server.Connect(out exception);
	                    if (exception == null)
	                    {
		                    // Browse
		                    ItemIdentifier itemIdentifier = ToItemIdentifier(parentNodeDescriptor, serverDescriptor.Technology);

		                    // Two-step browsing required if both Branch and Item have to be returned.
		                    bool twoStepBrowsingNeeded = false;
		                    // Example: a request for all elements sets the filter to branch here.
		                    // After the first pass it is switched to item, and after the second
		                    // pass the flag is cleared, so the loop runs exactly twice. Any other
		                    // filter value gives one pass.
		                    if (filters.BrowseFilter == browseFilter.all)
		                    {
			                    twoStepBrowsingNeeded = true;
			                    filters.BrowseFilter = browseFilter.branch;
		                    }

		                    // Repeats while no error occurred and a second pass is still pending.
		                    do
		                    {
			                    BrowsePosition position;
			                    // position is non-null when the server has more elements to hand
			                    // out for this pass.
			                    BrowseElement[] elements = link.Server.Browse(itemIdentifier, filters, out position, out exception);
			                    // An error on the first page ends both passes; elements gathered
			                    // in an earlier pass stay in the result.
			                    if (exception != null)
				                    break;
			                    // Consumes one page per turn: it processes the elements, then
			                    // fetches the next page with the continuation point until none is
			                    // left or an error occurs.
			                    for (; ; )
			                    {
				                    if (elements != null)
				                    {
					                    foreach (BrowseElement element in elements)
					                    {
						                    // Null entries in a page are skipped rather than
						                    // converted.
						                    if (element == null)
							                    continue;

						                    // Runs only when ToDaBrowseFilters asked for
						                    // properties; elements lacking the requested
						                    // properties are dropped by PostFiltering.
						                    if (postFiltering && !PostFiltering(element, browseParameters))
							                    continue;

						                    BrowsePath basePath = parentNodeDescriptor.BrowsePath;
						                    // The flags follow the current filter: a branch pass
						                    // marks elements as branch only, an item pass as leaf
						                    // only, and a single pass with neither filter marks
						                    // them as both.
						                    DANodeElement opcOnly = ToDANodeElement(element, basePath, link.Server.Technology,
							                    // Note: The following heuristic is not quite
							                    // correct.  To take only the one at the time.
							                    // BrowseFilter.Branch | BrowseFilter.Item is supposed
							                    // to return just leaves actually.
							                    filters.BrowseFilter != browseFilter.item,
							                    filters.BrowseFilter != browseFilter.branch);

						                    // Names are the merge key, so a name that repeats
						                    // across passes or pages yields one element whose
						                    // flags and ids are combined.
						                    string name = opcOnly.Name;
						                    // If there is already a different leaf with the same name
						                    // (such as an item with the same name as a branch, when using DA API),
						                    // merge the results
						                    if (resultElements.Contains(name))
							                    MergeNodeElement(resultElements[name], opcOnly);
						                    else
							                    resultElements.Add(opcOnly);
					                    }
				                    }

				                    // Get more if available.
				                    if (position == null)
					                    break;
				                    // BrowseNext takes the position by ref so it can be replaced;
				                    // the loop relies on it becoming null to stop.
				                    elements = link.Server.BrowseNext(ref position, out exception);
				                    if (exception != null)
					                    break;
			                    }

			                    // Second step browsing
			                    if (twoStepBrowsingNeeded)
			                    {
				                    // After the branch pass, switch to items and loop again; after
				                    // the item pass, clear the flag so the do loop ends.
				                    if (filters.BrowseFilter == browseFilter.branch)
				                    {
					                    filters.BrowseFilter = browseFilter.item;
				                    }
				                    else
				                    {
					                    twoStepBrowsingNeeded = false;
				                    }
			                    }
		                    } while (exception == null && twoStepBrowsingNeeded);
	                    }
                    }
                }
            }
            catch (Exception e)
            {
	            // Also catches the NotSupportedException thrown by ToDaBrowseFilters for the Flat
	            // filter.
	            exception = e;
            }

            NetApiEasyClient.TryCheckException(exception, true);
            // Returned even after an error, so it may hold elements gathered before the failure if
            // TryCheckException returns.
            return resultElements;
        }

        /// <summary>
        /// Lists the properties the server reports for one node. The server must answer with
        /// exactly one property collection for the one requested identifier. A different count, a
        /// null answer or a failed collection result becomes the error, and then no element is
        /// added.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            DAPropertyElementCollection result = new DAPropertyElementCollection();
            Exception exception;

            try
            {
                // Check server descriptor
                exception = NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor)
                    // Check node descriptor
                    ?? NetApiEasyDAClient.TryCheckNodeDescriptor(nodeDescriptor, false);

                if (exception == null)
                {
                    using (NetApiOpcServerLink<NetApiOpcDaServer> link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
                    {
                        // Connect
                        link.Server.Connect(out exception);
                        if (exception == null)
                        {
                            // Get properties
                            ItemIdentifier itemIdentifier = ToItemIdentifier(nodeDescriptor, serverDescriptor.Technology);
                            // One identifier goes in, so exactly one collection is expected back.
                            ItemPropertyCollection[] properties = link.Server.GetProperties(
                                new[] { itemIdentifier }, null, false, out exception);

                            if (exception == null)
                            {
                                // Stays false unless the collection was processed, so a null
                                // answer at either level falls through to the unset-result error
                                // below.
                                bool success = false;

                                if (properties != null)
                                {
                                    if (properties.Length != 1)
                                        exception = new NetApiException(Resource1.OpcNetApiHelper_GetProperties_ReturnsBadCountOfItems_Text).SetErrorId("BriviNex.{195BAAB8}");
                                    else
                                    {
                                        ItemPropertyCollection properties0 = properties[0];
                                        if (properties0 != null)
                                        {
                                            // The collection carries its own result id;
                                            // ToOperationResult turns a failed id into a
                                            // NetApiResultException.
                                            OperationResult operationResult = ToOperationResult(properties0, null, null, 0, false);
                                            if (operationResult.Exception != null)
                                                exception = operationResult.Exception;
                                            else
                                            {
                                                foreach (ItemProperty itemProperty in properties0)
                                                {
                                                    if (itemProperty == null)
                                                        continue;

                                                    // Null properties in the collection are skipped;
                                                    // each other one is converted by
                                                    // ToDAPropertyElement.
                                                    result.WeakAdd(ToDAPropertyElement(itemProperty));
                                                }

                                                success = true;
                                            }
                                        }
                                    }
                                }

                                // Example: properties is null, so success stays false and
                                // exception stays null; ToOperationResult with a null result then
                                // gives the NetApiException for an unset result.
                                if (!success && exception == null)
                                    exception = ToOperationResult(null, null, null, 0, false).Exception;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }

            NetApiEasyClient.TryCheckException(exception, true);
            return result;
        }
        #endregion

        #region Operations

        /// <summary>
        /// Reads several items from one server in a single call and returns one DAVtqResult per
        /// argument, in input order. Items whose own server or node descriptor fails its check are
        /// flagged before the read. If the server as a whole cannot be reached, every argument gets
        /// the same failure result.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public DAVtqResult[] ReadMultipleItemsFromOneServer([NotNull] [ItemNotNull] DAReadItemArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
		{
            Exception exception;

            try
            {
                // The allowed-mode check comes first, then the server descriptor; either failure
                // skips the connection.
                exception = NetApiEasyClient.TryCheckAllowedMode() ??
                    NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor);

				if (exception == null)
				{
					using (var link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
					{
						// Connect
						link.Server.Connect(out exception);
						if (exception == null)
						{
							// Get arguments
							NetApiItemArguments[] netApiArgumentsArray =
								ToOpcItemArguments(argumentsArray, serverDescriptor, ReadMultipleItemsFromOneServerOperationCode);

							// Read
							OpcNetApiHelper.ReadMultipleItemsFromOneServer(link.Server, netApiArgumentsArray, false,
								ReadMultipleItemsFromOneServerOperationCode);

							// Get results
							int length = argumentsArray.Length;
							// Sized from the input and indexed in step with netApiArgumentsArray,
							// which ToOpcItemArguments built one for one.
							DAVtqResult[] resultsArray = new DAVtqResult[length];
							for (int i = 0; i < length; i++)
							{
								NetApiItemArguments netApiArguments = netApiArgumentsArray[i];
								// ToDAVtqResult turns a successful result without a value into an
								// item-not-returned failure, and a missing quality into a failure.
								resultsArray[i] = ToDAVtqResult(netApiArguments.State, netApiArguments.ItemValue,
									netApiArguments.Result(ReadMultipleItemsFromOneServerOperationCode), ReadMultipleItemsFromOneServerOperationCode,
									link.Server.Technology);
							}

							// The only successful exit; every other path reaches the fallback
							// below with exception set.
							return resultsArray;
						}
					}
				}
            }
            catch (Exception e)
            {
                exception = e;
            }

            NetApiEasyClient.TryCheckException(exception, false);
            // Reaching here means exception is set, since each success path returns inside the
            // using block; every argument gets a failure result carrying its own State.
            return GetDAVtqResultWithException(argumentsArray, exception, ReadMultipleItemsFromOneServerOperationCode);
        }

        /// <summary>
        /// Builds one failed ValueResult per argument, each with that argument's State and the same
        /// exception. It is used when a whole property read fails before per-item results exist.
        /// Being generic, it can answer any OperationArguments array this way, and an empty array
        /// gives an empty result.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public ValueResult[] GetValueResultWithException<TArguments>([NotNull] [ItemNotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            int length = argumentsArray.Length;
            ValueResult[] resultsArray = new ValueResult[length];
            for (int i = 0; i < length; i++)
            {
                TArguments arguments = argumentsArray[i];
                // With e set, ToOperationResult returns OperationResult(state, e) without looking
                // at any result object.
                resultsArray[i] = ToValueResult(arguments.State, null, ToOperationResult(null, arguments.State, exception, exceptionErrorCode, false),
                    exceptionErrorCode, false);
            }
            return resultsArray;
        }

        /// <summary>
        /// Same shape as GetValueResultWithException, but the results are plain OperationResults;
        /// both write methods use it.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public OperationResult[] GetOperationResultWithException<TArguments>([NotNull] [ItemNotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode)
            where TArguments : OperationArguments
        {
            int length = argumentsArray.Length;
            OperationResult[] resultsArray = new OperationResult[length];
            for (int i = 0; i < length; i++)
            {
                TArguments arguments = argumentsArray[i];
                resultsArray[i] = ToOperationResult(null, arguments.State, exception, exceptionErrorCode, false);
            }
            return resultsArray;
        }

        /// <summary>
        /// Same per-argument failure shape for reads. OpcTechnologies.Default is passed because no
        /// item value is given, and ToDAVtqResult reads the technology only when it converts one.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public DAVtqResult[] GetDAVtqResultWithException<TArguments>([NotNull] [ItemNotNull] TArguments[] argumentsArray, [NotNull] Exception exception, int exceptionErrorCode) where TArguments : OperationArguments
        {
            int length = argumentsArray.Length;
            DAVtqResult[] resultsArray = new DAVtqResult[length];
            for (int i = 0; i < length; i++)
            {
                TArguments arguments = argumentsArray[i];
                resultsArray[i] = ToDAVtqResult(arguments.State, null, ToOperationResult(null, arguments.State, exception, exceptionErrorCode, false),
                    exceptionErrorCode, OpcTechnologies.Default);
            }
            return resultsArray;
        }

        /// <summary>
        /// Reads several property values from the server named by the key and returns one
        /// ValueResult per argument, in input order. Arguments that fail their own checks are
        /// flagged before the call. A server-level failure fills every slot with the same error.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public ValueResult[] GetMultiplePropertyValuesFromOneServerForMultipleProperties([NotNull] [ItemNotNull] DAPropertyArguments[] argumentsArray, [NotNull] NetApiMultiplePropertiesKey multipleProperties)
		{
            Exception exception;

            try
            {
                exception = NetApiEasyClient.TryCheckServerDescriptor(multipleProperties.ServerDescriptor);
                if (exception == null)
                {
                    using (var link = OpcServerCache.CreateOpcServerLink(multipleProperties.ServerDescriptor, NetApiEasyClient))
                    {
                        // Connect
                        link.Server.Connect(out exception);
                        if (exception == null)
                        {
                            // Get arguments
                            NetApiPropertyArguments[] netApiArgumentsArray =
                                ToOpcPropertyArguments(argumentsArray, multipleProperties.ServerDescriptor, GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode);

                            // Use common helper method
                            OpcNetApiHelper.GetMultiplePropertyValuesFromOneServer(link.Server, netApiArgumentsArray,
                                GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode);
                            // Indexed in step with netApiArgumentsArray, which
                            // ToOpcPropertyArguments built one for one.
                            ValueResult[] resultsArray = new ValueResult[argumentsArray.Length];
                            for (int i = 0; i < argumentsArray.Length; i++)
                            {
                                NetApiPropertyArguments netApiArguments = netApiArgumentsArray[i];
                                // The last argument marks DATATYPE reads, so an empty value from
                                // the server comes back as the VT_EMPTY code instead of null (see
                                // ToDAValue).
                                resultsArray[i] = ToValueResult(netApiArguments.State, netApiArguments.ItemValue,
                                    netApiArguments.Result(GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode),
                                    GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode,
                                    (netApiArguments.PropertyID == Property.DATATYPE));
                            }
                            return resultsArray;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }

            NetApiEasyClient.TryCheckException(exception, false);
            // As in the item read, this is reached only with exception set, and each argument gets
            // its own failed ValueResult.
            return GetValueResultWithException(argumentsArray, exception,
                GetMultiplePropertyValuesFromOneServerForMultiplePropertiesOperationErrorCode);
        }

        /// <summary>
        /// Writes value, timestamp and quality for several items on one server and returns one
        /// OperationResult per argument, in input order. Per-item descriptor failures are set
        /// before the write. Failed checks, a failed connection or an exception at server level
        /// give every argument the same failure.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public OperationResult[] WriteMultipleItemsFromOneServer([NotNull] [ItemNotNull] DAItemVtqArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
		{
            Exception exception;

            try
            {
                exception = NetApiEasyClient.TryCheckAllowedMode() ??
                    NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor);

	            if (exception == null)
	            {
		            using (var link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
		            {
			            // Connect
			            link.Server.Connect(out exception);
			            if (exception == null)
			            {
				            // Get arguments
				            NetApiItemArguments[] netApiArgumentsArray =
					            ToOpcItemArguments(argumentsArray, serverDescriptor, WriteMultipleItemsFromOneServerOperationErrorCode);
				            // The helper gets only the argument objects; each outcome is read back
				            // from them afterwards with Result.
				            OpcNetApiHelper.WriteMultipleItemsFromOneServer(link.Server, netApiArgumentsArray,
					            WriteMultipleItemsFromOneServerOperationErrorCode);
				            OperationResult[] resultsArray = new OperationResult[argumentsArray.Length];
				            for (int i = 0; i < argumentsArray.Length; i++)
				            {
					            NetApiItemArguments netApiArguments = netApiArgumentsArray[i];
					            resultsArray[i] = netApiArguments.Result(WriteMultipleItemsFromOneServerOperationErrorCode);
				            }

				            return resultsArray;
			            }
		            }
	            }
            }
            catch (Exception e)
            {
                exception = e;
            }

            NetApiEasyClient.TryCheckException(exception, false);
            return GetOperationResultWithException(argumentsArray, exception, WriteMultipleItemsFromOneServerOperationErrorCode);
        }

        /// <summary>
        /// Same flow as WriteMultipleItemsFromOneServer, but each argument carries only a value, so
        /// ToOpcItemArguments uses the value-only constructor; the same helper call performs the
        /// write.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public OperationResult[] WriteMultipleItemValuesFromOneServer([NotNull] [ItemNotNull] DAItemValueArguments[] argumentsArray, [NotNull] ServerDescriptor serverDescriptor)
		{
            Exception exception;

            try
            {
	            exception = NetApiEasyClient.TryCheckAllowedMode() ??
                    NetApiEasyClient.TryCheckServerDescriptor(serverDescriptor);

	            if (exception == null)
	            {
		            using (var link = OpcServerCache.CreateOpcServerLink(serverDescriptor, NetApiEasyClient))
		            {
			            // Connect
			            link.Server.Connect(out exception);
			            if (exception == null)
			            {
				            // Get arguments
				            NetApiItemArguments[] netApiArgumentsArray =
					            ToOpcItemArguments(argumentsArray, serverDescriptor, WriteMultipleItemValuesFromOneServerOperationErrorCode);
				            OpcNetApiHelper.WriteMultipleItemsFromOneServer(link.Server, netApiArgumentsArray,
					            WriteMultipleItemValuesFromOneServerOperationErrorCode);
				            int length = argumentsArray.Length;
				            OperationResult[] resultsArray = new OperationResult[length];
				            for (int i = 0; i < length; i++)
				            {
					            NetApiItemArguments netApiArguments = netApiArgumentsArray[i];
					            resultsArray[i] = netApiArguments.Result(WriteMultipleItemValuesFromOneServerOperationErrorCode);
				            }

				            return resultsArray;
			            }
		            }
	            }
            }
            catch (Exception e)
            {
                exception = e;
            }

            NetApiEasyClient.TryCheckException(exception, false);
            return GetOperationResultWithException(argumentsArray, exception, WriteMultipleItemValuesFromOneServerOperationErrorCode);
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Adds item subscriptions for one server to the subscriptions object kept for that server
        /// descriptor, creating the object if needed. Each pair's key is the client handle of the
        /// item. Work stops when this object is disposing or when the given set is no longer
        /// active. If the set turns inactive during the call, the subscriptions object just used is
        /// removed again.
        /// </summary>
        public void SubscribeMultipleItemsFromOneServer([NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] itemSubscriptionHandleArgumentsArray,
            [NotNull] ServerDescriptor serverDescriptor, Guid subscriptionSetId)
        {
            // Quit if this object has already been disposed of (or started being disposed of)
            if (Disposing || Disposed)
                return;

            // Do not proceed if the requested subscription set is no longer active.
            if (ActiveSubscriptionSetId != subscriptionSetId)
                return;

            // Declarations
            ServerDescriptor actualServerDescriptor = new ServerDescriptor(serverDescriptor);

            // A server-level failure, if any, is kept and later attached to every item, which are
            // then marked PermanentErrorToEvent.
            Exception permanentException = NetApiEasyClient.TryCheckException(NetApiEasyClient.TryCheckServerDescriptor(actualServerDescriptor), false);

            // Retry up to three times if the subscription gets canceled while the items are being added
            NetApiDaSubscriptions subscriptions;
            // Example: the counter becomes 2, 1 and 0 on successive passes, and the loop needs it
            // above 0 to repeat, so AddObjects runs at most three times.
            int tryCounter = 3;
            bool subscriptionCanceled;
            do
            {
                tryCounter--;

                // Obtain the existing or create a new subscriptions object
                lock (Subscriptions)
                {
                    // Quit if this object has already been disposed of
                    if (Disposing || Disposed)
                        return;

                    if (permanentException != null)
                    {
                        // If there is an exception at the server level, use a different subscription set (different opc server). To do that, use another server descriptor.
                        // Using ServerDescriptor.Null makes sure that the subscriptions will end up within the set associated with the Null server descriptor. 
                        actualServerDescriptor = ServerDescriptor.Null;
                    }

                    // Lookup and insertion share one lock region, so concurrent subscribe calls
                    // here for the same descriptor end up with one object.
                    if (!Subscriptions.TryGetValue(actualServerDescriptor, out subscriptions))
                    {
                        // The new object receives the current set id and OnSubscriptionCanceled as
                        // its cancellation callback.
                        subscriptions = new NetApiDaSubscriptions(subscriptionSetId,
                            actualServerDescriptor, NetApiEasyClient, SubscriptionHandleManager, OpcServerCache,
                            OnSubscriptionCanceled);
                        Subscriptions.Add(actualServerDescriptor, subscriptions);
                    }
                }

                // Add the item subscriptions to the object.
                // If for some reason the object had to be canceled, retry the operation for a few times.
                subscriptions.AddObjects(ToOpcItemSubscriptionItemArguments(itemSubscriptionHandleArgumentsArray, actualServerDescriptor, permanentException), out subscriptionCanceled);
                // A canceled object is handed to OnSubscriptionCanceled before retrying; the next
                // pass looks up the dictionary again under the lock.
                if (subscriptionCanceled)
                    OnSubscriptionCanceled(subscriptions);

            } while (subscriptionCanceled && ActiveSubscriptionSetId == subscriptionSetId && tryCounter > 0);

			// If the subscription set became inactive while we were running, perform an unsubscribe operation. Otherwise we are done.
			if (ActiveSubscriptionSetId != subscriptionSetId)
				UnsubscribeAllItems(subscriptions.SubscriptionId);
		}

        /// <summary>
        /// Unsubscribe items.
        /// </summary>
        /// <param name="handles">Native DA subscription handles.</param>
        /// <param name="subscription">The subscription.</param>
        public void UnsubscribeMultipleItems([NotNull] int[] handles, [NotNull] NetApiDaSubscriptions subscription)
        {
            // Quit if the subscriptions are not in the active set
            if (!IsInActiveSet(subscription))
            {
                // Remove the entire subscription set
                UnsubscribeAllObjects(subscription);
                return;
            }

            // Reached only for an active set; the handles are removed from this subscription
            // object alone.
            subscription.RemoveObjects(handles);
        }


        /// <summary>
        /// Applies new group parameters to existing item subscriptions. A subscription outside the
        /// active set is removed completely instead of being changed, and an empty argument array
        /// changes nothing.
        /// </summary>
        public void ChangeMultipleItemSubscriptions([NotNull] [ItemNotNull] DAHandleGroupArguments[] argumentsArray, [NotNull] NetApiDaSubscriptions subscription)
        {
            // Quit if the subscriptions are not in the active set
            if (!IsInActiveSet(subscription))
            {
                // Remove the entire subscription set
                UnsubscribeAllObjects(subscription);
                return;
            }

            if (argumentsArray.Any())
            {
                // Deep-clone the input array
                DAHandleGroupArguments[] deepClonedArray = new DAHandleGroupArguments[argumentsArray.Length];
                // Each argument goes through the DAHandleGroupArguments constructor, so
                // ModifyItems receives new objects rather than the caller's instances.
                for (int a = 0; a < argumentsArray.Length; a++)
                    deepClonedArray[a] = new DAHandleGroupArguments(argumentsArray[a]);
                subscription.ModifyItems(deepClonedArray);
            }
        }


        /// <summary>
        /// Returns the item subscription arguments as known to the subscription, or null if the subscription is not in the active set.
        /// </summary>
        [CanBeNull]
        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle, [NotNull] NetApiDaSubscriptions subscription)
        {
            return IsInActiveSet(subscription) ? subscription.GetObjectSubscriptionArguments(handle) : null;
        }


		#endregion

        /// <summary>
        /// Removes the whole subscriptions object whose SubscriptionId matches. The disposal check
        /// is repeated inside the lock because disposal can begin between the first check and
        /// taking the lock. An unknown id does nothing.
        /// </summary>
        public void UnsubscribeAllItems(Guid subscriptionId)
        {
            // Quit if this object has already been disposed of (or started being disposed of)
            if (Disposing || Disposed)
                return;

            // Lock access to the dictionary, as we are about to look up in it
            lock (Subscriptions)
            {
                // Quit if this object has already been disposed of (or started being disposed of)
                if (Disposing || Disposed)
                    return;

				// A linear search over the values, since the dictionary is keyed by server
				// descriptor, not by id; null values are skipped.
				NetApiDaSubscriptions subscriptions = Subscriptions.Values.FirstOrDefault(subscription =>
					subscription != null && subscription.SubscriptionId == subscriptionId);
				if (subscriptions == null)
					return;

				UnsubscribeAllObjects(subscriptions);
            }
        }

		#region Value Conversion

        /// <summary>
        /// Returns whether your logic should consider such quality code as a "good" quality.
        /// </summary>
        public static bool IsGoodQuality(Quality quality)
		{
			if (quality.QualityBits == qualityBits.good)
				return true;
			if (quality.QualityBits == qualityBits.goodLocalOverride)
				return true;

			// Every other quality bit pattern counts as not good.
			return false;
		}

        public static bool SetGroupParameters([NotNull] DAGroupParameters groupParameters, [NotNull] Item item)
        {
            return false;
        }

        public static int SetItemParameters([NotNull] Item item, [NotNull] DAGroupParameters groupParameters)
        {
            /* The current implementation sets no parameters. */
            return 0;
        }

        /// <summary>
        /// Sets Opc Item Value
        /// </summary>
        /// <param name="itemValue">The item value to set.</param>
        /// <param name="vtq">The value, timestamp and quality.</param>
        public static void SetItemValueByDAVtq([NotNull] ItemValue itemValue, [NotNull] DAVtq vtq)
		{
			// Goes through ToNetApiValue, which converts with DateTimeKind.Local, before being
			// stored.
			itemValue.Value = ToNetApiValue(vtq.Value);
			// Construct a Quality
			itemValue.Quality = new Quality((short)vtq.Quality.InternalValue);
			// The specified flags are set so that quality and timestamp go with the value;
			// SetItemValueByValue clears them instead.
			itemValue.QualitySpecified = true;
			// Timestamp should be UTC
			itemValue.Timestamp = vtq.Timestamp.ToUniversalTime(DateTimeKind.Utc, true);
			itemValue.TimestampSpecified = true;
		}

        /// <summary>
        /// Sets Opc Item Value
        /// </summary>
        /// <param name="itemValue">The item value to set.</param>
        public static void SetItemValueByValue([NotNull] ItemValue itemValue, [CanBeNull] object netApiValue)
		{
			// Stored as given, without passing through ToNetApiValue.
			itemValue.Value = netApiValue;
			// Both flags are cleared so that only the value is marked as present.
			itemValue.QualitySpecified = false;
			itemValue.TimestampSpecified = false;
		}

        /// <summary>
        /// Converts a value to DA value.
        /// </summary>
        /// <param name="value">The input value.</param>
        /// <param name="isDataType">Whether it the value is of data type. Required specifically for the case of an empty VARTYPE_ARRAY.</param>
        /// <returns>Converted value.</returns>
        [CanBeNull]
        public static object ToDAValue([CanBeNull] object value, bool isDataType)
		{
			if (value == null)
			{
				// Special case: When returning empty VARTYPE_ARRAY, COM DA server translates it into VT_EMPTY, and the resulting NULL value cannot be resolved as a data type.
				// In this case, return VT_EMPTY as the data type code.
				if (isDataType)
					return (short)0;
				else
					return null;
			}

			// The type is also compared by full name, because the class of a runtime type object
			// is System.RuntimeType rather than Type itself.
			Type valueType = value.GetType();
			if (valueType == typeof(Type) || string.Equals(valueType.FullName, "System.RuntimeType", StringComparison.Ordinal))
				// Special case - convert .NET Type to a number
				return (short)ToVarType(value as Type).InternalValue;
			if (valueType == typeof(Quality))
				// Special case - convert Quality to a value processed by DA API
				return ((Quality)value).GetCode();
			if (valueType == typeof(accessRights))
				// Special case - convert accessRights to a value processed by DA API
				return (int)value;
			if (valueType == typeof(euType))
				// Special case - convert euType to a value processed by DA API
				return (int)value;
			// All other cases passed to code in BaseLib that converts the value.
#pragma warning disable 618
			return ObjectUtilities.ToUniversalDateTime(value, DateTimeKind.Utc, true);
#pragma warning restore 618
		}

        /// <summary>
        /// Converts the result of an OPC operation to a .NET result object.
        /// </summary>
        /// <param name="state">The state object.</param>
        /// <param name="itemValueResult">The base item value.</param>
        /// <param name="operationErrorCode">The error code of the operation.</param>
        /// <param name="technology">OPC technology.</param>
        [NotNull]
        public static DAVtqResult ToDAVtqResult([CanBeNull] object state, [CanBeNull] ItemValueResult itemValueResult, int operationErrorCode, OpcTechnologies technology)
		{
			// First, convert the result to see if it succeeded.
			OperationResult result = ToOperationResult(itemValueResult, state, null, operationErrorCode, false);
			if (result.Succeeded)
			{
				// The result succeeded as far as the underlying Netapi layer is concerned.
				try
				{
					// ToDAVtq throws InvalidCastException when quality is missing (except for
					// DARecoveMT), and the catch below turns it into a failure result.
					return new DAVtqResult(state, result.Exception, itemValueResult == null ? null : ToDAVtq(itemValueResult, technology));
				}
				catch (InvalidCastException e)
				{
                    result = ToOperationResult(null, state, e, operationErrorCode, false);
				}
			}
			// Just return a value with exception
			return new DAVtqResult(state, result.Exception);
		}


        /// <summary>
        /// Creates an OPC item from a node descriptor.
        /// </summary>
        /// <param name="nodeDescriptor">The base element</param>
        /// <param name="technology">Version of the OPC</param>
        /// <param name="groupParameters">Group parameters.</param>
        [NotNull]
        public static Item ToItem([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, [NotNull] DAGroupParameters groupParameters)
		{
			// The path part of the identifier depends on the technology; see ToItemIdentifier.
			Item item = new Item(ToItemIdentifier(nodeDescriptor, technology));
			SetItemParameters(item, groupParameters);

			return item;
		}

        /// <summary>
        /// Builds the server-side identifier for a node. For item descriptors under DAAutomation
        /// the access path fills the path part; in all other cases the node path does. A null path
        /// becomes an empty string, and the browse path is cloned rather than shared, with null
        /// staying null.
        /// </summary>
        [NotNull]
        public static ItemIdentifier ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology)
        {
            DAItemDescriptor itemDescriptor = nodeDescriptor as DAItemDescriptor;
            if (itemDescriptor != null)
            {
                string accessPath = technology == OpcTechnologies.DAAutomation ? itemDescriptor.AccessPath : itemDescriptor.NodePath;
                if (accessPath == null)
                    accessPath = "";
                return new ItemIdentifier(accessPath, itemDescriptor.ItemId)
                {
                    BrowsePath = (BrowsePath)itemDescriptor.BrowsePath?.Clone(),
                };
            }

            return new ItemIdentifier(nodeDescriptor.NodePath ?? "", nodeDescriptor.ItemId)
            {
                BrowsePath = (BrowsePath)nodeDescriptor.BrowsePath?.Clone(),
            };
        }

        /// <summary>
        /// Same as the two-argument overload, then sets the client handle on the new identifier.
        /// </summary>
        [NotNull]
        public static ItemIdentifier ToItemIdentifier([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, [CanBeNull] object clientHandle)
        {
	        ItemIdentifier itemIdentifier = ToItemIdentifier(nodeDescriptor, technology);
	        itemIdentifier.ClientHandle = clientHandle;
	        return itemIdentifier;
        }


        /// <summary>
        /// Converts from the OPC .NET API opcServerStatus object to an equivalent NetApiOpcServerStatus object.
        /// </summary>
        /// <param name="serverStatus">The opc server status object</param>
        [NotNull]
		public static NetApiOpcServerStatus ToNetApiOpcServerStatus([NotNull] ServerStatus serverStatus)
		{
			NetApiOpcServerState state;
			switch (serverStatus.ServerState)
			{
				case serverState.commFault:
					state = NetApiOpcServerState.CommFault;
					break;
				case serverState.failed:
					state = NetApiOpcServerState.Failed;
					break;
				case serverState.noConfig:
					state = NetApiOpcServerState.NoConfig;
					break;
				case serverState.running:
					state = NetApiOpcServerState.Running;
					break;
				case serverState.suspended:
					state = NetApiOpcServerState.Suspended;
					break;
				case serverState.test:
					state = NetApiOpcServerState.Test;
					break;
				case serverState.unknown:
					state = NetApiOpcServerState.Unknown;
					break;
				// Any server state not listed above maps to UnexpectedValue instead of failing.
				default:
                    state = NetApiOpcServerState.UnexpectedValue;
                    break;
			}

			// StatusInfo is passed through unchanged.
			return new NetApiOpcServerStatus(state, serverStatus.StatusInfo);
		}

        /// <summary>
        /// Converts any given in value to a NetApi supported value.
        /// </summary>
        [CanBeNull]
        public static object ToNetApiValue([CanBeNull] object value)
		{
			// Null passes through. Every other value goes through ObjectUtilities with
			// DateTimeKind.Local, while ToDAValue uses Utc for values coming back; warning 618
			// (use of an obsolete member) is suppressed around the call.
			if (value == null)
				return null;
#pragma warning disable 618
			return ObjectUtilities.ToUniversalDateTime(value, DateTimeKind.Local, true);
#pragma warning restore 618
		}

        /// <summary>
        /// Converts null-type results received back from OPC DA .NET API to an operation result object.
        /// </summary>
        [NotNull]
        public static OperationResult ToOperationResult([CanBeNull] IResult result, [CanBeNull] object state, [CanBeNull] Exception e, int exceptionErrorCode, bool itemNotReturned)
		{
			// Create the operation's result
			if (itemNotReturned)
				return new OperationResult(state,
					new NetApiException(Resource1.ToOperationResult_RequestedItemIsNotReturned_Text).SetErrorId("BriviNex.{BCBCA45C}"));
			// The checks run in priority order: a missing item, then a given exception, then a
			// missing result, then the result id. Example: a call with both e and a failed result
			// reports e, because e is checked first.
			if (e != null)
				return new OperationResult(state, e);
			// A null result with no exception is treated as a failure, never as a success.
			if (result == null)
				return new OperationResult(state,
					new NetApiException(Resource1.ToOperationResult_ResultIsNotSet_Text).SetErrorId("BriviNex.{44784F31}"));
			// Resolve the failure code.
			if (result.ResultID.Succeeded())
				// The call succeeded.
				return new OperationResult(state, (Exception)null);
			// The call did not succeed
			result.ResultID.Failed();
			// For all cases just return a result
			return new OperationResult(state, new NetApiResultException(result));
		}
        #endregion

        /// <summary>
        /// Converts network-transmittable DA quality structure to an easy-to-use structure.
        /// </summary>
        [NotNull]
		internal static DAQuality ToDAQuality(Quality quality)
		{
			// GetCode is narrowed to 16 unsigned bits before widening to int, so the DAQuality
			// value always lies in 0..65535.
			return new DAQuality((int)(ushort)quality.GetCode());
		}

		#region Non-public members
        #region Properties

        /// <summary>
        /// Returns the first property in the array whose ID equals propertyID, converted through
        /// ToDAValue and cast to TResult. For a value-type TResult the cast unboxes, so the boxed
        /// type must match or InvalidCastException is thrown. A null array or a missing property
        /// throws CustomException, and PostFiltering catches both.
        /// </summary>
        [CanBeNull]
		private static TResult GetPropertyValue<TResult>([CanBeNull] [ItemCanBeNull] ItemProperty[] properties, PropertyID propertyID)
		{
			if (properties != null)
			{
				for (int i = 0; i < properties.Length; i++)
				{
					ItemProperty property = properties[i];
					if (property != null && property.ID == propertyID)
					{
						return (TResult)ToDAValue(property.Value, (propertyID == Property.DATATYPE));
					}
				}
			}
			// If not returned, desired information is not there
			throw new CustomException().SetErrorId("BriviNex.{9DE3D538}");
		}
		#endregion

		#region Browsing
        /// <summary>
        /// Combines two elements with the same name. The flags are ORed, so a flag set in either
        /// stays set. ItemId, NodeId and NodePath are each taken from the added element only when
        /// the base value is null or empty.
        /// </summary>
        private static void MergeNodeElement([NotNull] DANodeElement baseElement, [NotNull] DANodeElement addedElement)
        {
            // Merge attributes
            if (addedElement.HasChildren)
                baseElement.HasChildren = true;
            if (addedElement.IsBranch)
                baseElement.IsBranch = true;
            if (addedElement.IsLeaf)
                baseElement.IsLeaf = true;

            if (string.IsNullOrEmpty(baseElement.ItemId) && addedElement.ItemId != null)
                baseElement.ItemId = addedElement.ItemId;
            if (string.IsNullOrEmpty(baseElement.NodeId) && addedElement.NodeId != null)
                baseElement.NodeId = addedElement.NodeId;
            if (string.IsNullOrEmpty(baseElement.NodePath) && addedElement.NodePath != null)
                baseElement.NodePath = addedElement.NodePath;
        }

        /// <summary>
        /// Returns true if the browse element passes the access rights and data type filters of the browse parameters.
        /// </summary>
        private static bool PostFiltering([NotNull] BrowseElement element, [NotNull] DABrowseParameters browseParameters)
        {
            // Each filter takes part only when its value is not Empty.
            bool postFilterAccessRights = (browseParameters.AccessRightsFilter !=
                                           DAAccessRights.Empty);
            bool postFilterDataType = (browseParameters.DataTypeFilter !=
                                       VarTypes.Empty);

            try
            {
                if (postFilterAccessRights)
                {
                    int accessRights = GetPropertyValue<int>(element.Properties, Property.ACCESSRIGHTS);
                    // All requested bits must be present. Example: filter 1 and rights 3 give 3 &
                    // 1 = 1, a match; filter 3 and rights 1 give 1 & 3 = 1, not 3, so the element
                    // is dropped.
                    if ((accessRights & (long)browseParameters.AccessRightsFilter) !=
                        (long)browseParameters.AccessRightsFilter)
                    {
                        return false;
                    }
                }
                if (postFilterDataType)
                {
                    short dataType = GetPropertyValue<short>(element.Properties, Property.DATATYPE);
                    // The data type must equal the filter exactly.
                    if ((VarType)(int)dataType !=
                        browseParameters.DataTypeFilter)
                    {
                        return false;
                    }
                }
            }
            catch (InvalidCastException)
            {
                // An element whose property value has an unexpected type is dropped rather than
                // breaking the browse.
                return false;
            }
            catch (CustomException)
            {
                // CustomException comes from GetPropertyValue when the property was not returned;
                // such elements are dropped.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Translates browse parameters into server BrowseFilters. noBrowse tells the caller to
        /// skip the server, and postFiltering tells it to run PostFiltering on each element because
        /// filter properties were requested.
        /// </summary>
        [NotNull]
        private static BrowseFilters ToDaBrowseFilters([NotNull] DABrowseParameters browseParameters, out bool noBrowse, out bool postFiltering)
        {
	        // Both outputs are set first, so every return path, including NoBrowse, leaves them
	        // defined.
	        noBrowse = false;
	        postFiltering = false;
            BrowseFilters browseFilters = new BrowseFilters();
            bool browseFilterAccessRights = (browseParameters.AccessRightsFilter != DAAccessRights.Empty);

            // Only NoBrowse, BranchesOnly, Flat and LeavesOnly are handled; any other value leaves
            // BrowseFilter at whatever the new BrowseFilters object starts with.
            switch (browseParameters.BrowseFilter)
            {
                case DABrowseFilter.NoBrowse:
                    noBrowse = true;
                    // Returned early without name, vendor or property settings, since the caller
                    // does not browse.
                    return browseFilters;
                case DABrowseFilter.BranchesOnly:
                    browseFilters.BrowseFilter = browseFilter.branch;
                    break;
                case DABrowseFilter.Flat:
                    // Flat has no mapping and throws; BrowseNodes catches this as its browse
                    // error.
                    throw new NotSupportedException(Resource1.ToDaBrowseFilters_DABrowseFilterFlatIsNotSupported_Text).SetErrorId("BriviNex.{74F6B488}");
                case DABrowseFilter.LeavesOnly:
                    browseFilters.BrowseFilter = browseFilter.item;
                    break;
            }
			bool browseFilterDataType = (browseParameters.DataTypeFilter != VarTypes.Empty);

			// Empty strings are stored as null rather than as empty filters.
			browseFilters.ElementNameFilter = (string.IsNullOrEmpty(browseParameters.ElementNameFilter)
                                          ? null
										  : browseParameters.ElementNameFilter);
			browseFilters.VendorFilter = (string.IsNullOrEmpty(browseParameters.VendorFilter)
                                          ? null
                                          : browseParameters.VendorFilter);

            if (browseFilterAccessRights || browseFilterDataType)
            {
                if (browseFilterAccessRights && browseFilterDataType)
                {
                    // Only the properties needed for the active filters are requested, with their
                    // values, so PostFiltering can read them.
                    browseFilters.PropertyIDs = (new[] { Property.ACCESSRIGHTS, Property.DATATYPE });
                }
                else if (browseFilterAccessRights)
                {
                    browseFilters.PropertyIDs = (new[] { Property.ACCESSRIGHTS });
                }
                else
                {
                    browseFilters.PropertyIDs = (new[] { Property.DATATYPE });
                }
                browseFilters.ReturnPropertyValues = (true);

                // For accuracy, filtering must be applied after a request is returned
                postFiltering = true;
            }
            return browseFilters;
        }

        /// <summary>
        /// Builds a DANodeElement from one server browse element. Under DAAutomation the item id is
        /// null; otherwise it is the element's ItemPath, or empty. The browse path extends the
        /// parent's path with the name and stays null when the parent has none.
        /// </summary>
        [NotNull]
        private static DANodeElement ToDANodeElement([NotNull] BrowseElement element, [CanBeNull] BrowsePath basePath, OpcTechnologies technology, bool isBranch, bool isLeaf)
		{
			// A null name becomes empty and is used both as the segment name and for the path.
			string name = element.Name ?? "";
			string segmentName = name;
			BrowsePath browsePath = (basePath == null ? null : basePath + name);
			string itemId = (technology == OpcTechnologies.DAAutomation ? null : element.ItemPath ?? "");
			string elementItemName = element.ItemName;
			if (isLeaf && !element.IsItem && technology == OpcTechnologies.DAAutomation) 
				// With DAAutomation, a leaf that is not an item gets an empty item name.
				elementItemName = "";
			return new DANodeElement(segmentName,
				// The rest is requested and supplied
				browsePath,
				itemId,
                elementItemName,
				isBranch,
				isLeaf,
				element.HasChildren);
		}

        /// <summary>
        /// Copies a server property description into a DAPropertyElement, turning null strings into
        /// empty ones and a missing name into an empty qualified name. The data type goes through
        /// ToVarType, so unrecognised .NET types become VarTypes.Empty.
        /// </summary>
        [NotNull]
        private static DAPropertyElement ToDAPropertyElement([NotNull] ItemProperty itemProperty)
        {
            // Return the element
            return new DAPropertyElement(ToDAPropertyId(itemProperty.ID),
					// Name is not always available
					(itemProperty.ID.Name == null ? new XmlQualifiedName2() : new XmlQualifiedName2(itemProperty.ID.Name)),
                ToVarType(itemProperty.DataType), itemProperty.Description ?? "",
                itemProperty.ItemName ?? "", itemProperty.ItemPath ?? "");
        }

        /// <summary>
        /// Converts propertyID to daPropertyId (standard property ID).
        /// </summary>
        [NotNull]
		private static DAPropertyId ToDAPropertyId(PropertyID propertyID)
		{
			// Casting through uint keeps the 32 bits but reads them unsigned, so a negative code
			// such as -1 becomes 4294967295 rather than a negative long.
			return new DAPropertyId((long)(uint)propertyID.Code);
		}
        #endregion
        #region Value Retrieval

        /// <summary>
        /// Converts the DA core part of the value plus general operation information to a DA Vt object.
        /// </summary>
        [NotNull]
        private static DAVtq ToDAVtq([NotNull] ItemValue itemValue, OpcTechnologies technology)
        {
            // Without a timestamp, DateTime.FromFileTimeUtc(0), the file-time epoch, is used and
            // then goes through ToUniversalTimePreservingLimits like any other timestamp.
            DateTime timestamp = itemValue.TimestampSpecified ? itemValue.Timestamp : DateTime.FromFileTimeUtc(0);
            Quality quality;
			object clsValue;
            // Only DARecoveMT tolerates a missing quality. Every other technology throws
            // InvalidCastException, which both ToDAVtqResult methods catch and turn into a failure
            // result.
            if (technology == OpcTechnologies.DARecoveMT)
            {
	            // Quality is optional here; assume good quality if it is not specified.
	            Quality goodQuality = Quality.Good;
	            quality = itemValue.QualitySpecified ? itemValue.Quality : goodQuality;
			}
            else
            {
	            // All others must have quality
	            if (!itemValue.QualitySpecified)
		            throw new InvalidCastException(Resource1.ToDAVtq_QualityIsNotSpecified_Text);
	            quality = itemValue.Quality;
            }
            // Convert the value
            Cls.TryConvertToClsType(ToDAValue(itemValue.Value, false), out clsValue);
            // Return a value
            return new
				DAVtq(clsValue, timestamp.ToUniversalTimePreservingLimits(), ToDAQuality(quality)
				);
        }

        /// <summary>
        /// Builds the per-item read result from an already converted OperationResult. A successful
        /// result without an item value becomes an item-not-returned failure. A failed conversion
        /// to DAVtq becomes a failure carrying its InvalidCastException.
        /// </summary>
        [NotNull]
        private static DAVtqResult ToDAVtqResult([CanBeNull] object state, [CanBeNull] ItemValue itemValue, [NotNull] OperationResult operationResult, int operationErrorCode,
            OpcTechnologies technology)
        {
            // Resolve the result
            if (operationResult.Succeeded)
            {
                try
                {
                    if (itemValue != null)
                        return new DAVtqResult(state, ToDAVtq(itemValue, technology));
                    else
                        operationResult = ToOperationResult(null, state, null, operationErrorCode, true);
                }
                catch (InvalidCastException e)
                {
                    operationResult = ToOperationResult(null, state, e, operationErrorCode, false);
                }
            }
            // Just return a value with exception
            return new DAVtqResult(state, operationResult.Exception);
        }
        #endregion

        #region Operations

        /// <summary>
        /// Converts client item arguments into NetApiItemArguments one for one, in the same order.
        /// Each argument's server descriptor must equal the expected one, and its item descriptor
        /// must pass the node check. The first failure is stored on that argument with SetResult,
        /// and the argument is still created so indices stay aligned.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private NetApiItemArguments[] ToOpcItemArguments<TArgument>([NotNull] [ItemNotNull] IList<TArgument> argumentsArray, [NotNull] ServerDescriptor expectedServerDescriptor, int operationErrorCode)
            where TArgument : DAItemArguments
        {
            int length = argumentsArray.Count;
            NetApiItemArguments[] netApiArgumentsArray = new NetApiItemArguments[length];
            for (int i = 0; i < length; i++)
            {
                DAItemArguments itemArguments = argumentsArray[i];

                Exception exception = NetApiEasyClient.TryCheckException(TryCheckArgumentServerDescriptor(itemArguments.ServerDescriptor, expectedServerDescriptor)
                    ?? NetApiEasyDAClient.TryCheckNodeDescriptor(itemArguments.ItemDescriptor, false), false);

                // Subtypes are tested in this order: a write with VTQ, a write with value and a
                // read each use a constructor carrying their extra data, and any other
                // DAItemArguments gets the plain one.
                if (itemArguments is DAItemVtqArguments vtqArguments)
                {
                    netApiArgumentsArray[i] = new NetApiItemArguments(vtqArguments.ItemDescriptor, vtqArguments.ServerDescriptor.Technology,
                        vtqArguments.State, vtqArguments.Vtq);
                    if (exception != null)
                        netApiArgumentsArray[i].SetResult(exception, operationErrorCode);
                }
                else if (itemArguments is DAItemValueArguments valueArguments)
                {
                    netApiArgumentsArray[i] = new NetApiItemArguments(valueArguments.ItemDescriptor, valueArguments.ServerDescriptor.Technology,
                        valueArguments.State, valueArguments.Value);
                    if (exception != null)
                        netApiArgumentsArray[i].SetResult(exception, operationErrorCode);
                }
                else if (itemArguments is DAReadItemArguments readItemArguments)
                {
                    // The read constructor takes ReadParameters before State, the reverse of the
                    // order the other constructors use for their extra data.
                    netApiArgumentsArray[i] = new NetApiItemArguments(readItemArguments.ItemDescriptor, readItemArguments.ServerDescriptor.Technology,
                        readItemArguments.ReadParameters, readItemArguments.State);
                    if (exception != null)
                        netApiArgumentsArray[i].SetResult(exception, operationErrorCode);
                }
                else
                {
                    netApiArgumentsArray[i] = new NetApiItemArguments(itemArguments.ItemDescriptor, itemArguments.ServerDescriptor.Technology, itemArguments.State);
                    if (exception != null)
                        netApiArgumentsArray[i].SetResult(exception, operationErrorCode);
                }
            }
            return netApiArgumentsArray;
        }

        /// <summary>
        /// Wraps each (client handle, arguments) pair in NetApiDaItemSubscriptionArguments. A
        /// permanent exception from the caller applies to every item. Otherwise the item's server
        /// descriptor must equal the expected one, and then its item descriptor must pass the node
        /// check. Any failing item keeps its exception and is marked PermanentErrorToEvent.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private NetApiDaItemSubscriptionArguments[] ToOpcItemSubscriptionItemArguments([NotNull] KeyValuePair<int, EasyDAItemSubscriptionArguments>[] argumentsArray,
            [NotNull] ServerDescriptor expectedServerDescriptor, [CanBeNull] Exception permanentException)
        {
            NetApiDaItemSubscriptionArguments[] opcArguments = new NetApiDaItemSubscriptionArguments[argumentsArray.Length];
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                int clientHandle = argumentsArray[i].Key;
                NetApiDaItemSubscriptionArguments arguments = new NetApiDaItemSubscriptionArguments(argumentsArray[i].Value, clientHandle);
                opcArguments[i] = arguments;

                // Try to take over permanent exceptions, if not already set:
                // check server
                Exception itemException = permanentException;
                // Skipped when a permanent exception exists, so that exception is the one the item
                // keeps.
                if (itemException == null)
                    if (!expectedServerDescriptor.Equals(arguments.ServerDescriptor))
                        itemException = NetApiEasyClient.TryCheckException(
                            new ArgumentException(Resource1.ToOpcItemSubscriptionItemArguments_NotExpectedArgument_Text).SetErrorId(
                                "BriviNex.{2CE7A483}"), false);

                // Take over the exception only if there are no other permanent exceptions
                if (itemException == null)
                    itemException = NetApiEasyClient.TryCheckException(
                        NetApiEasyDAClient.TryCheckNodeDescriptor(arguments.ItemDescriptor, false), false);

                if (itemException != null)
                {
                    opcArguments[i].Exception = itemException;
                    opcArguments[i].SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                }
            }
            return opcArguments;
        }

        /// <summary>
        /// Same one-for-one conversion for property reads, with a check of the property descriptor
        /// after the server and node checks. The property id is resolved through ToPropertyID even
        /// for arguments that failed a check.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private NetApiPropertyArguments[] ToOpcPropertyArguments([NotNull] [ItemNotNull] DAPropertyArguments[] argumentsArray, [NotNull] ServerDescriptor expectedServerDescriptor, int operationErrorCode)
        {
            NetApiPropertyArguments[] netApiArgumentsArray = new NetApiPropertyArguments[argumentsArray.Length];
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                DAPropertyArguments itemArguments = argumentsArray[i];

                // Try to take over exceptions
                Exception exception = NetApiEasyClient.TryCheckException(TryCheckArgumentServerDescriptor(itemArguments.ServerDescriptor, expectedServerDescriptor)
                    ?? NetApiEasyDAClient.TryCheckNodeDescriptor(itemArguments.NodeDescriptor, false)
                    ?? NetApiEasyDAClient.TryCheckPropertyDescriptor(itemArguments.PropertyDescriptor), false);

                // Returning PropertyArguments result
                netApiArgumentsArray[i] = new NetApiPropertyArguments(itemArguments.NodeDescriptor, itemArguments.ServerDescriptor.Technology,
                    ToPropertyID(itemArguments.PropertyDescriptor), itemArguments.State);
                if (exception != null)
                    netApiArgumentsArray[i].SetResult(exception, operationErrorCode);
            }
            return netApiArgumentsArray;
        }


        /// <summary>
        /// Maps a property descriptor to a PropertyID. A code equal to one of the public static
        /// PropertyID fields of Property returns that predefined value. Otherwise a new PropertyID
        /// is built, with the qualified name and namespace when the descriptor has them. A null
        /// property id counts as code 0.
        /// </summary>
        private static PropertyID ToPropertyID([NotNull] DAPropertyDescriptor propertyDescriptor)
        {
            int abstractCode = propertyDescriptor.PropertyId.IsNull ? 0 : (int)propertyDescriptor.PropertyId.NumericalValue;

            // Search known properties by a number
            foreach (var field in typeof(Property).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (field.FieldType == typeof(PropertyID))
                {
                    // For a static field, FieldInfo.GetValue ignores its argument, so the
                    // typeof(PropertyID) passed here has no effect.
                    PropertyID fieldValue = (PropertyID)field.GetValue(typeof(PropertyID));
                    // The first field with a matching code, in reflection order, wins.
                    if (abstractCode == fieldValue.Code)
                        return fieldValue;
                }
            }

            // If not found, build a new PropertyId
            if (propertyDescriptor.QualifiedName.IsEmpty)
                return new PropertyID(abstractCode);
            else
                return new PropertyID(propertyDescriptor.QualifiedName.Name, abstractCode, propertyDescriptor.QualifiedName.Namespace);
        }
        #endregion

        /// <summary>
        /// Converts the result of an OPC operation to a .NET result object.
        /// </summary>
        /// <param name="state">The state object.</param>
        /// <param name="itemValue">The item value.</param>
        /// <param name="operationResult">The base operation result.</param>
        /// <param name="operationErrorCode">The error code of the operation.</param>
        /// <param name="isDataType">Whether the result is a data type.</param>
        [NotNull]
        private static ValueResult ToValueResult([CanBeNull] object state, [CanBeNull] ItemValue itemValue, [NotNull] OperationResult operationResult, int operationErrorCode,
            bool isDataType)
        {
            // Resolve the result
            if (operationResult.Succeeded)
            {
                if (itemValue != null)
                {
                    object returnedValue;
                    // A non-null exception from the CLS conversion becomes the failed result
                    // instead of a value.
                    System.Exception exception = Cls.TryConvertToClsType(ToDAValue(itemValue.Value, isDataType),
                        out returnedValue);
                    if (exception == null)
                        return new ValueResult(state, returnedValue);
                    else
                        operationResult = ToOperationResult(null, state, exception, operationErrorCode, false);
                }
                else
                {

                    // A success with no value means the item was not returned, and it is reported
                    // that way.
                    operationResult = ToOperationResult(null, state, null, operationErrorCode, true);
                }
            }
            // Just return a value with exception
            return new ValueResult(state, operationResult.Exception);
        }


		/// <summary>
		/// Maps a .NET type to a VarType. Type (and the runtime type class) and Quality give I2,
		/// and the accessRights and euType enums give I4, like the int that ToDAValue returns for
		/// them. object gives Empty, and anything else goes through VarTypeUtilities.FindVarType. A
		/// null or unrecognised type gives VarTypes.Empty.
		/// </summary>
		[NotNull]
        private static VarType ToVarType([CanBeNull] Type dataType)
        {
            if (dataType == typeof(Type))
                return VarTypes.I2;
            if (dataType != null && string.Equals(dataType.FullName, "System.RuntimeType", StringComparison.Ordinal))
                return VarTypes.I2;
            if (dataType == typeof(object))
                return VarTypes.Empty;
            if (dataType == typeof(Quality))
                return VarTypes.I2;
            if (dataType == typeof(accessRights))
                return VarTypes.I4;
            if (dataType == typeof(euType))
                return VarTypes.I4;
			// These are from BriviNex BaseLib!
			if (dataType != null && VarTypeUtilities.FindVarType(dataType, out var varType))
                return varType;
            // Do not recognize
            return VarTypes.Empty;
        }

		/// <summary>
		/// Checks the specified <see cref="ServerDescriptor"/> is equivalent to the expected server descriptor value.
		/// Returns <see langword="null"/> if it is equivalent, an <see cref="Exception"/> otherwise.
		/// </summary>
		/// <param name="argumentServerDescriptor">Server descriptor to check.</param>
		/// <param name="expectedServerDescriptor">Expected server descriptor.</param>
		[CanBeNull]
		private static Exception TryCheckArgumentServerDescriptor([NotNull] ServerDescriptor argumentServerDescriptor, [NotNull] ServerDescriptor expectedServerDescriptor)
		{
			// Uses the static object.Equals, so two nulls count as equal and a single null as
			// different without throwing; the message names the expected descriptor.
			if (!Equals(argumentServerDescriptor, expectedServerDescriptor))
				return new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.CheckServerDescriptor_NotExpectedServerDescriptor_TextFormat, expectedServerDescriptor)).SetErrorId("BriviNex.{F20B5C5F}");
			return null;
		}
		#endregion
	}
}
