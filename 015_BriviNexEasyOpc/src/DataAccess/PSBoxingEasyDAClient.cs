using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// An implementation of the <see cref="IEasyDAClient"/> interface that uses boxing of the input parameters.
    /// </summary>
    [InheritTesters(false)]
    internal class PSBoxingEasyDAClient : DelegatingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Wraps the given client and takes the technologies it supports, which decide whether boxing is done.
        /// </summary>
        /// <param name="baseClient">The client to pass the calls on to.</param>
        public PSBoxingEasyDAClient(IEasyDAClient baseClient)
            : base(baseClient)
        {
            _supportedTechnologies = baseClient.SupportedTechnologies;
        }

        #endregion

        #region Overrides of DelegatingEasyDAClient

        /// <summary>
        /// Reads a list of items.
        /// </summary>
        /// <param name="argumentsArray">A collection of parameters specifying individual reads.</param>
        /// <returns>
        /// A collection of <see cref="DAVtqResult"/> objects, where the items in the collection correspond to the
        /// arguments collection in <paramref name="argumentsArray"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // The null array and null elements are rejected here, so the Select in the boxing step
            // can read ServerDescriptor from every element without a null check.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, nameof(argumentsArray));
            // The null test inside this condition keeps ForAll from walking a null array if this
            // clause is evaluated on its own. The clause above already rejects null, so in
            // practice this checks elements only.
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<DAVtqResult[]>() != null);
            // The null guard keeps this clause from dereferencing a null result when it is checked
            // alone. The real rule is one result per argument, in the same order, so an empty
            // input gives an empty result.
            Contract.Ensures((Contract.Result<DAVtqResult[]>() == null) || (Contract.Result<DAVtqResult[]>().Length == argumentsArray.Length));
            // Callers may index results without null checks. A failed item is reported inside its
            // result object, not as a null slot.
            Contract.Ensures(Contract.ForAll(Contract.Result<DAVtqResult[]>(), result => result != null));

            // Boxing runs before the call is handed on, so the wrapped client only sees
            // descriptors already prepared for marshaling. When ClassicCom is not supported, the
            // arguments go through untouched.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            // The Select projection is lazy. Descriptors are read only when AssureBoxing
            // enumerates them, and a duplicate descriptor appears once for each argument that
            // holds it.
            return base.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Conveniently reads a list of items' values only, not quality nor timestamp.
        /// </summary>
        /// <param name="argumentsArray">A collection of parameters specifying individual reads.</param>
        /// <returns>
        /// A collection of <see cref="ValueResult"/> objects, where the items in the collection correspond to the
        /// arguments collection in <paramref name="argumentsArray"/>.
        /// </returns>
        /// <remarks>
        /// This method can be used instead of the DAReadItem method in situations where quality and timestamp are not
        /// important to the caller, simplifying the calling code slightly.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // Same argument rules as the full read. Only the result type differs, carrying values
            // without quality or timestamp.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, nameof(argumentsArray));
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures((Contract.Result<ValueResult[]>() == null) || (Contract.Result<ValueResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.ReadMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Get multiple property values.
        /// </summary>
        /// <param name="argumentsArray">A collection of parameters specifying individual queries.</param>
        /// <returns>
        /// A collection of <see cref="ValueResult"/> objects, where the items in the collection correspond to the
        /// arguments collection in <paramref name="argumentsArray"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Property queries are boxed by server descriptor, just like item reads.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, nameof(argumentsArray));
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures((Contract.Result<ValueResult[]>() == null) || (Contract.Result<ValueResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Writes values and quality to multiple items.
        /// </summary>
        /// <param name="argumentsArray">A collection of parameters specifying individual writes.</param>
        /// <returns>
        /// A collection of <see cref="OperationResult"/> objects, where the items in the collection correspond to the
        /// arguments collection in <paramref name="argumentsArray"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Writes box each argument's server descriptor before any value is handed on, so a
            // batch that spans several servers has all of them prepared first.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, nameof(argumentsArray));
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures((Contract.Result<OperationResult[]>() == null) || (Contract.Result<OperationResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Conveniently writes a list of items with value only, not quality nor timestamp.
        /// </summary>
        /// <param name="argumentsArray">A collection of parameters specifying individual writes.</param>
        /// <returns>
        /// A collection of <see cref="OperationResult"/> objects, where the items in the collection correspond to the
        /// arguments collection in <paramref name="argumentsArray"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Value-only writes follow the same rules as full writes: one result per argument, and
            // none of them null.
            Contract.Requires<ArgumentNullException>(argumentsArray != null, nameof(argumentsArray));
            Contract.Requires<ArgumentException>(
                (argumentsArray == null) ||
                Contract.ForAll(argumentsArray, elem => elem != null),
                "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures((Contract.Result<OperationResult[]>() == null) || (Contract.Result<OperationResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Browses available servers on the specified <paramref name="location" />.
        /// </summary>
        /// <param name="location">(Case-sensitive) Location to search. Use <see langword="null" /> or an empty string to specify local computer.</param>
        /// <param name="technologies">Requested OPC technologies.</param>
        /// <returns>Collection of <see cref="ServerElement" /> objects.</returns>
        /// <exception cref="COMErrorException">COM error occurred.</exception>
        /// <exception cref="ExternalException">External exception occurred. See inner exceptions for details.</exception>
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Null is rejected even though the base documentation allows null for the local
            // computer. Callers must pass an empty string for that case.
            Contract.Requires<ArgumentNullException>(location != null, nameof(location));
            Contract.Ensures(Contract.Result<ServerElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<ServerElementCollection>(), element => element != null));

            // Here the requested technologies are boxed instead of a server descriptor, because
            // browsing servers has no descriptor yet.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(technologies);

            // The location is passed on unchanged. It is case-sensitive, so it is not normalized
            // here.
            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses for nodes.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the parent node, where browsing should take place.</param>
        /// <param name="browseParameters">Browse parameters.</param>
        /// <returns></returns>
        /// <exception cref="ExternalException">External exception occurred. See inner exceptions for details.</exception>
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // All three descriptors must be non-null, but only the server descriptor is boxed
            // below. The node descriptor and browse parameters go to the wrapped client as given.
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, nameof(parentNodeDescriptor));
            Contract.Requires<ArgumentNullException>(browseParameters != null, nameof(browseParameters));
            // Both the collection and each element are guaranteed non-null, so an empty browse
            // result is an empty collection.
            Contract.Ensures(Contract.Result<DANodeElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DANodeElementCollection>(), element => element != null));

            // Only the server descriptor needs boxing for browsing; node descriptors are passed on
            // as given.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Browses available access paths for an item.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns></returns>
        /// <exception cref="ExternalException">External exception occurred. See inner exceptions for details.</exception>
        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, nameof(nodeDescriptor));
            // Each access path string is non-null. An item with no access paths yields an empty
            // array.
            Contract.Ensures(Contract.Result<string[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<string[]>(), element => element != null));

            // Boxed like BrowseNodes, since access paths are looked up on the same server.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Browses properties available for an item.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns></returns>
        /// <exception cref="ExternalException">External exception occurred. See inner exceptions for details.</exception>
        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, nameof(serverDescriptor));
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, nameof(nodeDescriptor));
            Contract.Ensures(Contract.Result<DAPropertyElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DAPropertyElementCollection>(), element => element != null));

            // Boxed like BrowseNodes, since properties are looked up on the same server.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Subscribes to multiple items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">A collection of arguments that specify the individual items.</param>
        /// <returns>
        /// An array of integers serving as subscription handles.
        /// It is expected that this handle will later be used as an argument to IDAClient services,
        /// such as the Subscription.UnsubscribeItem service. However, this is not required.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Each subscription argument must be non-null, because its ServerDescriptor is read
            // for boxing before anything is handed on.
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null, nameof(itemSubscriptionArgumentsArray));
            Contract.Requires<ArgumentException>(
                (itemSubscriptionArgumentsArray == null) ||
                Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null),
                "Null element in itemSubscriptionArgumentsArray.");
            // One handle per argument, in argument order, so callers can match each handle back to
            // its item by index.
            Contract.Ensures((Contract.Result<int[]>() == null) || (Contract.Result<int[]>().Length == itemSubscriptionArgumentsArray.Length));
            // The non-null rule is stated after the length rule. The null guard above keeps that
            // earlier clause from failing on its own.
            Contract.Ensures(Contract.Result<int[]>() != null);

            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        #endregion

        #region private bool SupportsCom

        /// <summary>
        /// Tests only the ClassicCom flag, so any mix of technologies that includes ClassicCom
        /// turns boxing on, and a value without that flag skips it entirely.
        /// </summary>
        private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.ClassicCom);

        #endregion

        #region Private Fields

        /// <summary>
        /// Read only through SupportsCom; it decides whether any boxing happens at all.
        /// </summary>
        private readonly OpcTechnologies _supportedTechnologies;

        #endregion

        #region ObjectInvariant

        /// <summary>Invariant of the object.</summary>
        [ContractInvariantMethod]
        protected override void ObjectInvariant()
        {
            // Adds no conditions of its own, so this class keeps exactly the invariants of the
            // delegating base.
            base.ObjectInvariant();
        }

        #endregion
    }
}
