/*
 * Stands in for an OPC Data Access client when the requested technology cannot be served. Reads,
 * property gets and writes do not throw for the items themselves. They return one result per input
 * element, and each result carries a NotSupportedException that names the server's technology,
 * scheme and URL, plus ErrorCode. Browse methods throw an OpcException that wraps the same kind of
 * message, and the pull methods throw NotSupportedException. Subscriptions are still booked:
 * handles are allocated in a HandleManager under the _serialize lock, so later change and
 * unsubscribe calls can validate them. Every new subscription at once raises ItemChanged and its
 * own callback carrying the failure.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

#endregion

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    #region Internal : UnsupportedEasyDAClient class

    /// <summary>
    /// A simulation client used when actual technologies are not supported.
    /// </summary>
    // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Local
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [ComVisible(false)]
    sealed public class UnsupportedEasyDAClient : IEasyDAClient, IServiceProvider
    {
        #region Private constants

        /// <summary>
        /// All 32 bits set, which as an int is -1; unchecked is needed because the literal
        /// 0xFFFFFFFF is a uint above int.MaxValue. Every failure result, event argument and
        /// OpcException from this class uses this one code.
        /// </summary>
        private const int ErrorCode = unchecked((int)0xFFFFFFFF);

        /// <summary>
        /// Base value for subscription handles. HandleRanges advertises HandleOffset through
        /// HandleOffset + 0x10000000 - 1, which is -524285296 to -255849841. The whole range is
        /// negative, and the sum stays inside int.
        /// </summary>
        private const int HandleOffset = -524285296;

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field for SupportedTechnologies. The setter is private, so only the constructor
        /// assigns it, and the value is stored without any check.
        /// </summary>
        private OpcTechnologies _supportedTechnologies;

        /// <summary>
        /// Maps each allocated handle to the subscription arguments it was allocated for. Every
        /// read or write of it in this class happens inside lock (_serialize), because subscribe,
        /// change, unsubscribe and lookup can run on different threads.
        /// </summary>
        [NotNull]
        private readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager = new HandleManager<EasyDAItemSubscriptionArguments>(HandleOffset);

        /// <summary>
        /// Private lock object shared by all methods that touch _handleManager. Being private, no
        /// outside code can lock on it and block these methods.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        #endregion

        #region Construction

        /// <summary>
        /// Initializes the IEasyDAClient to an empty unsupported client.
        /// </summary>
        public UnsupportedEasyDAClient()
            : this(OpcTechnologies.All)
        {
        }

        /// <summary>
        /// Initializes the IEasyClient to an empty simulation client for given OPC technologies.
        /// </summary>
        public UnsupportedEasyDAClient(OpcTechnologies supportedTechnologies)
        {
            // The parameterless constructor passes OpcTechnologies.All here. Whatever is stored
            // only affects what SupportedTechnologies reports; no operation below consults it.
            this.SupportedTechnologies = supportedTechnologies;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds the per-item failure from the server descriptor's Technology, Scheme and
        /// UrlString, formatted in the current culture. Each call creates a fresh exception, so
        /// results for different elements never share one exception instance.
        /// </summary>
        [NotNull]
        private static Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Ensures(Contract.Result<Exception>() != null);

            return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The requested OPC Data Access technology '{0}' is not supported. "
                    + "Check the scheme \"{1}\" in server URL string \"{2}\".",
                serverDescriptor.Technology,
                serverDescriptor.Scheme,
                serverDescriptor.UrlString));
        }

        /// <summary>
        /// Overload for BrowseServers, which has a location and a technology set but no server
        /// descriptor to describe.
        /// </summary>
        [NotNull]
        private static Exception CreateInnerException([NotNull] string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");
            Contract.Ensures(Contract.Result<Exception>() != null);

            return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                "The location \"{0}\" does not support the requested OPC Data Access technologies '{1}'.",
                location,
                technologies));
        }

        /// <summary>
        /// Wraps the descriptor-based NotSupportedException in an OpcException with ErrorCode. The
        /// node, access path and property browse methods throw the result instead of returning
        /// per-item failures.
        /// </summary>
        [NotNull]
        private static OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Ensures(Contract.Result<OpcException>() != null);

            return OpcException.Create(ErrorCode, CreateInnerException(serverDescriptor));
        }

        /// <summary>
        /// Location-based counterpart used only by BrowseServers when at least one technology was
        /// requested.
        /// </summary>
        [NotNull]
        private static OpcException CreateOpcException
            ([NotNull] string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");
            Contract.Ensures(Contract.Result<OpcException>() != null);

            return OpcException.Create(ErrorCode, CreateInnerException(location, technologies));
        }

        #endregion

        #region IEasyDAClient methods

        /// <summary>
        /// Resolves only the exact type IEasyDAClient to this instance. Any other type, including
        /// UnsupportedEasyDAClient itself or IServiceProvider, yields null.
        /// </summary>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, "serviceType");

            return serviceType == typeof(IEasyDAClient) ? this : null;
        }

        #region HandleRanges property

        /// <summary>
        /// Ranges of item subscription connection handles that this object is capable of dealing with.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<Int32Range>>() != null);
                // Returns a single range of 0x10000000 handles starting at HandleOffset. The range
                // array is allocated anew on each get.
                return new Int32Range[] { Int32Range.Create(HandleOffset, HandleOffset + 0x10000000 - 1) };
            }
        }

        #endregion

        #region SupportedTechnologies property

        /// <summary>
        /// IEasyDAClient implementation: Opc technologies supported by this client object.
        /// </summary>
        public OpcTechnologies SupportedTechnologies
        {
            get { return _supportedTechnologies; }
            private set { _supportedTechnologies = value; }
        }
        #endregion

        #region IsKnownItemSubscriptionHandle method

        /// <summary>
        /// IEasyDAClient implementation: Returns true when given handle is among the item handles
        /// known by this client object.
        /// </summary>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Takes the lock so the answer is consistent with a concurrent subscribe or
            // unsubscribe. Handles from other clients, outside the advertised range, are simply
            // unknown and give false.
            lock (_serialize)
            {
                return _handleManager.IsKnownHandle(handle);
            }
        }
        #endregion

        #region ReadMultipleItems method

        /// <summary>
        /// IEasyDAClient implementation: Reads multiple items.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Produces one failed DAVtqResult per argument, at the same index, with the argument's
            // State passed through so callers can correlate results. An empty input gives an empty
            // array. Null arrays or elements are rejected only by the contract preconditions.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<DAVtqResult[]>() != null);
            Contract.Ensures((Contract.Result<DAVtqResult[]>() == null) ||
                (Contract.Result<DAVtqResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<DAVtqResult[]>(), result => result != null));

            int argumentsCount = argumentsArray.Length;
            DAVtqResult[] array = new DAVtqResult[argumentsCount];
            for (int index = 0; index < argumentsCount; index++)
            {
                DAReadItemArguments arguments = argumentsArray[index];
                Contract.Assume(arguments != null);
                // The exception is built from this element's own ServerDescriptor. Elements aimed
                // at different servers therefore get different messages, while all of them share
                // ErrorCode.
                array[index] = new DAVtqResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }
            return array;
        }
        #endregion

        #region ReadMultipleItemValues method

        /// <summary>
        /// IEasyDAClient implementation: Reads multiple items, returning the values only.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // Same per-element failure pattern as ReadMultipleItems, but the results are
            // ValueResult with the argument's State, a fresh NotSupportedException and ErrorCode.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures((Contract.Result<ValueResult[]>() == null) ||
                (Contract.Result<ValueResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            int argumentsCount = argumentsArray.Length;
            ValueResult[] array = new ValueResult[argumentsCount];
            for (int index = 0; index < argumentsCount; index++)
            {
                DAReadItemArguments arguments = argumentsArray[index];
                Contract.Assume(arguments != null);
                array[index] = new ValueResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }
            return array;
        }
        #endregion

        #region GetMultiplePropertyValues method

        /// <summary>
        /// IEasyDAClient implementation: Gets multiple property values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Property reads fail the same way as item reads. Each DAPropertyArguments element
            // yields a ValueResult at its own index, holding its State, the descriptor-based
            // exception and ErrorCode.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures((Contract.Result<ValueResult[]>() == null) ||
                (Contract.Result<ValueResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            int argumentsCount = argumentsArray.Length;
            ValueResult[] array = new ValueResult[argumentsCount];
            for (int index = 0; index < argumentsCount; index++)
            {
                DAPropertyArguments arguments = argumentsArray[index];
                Contract.Assume(arguments != null);
                array[index] = new ValueResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }
            return array;
        }
        #endregion

        #region WriteMultipleItems method

        /// <summary>
        /// IEasyDAClient implementation: Writes multiple items.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Nothing is written. Each element becomes an OperationResult carrying its State, the
            // failure exception and ErrorCode, and the output length equals the input length.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures((Contract.Result<OperationResult[]>() == null) ||
                (Contract.Result<OperationResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            int argumentsCount = argumentsArray.Length;
            OperationResult[] array = new OperationResult[argumentsCount];
            for (int index = 0; index < argumentsCount; index++)
            {
                DAItemVtqArguments arguments = argumentsArray[index];
                Contract.Assume(arguments != null);
                array[index] = new OperationResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }
            return array;
        }
        #endregion

        #region WriteMultipleItemValues method

        /// <summary>
        /// IEasyDAClient implementation: Writes multiple item values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Same as WriteMultipleItems for value-only arguments: each element gets one failed
            // OperationResult and no value is sent anywhere.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures((Contract.Result<OperationResult[]>() == null) ||
                (Contract.Result<OperationResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            int argumentsCount = argumentsArray.Length;
            OperationResult[] array = new OperationResult[argumentsCount];
            for (int index = 0; index < argumentsCount; index++)
            {
                DAItemValueArguments arguments = argumentsArray[index];
                Contract.Assume(arguments != null);
                array[index] = new OperationResult(arguments.State, CreateInnerException(arguments.ServerDescriptor), ErrorCode);
            }
            return array;
        }
        #endregion

        #region BrowseServers method

        /// <summary>
        /// IEasyDAClient implementation.
        /// </summary>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");
            Contract.Ensures(Contract.Result<ServerElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<ServerElementCollection>(), element => element != null));

            // Asking for no technologies is the one case that succeeds, returning the shared empty
            // collection. Any other value, including All, throws an OpcException naming the
            // location and technologies.
            if (technologies == OpcTechnologies.None)
                return ServerElementCollection.Empty;
            throw CreateOpcException(location, technologies);
        }
        #endregion

        #region BrowseNodes method

        /// <summary>
        /// IEasyDAClient implementation.
        /// </summary>
        public DANodeElementCollection BrowseNodes
            (ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");
            Contract.Ensures(Contract.Result<DANodeElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DANodeElementCollection>(), element => element != null));
            // After the preconditions this always throws. The node descriptor and browse
            // parameters are only checked for null and play no part in the message.
            throw CreateOpcException(serverDescriptor);
        }
        #endregion

        #region BrowseAccessPaths method

        /// <summary>
        /// IEasyDAClient implementation.
        /// </summary>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Ensures(Contract.Result<string[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<string[]>(), element => element != null));

            // Throws the descriptor-based OpcException for every call; the node descriptor is only
            // checked for null.
            throw CreateOpcException(serverDescriptor);
        }
        #endregion

        #region BrowseProperties method

        /// <summary>
        /// IEasyDAClient implementation.
        /// </summary>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Ensures(Contract.Result<DAPropertyElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DAPropertyElementCollection>(), element => element != null));

            // Like BrowseAccessPaths, this always throws after checking its arguments for null.
            throw CreateOpcException(serverDescriptor);
        }
        #endregion

        #region SubscribeMultipleItems method

        /// <summary>
        /// IEasyDAClient implementation: Subscribes multiple items.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Books the subscriptions so their handles become known, then reports each one as
            // failed through events instead of delivering values. The returned array holds one
            // handle per argument in input order.
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null, "itemSubscriptionArgumentsArray");
            Contract.Requires<ArgumentException>(
                (itemSubscriptionArgumentsArray == null) || Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null),
                "Null element in itemSubscriptionArgumentsArray.");
            Contract.Ensures(Contract.Result<int[]>() != null);
            Contract.Ensures((Contract.Result<int[]>() == null) || (Contract.Result<int[]>().Length == itemSubscriptionArgumentsArray.Length));

            int count = itemSubscriptionArgumentsArray.Length;

            int[] itemSubscriptionConnectionHandles = new int[count];
            EasyDAItemChangedEventArgs[] itemChangedEventArgsArray = new EasyDAItemChangedEventArgs[count];

            // Allocation and event-argument creation happen under the lock. Raising the events
            // happens after it is released, so handlers never run while other threads wait on
            // _serialize.
            lock (_serialize)
            {
                int index = 0;
                foreach (EasyDAItemSubscriptionArguments arguments in itemSubscriptionArgumentsArray)
                {
                    Contract.Assume(arguments != null);
                    // A handle is allocated even though the item can never be served. This lets
                    // ChangeMultipleItemSubscriptions and UnsubscribeMultipleItems later accept it
                    // instead of rejecting it as unknown.
                    int handle = _handleManager.AllocateHandle(arguments);

                    itemSubscriptionConnectionHandles[index] = handle;

                    Exception exception = CreateInnerException(arguments.ServerDescriptor);
                    // The event arguments keep the original subscription arguments. That gives a
                    // handler access to its State and Callback, with the failure set as Exception
                    // and ErrorCode.
                    EasyDAItemChangedEventArgs itemChangedEventArgs = new EasyDAItemChangedEventArgs(arguments) { Exception = exception, ErrorCode = ErrorCode };
                    itemChangedEventArgsArray[index] = itemChangedEventArgs;
                    index++;
                }
            }

            // Raise events
            EasyDAItemChangedEventHandler itemChanged = ItemChanged;
            // ItemChanged is copied into a local once before this loop. The null check is thus not
            // raced by a concurrent unsubscribe, and handlers added during raising are not called
            // for this batch.
            foreach (EasyDAItemChangedEventArgs eventArgs in itemChangedEventArgsArray)
            {
                Contract.Assert(eventArgs != null);
                // For each item the client-wide ItemChanged event is raised first, then the
                // per-subscription callback. An exception from a handler stops the remaining
                // notifications, yet every handle was already allocated.
                if (itemChanged != null)
                    itemChanged(this, eventArgs);

                // The callback comes from the arguments that went into this event, so each
                // subscription is notified only through its own delegate.
                EasyDAItemChangedEventHandler callback = eventArgs.Arguments.Callback;
                if (callback != null)
                    callback(this, eventArgs);
            }

            // An empty input allocates nothing, raises no events and returns an empty array.
            return itemSubscriptionConnectionHandles;
        }
        #endregion

        #region ChangeMultipleItemSubscriptions method

        /// <summary>
        /// IEasyDAClient implementation: Changes parameters of multiple item subscriptions.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // No subscription parameters are stored, so a change only validates the handles. It
            // throws ArgumentException at the first unknown handle, and its message gives both the
            // handle and its array index.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");

            lock (_serialize)
            {
                for (int index = 0; index < argumentsArray.Length; index++)
                {
                    Contract.Assert(argumentsArray[index] != null);
                    int handle = argumentsArray[index].Handle;
                    // Because nothing is modified, throwing part-way leaves the client exactly as
                    // it was.
                    if (!_handleManager.IsKnownHandle(handle))
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                            "Attempt to change an item subscription using an unknown handle {0} at index {1} in OPC Data Access client for unsupported technologies.",
                            handle, index));
                }
            }
        }
        #endregion

        #region UnsubscribeMultipleItems method

        /// <summary>
        /// IEasyDAClient implementation: Unsubscribes given item subscriptions.
        /// </summary>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Works in two passes under one lock. First every handle is checked, then the handles
            // are freed. An unknown handle anywhere in the input therefore leaves all
            // subscriptions in place.
            Contract.Requires<ArgumentNullException>(handlesToUnsubscribe != null, "handlesToUnsubscribe");

            lock (_serialize)
            {
                // The sequence is enumerated exactly once, inside the lock. Both passes then see
                // the same values, and the index in an error message refers to this snapshot.
                int[] array = handlesToUnsubscribe.ToArray();
                for (int index = 0; index < array.Length; index++)
                {
                    int handle = array[index];
                    if (!_handleManager.IsKnownHandle(handle))
                        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                            "Attempt to unsubscribe an item subscription using an unknown handle {0} at index {1} in OPC Data Access client for unsupported technologies.",
                            handle, index));
                }

                // Distinct keeps an input such as [h, h] from freeing h twice.
                foreach (int handle in array.Distinct())
                {
                    bool freed = _handleManager.FreeHandle(handle);
                    // This cannot fail because the first pass proved every handle known, and the
                    // lock has been held since then. A handle repeated in the input is freed only
                    // once here.
                    Contract.Assume(freed);
                }
            }
        }
        #endregion

        #region UnsubscribeAllItems method

        /// <summary>
        /// IEasyDAClient implementation: Unsubscribes all item subscriptions.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            // Frees every allocated handle at once. No events are raised, and handles returned
            // earlier become unknown to later change or unsubscribe calls.
            lock (_serialize)
            {
                _handleManager.FreeAllHandles();
            }
        }
        #endregion

        #region PullItemChanged method

        /// <summary>
        /// Checks the timeout through the precondition and then always throws
        /// NotSupportedException. Unlike the read and write methods, it reports no per-item
        /// failure.
        /// </summary>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            throw new NotSupportedException();
        }

        #endregion

        #region PullMultipleItemChanges method

        /// <summary>
        /// Behaves like PullItemChanged: the timeout is validated, then NotSupportedException is
        /// thrown, and no queued changes are returned.
        /// </summary>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            throw new NotSupportedException();
        }

        #endregion

        #region EventingFailure event

        /// <summary>
        /// IEasyClient implementation: Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;
        #endregion

        #region ItemChanged event

        /// <summary>
        /// IEasyClient implementation: Raised when a value of a subscribed item changes.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;
        #endregion
        #endregion // IEasyDAClient methods

        #region Invariants

        /// <summary>
        /// The invariant method is compiled only when CONTRACTS_FULL is defined. It checks that
        /// both readonly fields stay non-null, which the initializers already guarantee.
        /// </summary>
        [ContractInvariantMethod]
        [Conditional("CONTRACTS_FULL")]
        private void __ObjectInvariant()
        {
            Contract.Invariant(_handleManager != null);
            Contract.Invariant(_serialize != null);
        }
        #endregion
    }
    #endregion
}
