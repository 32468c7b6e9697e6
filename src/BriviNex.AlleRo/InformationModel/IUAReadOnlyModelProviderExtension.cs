using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Provides extension methods to <see cref="IUAReadOnlyModelProvider"/>.
    /// </summary>
    static internal class IUAReadOnlyModelProviderExtension
    {
        #region 'Browse...' methods

        /// <summary>
        /// Browses the model node, searching for children of the specified object type.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="browseDirections">The browse directions.</param>
        /// <param name="referenceTypeId">The reference type to use.</param>
        /// <param name="expectedTypeDefinition">The object type the children are to be of, or null if any object.</param>
        /// <returns>The browse result.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<StringCollection> BrowseObjectNames(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            UABrowseDirections browseDirections, [NotNull] UANodeId referenceTypeId, [CanBeNull] UANodeDescriptor expectedTypeDefinition)
        {
#pragma warning disable 618
            // Only the unqualified name part of each browse name is kept, so children that differ
            // only in namespace give equal strings.
            return readOnlyModelProvider.BrowseObjects(modelNodeDescriptor, browseDirections, referenceTypeId, expectedTypeDefinition)
                .SelectValue(collection => new StringCollection(collection.Select(element => element.BrowseName.Name)));
#pragma warning restore 618
        }

        /// <summary>
        /// Browses the model node, searching for children of the specified object type.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="browseDirections">The browse directions.</param>
        /// <param name="referenceTypeId">The reference type to use.</param>
        /// <param name="expectedTypeDefinition">The object type the children are to be of, or null if any object.</param>
        /// <returns>The browse result.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeElementCollection> BrowseObjects(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            UABrowseDirections browseDirections, [NotNull] UANodeId referenceTypeId, [CanBeNull] UANodeDescriptor expectedTypeDefinition)
        {
            var result = readOnlyModelProvider.Browse(modelNodeDescriptor, new UABrowseParameters(UANodeClass.Object, browseDirections, referenceTypeId));
            // With no expected type, every Object child is returned unfiltered, and no type check
            // is made for any child.
            if (expectedTypeDefinition is null)
                return result;
            if (!(result.Succeeded))
                return result;
            var collection = result.Value;
            var filtered = new UANodeElementCollection();
            foreach (var element in collection)
            {
                // Each child gets its own type-definition lookup and supertype walk, so the cost
                // grows with the number of children times the depth of the hierarchy.
                var isOfTypeResult = readOnlyModelProvider.IsOfObjectType(
                    new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, element), expectedTypeDefinition);
                // The first failed check fails the whole browse, and children already filtered are
                // dropped instead of being returned as a partial result.
                if (!(isOfTypeResult.Succeeded))
                    return ValueResult.FromFailed<UANodeElementCollection>(isOfTypeResult);
                if (isOfTypeResult.Value)
                    filtered.Add(element);
            }
            return ValueResult.Success(filtered);
        }

        /// <summary>
        /// Performs a 'Browse' operation, looking for an optional node.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the node to browse in the model.</param>
        /// <param name="browseParameters">The parameters of the browse operation.</param>
        /// <returns>A node element if found, otherwise null. If it was impossible to determine whether the node exists,
        /// the returned object indicates failure.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeElement> BrowseOptional(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] UABrowseParameters browseParameters)
        {
            var result = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
            if (!(result.Succeeded))
            {
                // The details are added to the same exception that the returned failure carries,
                // so the caller sees the context of this browse.
                result.Exception.AddDetail("OPC UA model provider browsing for an optional node.");
                result.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}.");
                return ValueResult.FromFailed<UANodeElement>(result);
            }

            var uaNodeElementCollection = result.Value;
            // An empty browse is a successful null, meaning the node is absent. Any other count
            // goes through SingleResult, so two or more matches give a failure rather than an
            // arbitrary pick.
            if (uaNodeElementCollection.Count == 0)
                return ValueResult.Success((UANodeElement) null);
            return uaNodeElementCollection.SingleResult();
        }

        /// <summary>
        /// Performs a 'Browse' operation, looking for a specific node.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the node to browse in the model.</param>
        /// <param name="browseParameters">The parameters of the browse operation.</param>
        /// <returns>A description of the browsed node result.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeElement> BrowseSingle(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] UABrowseParameters browseParameters)
        {
            var result = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
            if (!(result.Succeeded))
            {
                result.Exception.AddDetail("OPC UA model provider browsing for a single node.");
                result.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}.");
                return ValueResult.FromFailed<UANodeElement>(result);
            }

            var uaNodeElementCollection = result.Value;
            // Unlike BrowseOptional, no match counts as an error here too, since SingleResult is
            // applied even to an empty collection.
            return uaNodeElementCollection.SingleResult();
        }

        /// <summary>
        /// Performs a 'Browse' operation, looking for the model node's type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <returns>A description of the result node.</returns>
        [NotNull]
        internal static ValueResult<UANodeElement> BrowseTypeDefinition(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
        {
            // The default accepts both object types and variable types, so this overload serves
            // both objects and variables.
            return readOnlyModelProvider.BrowseTypeDefinition(modelNodeDescriptor, UANodeClass.ObjectType | UANodeClass.VariableType);
        }
#pragma warning restore 618

        /// <summary>
        /// Performs a 'Browse' operation, looking for the model node's type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="typeNodeClasses">The classes of the type node to look for.</param>
        /// <returns>A description of the result node.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeElement> BrowseTypeDefinition(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClasses)
        {
            // The node is expected to have exactly one HasTypeDefinition target of the given
            // classes. Zero or several targets make BrowseSingle report a failure, which
            // FindTypeDefinition may turn into a successful null.
            var browseParameters = new UABrowseParameters(typeNodeClasses, new[] {UAReferenceTypeIds.HasTypeDefinition});
            return readOnlyModelProvider.BrowseSingle(modelNodeDescriptor, browseParameters);
        }
#pragma warning restore 618

        #region 'CheckType...' methods

        /// <summary>
        /// Checks whether the node is type-compatible ('is of type') its type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="expectedTypeDefinition">The expected object type definition, or null if any object type is OK.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [Throws(typeof(UAException))]
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        internal static void CheckObjectType(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
#pragma warning disable 618
            // Convenience method
            readOnlyModelProvider.CheckType(modelNodeDescriptor, UANodeClass.ObjectType, expectedTypeDefinition);
#pragma warning restore 618
        }
#pragma warning restore 618

        #endregion

        [NotNull]
        internal static IUAReadOnlyModelProvider Cache(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider)
        {
            // Every call wraps the provider in a new caching layer, so a cache is shared only by
            // callers that keep and reuse the returned provider.
            return new UACachingReadOnlyModelProvider(readOnlyModelProvider);
        }

        #region 'CheckType...' methods

        /// <summary>
        /// Checks whether the node is type-compatible ('is of type') its type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="typeNodeClass">The type node's class.</param>
        /// <param name="expectedTypeDefinition">The expected type definition.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [Throws(typeof(UAException))]
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        internal static void CheckType(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
            [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
            // A failed lookup throws. A successful null, meaning there is no type definition, is
            // handled separately just below.
            var actualTypeDefinition = readOnlyModelProvider.FindTypeDefinition(modelNodeDescriptor, typeNodeClass)
                .GetValueOrThrow(UAException.Create);
            if (actualTypeDefinition is null)
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"Model node {modelNodeDescriptor} (for {typeNodeClass}: {expectedTypeDefinition}) does not exist.")
                {
                    EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor,
                    NodeDescriptor = modelNodeDescriptor.NodeDescriptor
                }.SetErrorId("BriviNex.{68840CF1}"));
            }

            // A failed supertype walk throws as well, so a false result here always means the type
            // chain was fully traced without a match.
            if (!(readOnlyModelProvider.IsTypeSameOrSubtypeOf(typeNodeClass,
                new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, actualTypeDefinition),
                expectedTypeDefinition).GetValueNotNullOrThrow(UAException.Create)))
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"Model node {modelNodeDescriptor} has an improper {typeNodeClass}, {actualTypeDefinition}. The expected type was {expectedTypeDefinition}.")
                {
                    EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor,
                    NodeDescriptor = modelNodeDescriptor.NodeDescriptor
                }.SetErrorId("BriviNex.{502E6942}"));
            }
        }

        /// <summary>
        /// Checks whether the node is type-compatible ('is of type') its type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="typeNodeClass">The type node's class.</param>
        /// <param name="expectedTypeDefinitions">The expected type definitions.</param>
        /// <returns>The index of the matching expected type definition.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [Throws(typeof(UAException))]
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        internal static int CheckType(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
            [NotNull, ItemNotNull] IEnumerable<UANodeDescriptor> expectedTypeDefinitions)
        {
            var actualTypeDefinition = readOnlyModelProvider.FindTypeDefinition(modelNodeDescriptor, typeNodeClass)
                .GetValueOrThrow(UAException.Create);
            if (actualTypeDefinition is null)
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"Model node {modelNodeDescriptor} does not exist.")
                {
                    EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor,
                    NodeDescriptor = modelNodeDescriptor.NodeDescriptor
                }.SetErrorId("BriviNex.{2FFAC06F}"));
            }

            // FindIndex returns the first matching expected type in sequence order, so when
            // several would match, the order of the sequence decides the index. A failed check
            // throws partway through the sequence.
            var index = expectedTypeDefinitions.FindIndex(descriptor => readOnlyModelProvider.IsTypeSameOrSubtypeOf(typeNodeClass,
                new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, actualTypeDefinition),
                descriptor).GetValueNotNullOrThrow(UAException.Create));
            // -1 means no expected type matched; the same holds for an empty sequence.
            if (index == -1)
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"Model node {modelNodeDescriptor} has an improper {typeNodeClass}.")
                {
                    EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor,
                    NodeDescriptor = modelNodeDescriptor.NodeDescriptor
                }.SetErrorId("BriviNex.{B0D5C53D}"));
            }
            return index;
        }
#pragma warning restore 618

        #endregion

        /// <summary>
        /// Searches the node for a direct or a transitive child node with the specified browse name.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="name">The name to find.</param>
        /// <returns>A successful result indicates that the search was performed; the value is the node
        /// with the specified browse name if exactly one was found, otherwise null.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeElement> FindSingleNodeByName([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters, [NotNull] string name)
        {
            var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
            if (!(browseResult.Succeeded))
                return ValueResult.FromFailed<UANodeElement>(browseResult);

            // Take(2) is enough to tell exactly one match from several without listing them all.
            // Zero matches and two or more matches both give a successful null, so a null value
            // does not say which of the two cases occurred.
            var list = browseResult.Value.Where(element => element.BrowseName.Name == name).Take(2).ToList();
            var uaNodeElement = list.Count == 1 ? list[0] : null;
            return ValueResult.Success(uaNodeElement);
        }

        /// <summary>
        /// Finds the supertype ID of the type node.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="typeModelNodeDescriptor">The model node.</param>
        /// <param name="typeNodeClasses">The type node classes to look for.</param>
        /// <returns>The ID of the reference node if found, otherwise null.
        /// If it was impossible to determine the supertype ID, the result object indicates a failure.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException))]
        internal static ValueResult<UANodeId> FindSupertypeId(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor typeModelNodeDescriptor,
            UANodeClass typeNodeClasses)
        {
            // HasSubtype points from a supertype to its subtype, so an inverse browse from the
            // type gives its supertype. BrowseOptional makes a type with no supertype a successful
            // null, while two or more supertypes give a failure.
            var supertypeResult = readOnlyModelProvider.BrowseOptional(typeModelNodeDescriptor,
                    new UABrowseParameters(typeNodeClasses, UAReferenceTypeIds.HasSubtype) { BrowseDirections = UABrowseDirections.Inverse });
            // A null element, meaning no supertype, maps to a null ID. IsTypeSameOrSubtypeOf
            // treats that as the top of the hierarchy.
            return supertypeResult.SelectValue(element => element?.NodeId);
        }

        /// <summary>
        /// Performs a 'Browse' operation, looking for the model node's type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="typeNodeClasses">The classes of the type node to look for.</param>
        /// <returns>Description of the result node if found, otherwise, a successful null.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeDescriptor> FindTypeDefinition([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClasses)
        {
            var browseResult = readOnlyModelProvider.BrowseTypeDefinition(modelNodeDescriptor, typeNodeClasses);
            if (!(browseResult.Succeeded))
            {
                // Care for models in which a link to type definition was optional
                var exception = browseResult.Exception;
                // A nonexistent node, or a failure carrying this error ID, is read as a node
                // without a type definition and turned into a successful null. Every other failure
                // is passed on, so callers can tell "no type definition" apart from "could not
                // find out".
                if ((UAInternalUtilities.IndicatesNonexistentNode(exception)) ||
                    ((exception as UAResultException)?.GetErrorId() == "BriviNex.{F41BAD31}"))
                    return ValueResult.Success((UANodeDescriptor)null); // No type definition
                return ValueResult.FromFailed<UANodeDescriptor>(browseResult);
            }
            return ValueResult.Success(browseResult.Value.ToUANodeDescriptor());
        }

        /// <summary>
        /// Searches the node for a direct or a transitive child node with the specified browse name.
        /// If an existing node is not found though an error occurs, a specifically endorsed namespace is searched for.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="name">The name to get.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <returns>A description of the found node.</returns>
        [NotNull]
        internal static ValueResult<UANodeElement> GetSingleNodeByName(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] UABrowseParameters browseParameters, [NotNull] string name)
        {
            // -1 selects the mode with no endorsed namespace.
            return readOnlyModelProvider.GetSingleNodeByName(modelNodeDescriptor, browseParameters, name, -1);
        }

        /// <summary>
        /// Searches the node for a direct or a transitive child node with the specified browse name.
        /// If an existing node is not found though an error occurs, a specifically endorsed namespace is searched for.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="name">The name to get.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="endorsedNamespaceIndex">The optional zero-based index of the namespace of endorsed
        /// reference node; pass -1 if none is endorsed.</param>
        /// <returns>A description of the found node.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<UANodeElement> GetSingleNodeByName(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            [NotNull] UABrowseParameters browseParameters, [NotNull] string name, int endorsedNamespaceIndex)
        {
            var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
            if (!(browseResult.Succeeded))
            {
                browseResult.Exception.AddDetail("OPC UA model provider getting single node by name.");
                browseResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}, name: '{name}'.");
                return ValueResult.FromFailed<UANodeElement>(browseResult);
            }

            // At first, try to find nodes with exactly matching browse name.

            var matchingNameElements = browseResult.Value.Where(element => element.BrowseName.Name == name).ToList();

            // -1 means no namespace is endorsed, and then only the plain single-match rule below
            // applies.
            if (endorsedNamespaceIndex != -1)
            {
                // If not found exactly one node, find out the first node in endorsed namespace, too.
                if (matchingNameElements.Count != 1)
                {
                    // With zero or several same-named elements, the first one whose browse name is
                    // in the endorsed namespace wins, even if others share both the name and the
                    // namespace. If none is in that namespace, the single-match rule below reports
                    // the zero or duplicate case as a failure.
                    var firstEndorsed = matchingNameElements.FirstOrDefault(element => element.BrowseName.NamespaceIndex == endorsedNamespaceIndex);
                    if (firstEndorsed != null)
                        return ValueResult.Success(firstEndorsed);
                }
            }

            // Reached with exactly one match, or with no endorsed element among the matches. Zero
            // or several matches make the result fail, and the added details record the name and
            // the browse parameters.
            var getResult = new UANodeElementCollection(matchingNameElements).SingleResult();
            if (!(getResult.Succeeded))
            {
                getResult.Exception.AddDetail("OPC UA model provider getting single node by name.");
                getResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}, name: '{name}'.");
            }
            return getResult;
        }

        /// <summary>
        /// Finds the type definition ID of the node.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The model node.</param>
        /// <param name="typeNodeClasses">The type node classes to look for.</param>
        /// <returns>The ID of the type definition node.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException))]
        internal static ValueResult<UANodeId> GetTypeDefinitionId(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, [NotNull] UAModelNodeDescriptor modelNodeDescriptor,
            UANodeClass typeNodeClasses)
        {
            // Takes the NodeId of the single type definition. Having none, or several, stays a
            // failure here, unlike FindTypeDefinition.
            return readOnlyModelProvider.BrowseTypeDefinition(modelNodeDescriptor, typeNodeClasses).SelectValue(
                descriptor => descriptor.NodeId);
        }

        /// <summary>
        /// Searches the node for a direct or a transitive child node with the specified browse name.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        /// <param name="name">The name to find.</param>
        /// <returns>A value result indicates if the node was found.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<bool> HasSingleNodeByName([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters, [NotNull] string name)
        {
            var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
            if (!(browseResult.Succeeded))
            {
                browseResult.Exception.AddDetail("OPC UA model provider probing single node by name.");
                browseResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}, name: '{name}'.");
                return ValueResult.FromFailed<bool>(browseResult);
            }
            // Take(2) stops after a second match. The count is 1 only when exactly one element has
            // the name, so duplicate names give false, the same as no match.
            return ValueResult.Success(browseResult.Value.Where(element => element.BrowseName.Name == name).Take(2).Count() == 1);
        }

        /// <summary>
        /// Checks whether the node is type-compatible ('is of object type') its object type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="expectedTypeDefinition">The expected object type definition, or null if any object type is OK.</param>
        [NotNull]
        internal static ValueResult<bool> IsOfObjectType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
#pragma warning disable 618
            // Convenience method
            return readOnlyModelProvider.IsOfType(modelNodeDescriptor, UANodeClass.ObjectType, expectedTypeDefinition);
#pragma warning restore 618
        }

        /// <summary>
        /// Checks whether the node is type-compatible ('is of type') its type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="typeNodeClass">The type node's class.</param>
        /// <param name="expectedTypeDefinition">The expected type definition.</param>
        [NotNull]
        internal static ValueResult<bool> IsOfType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass, [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
            // Only the match flag is kept. A node without a type definition yields false rather
            // than a failure.
            return readOnlyModelProvider.SafeCheckType(modelNodeDescriptor, typeNodeClass, expectedTypeDefinition).SelectValue(tuple => tuple.Item1);
        }

        /// <summary>
        /// Determines whether a type definition is the same or a supertype of an expected type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="typeNodeClasses">The type node classes to use in searching for supertypes.</param>
        /// <param name="actualTypeDefinition">The actual type definition.</param>
        /// <param name="expectedTypeDefinition">The expected type definition.</param>
        /// <returns>The result.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        internal static ValueResult<bool> IsTypeSameOrSubtypeOf([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            UANodeClass typeNodeClasses, [NotNull] UAModelNodeDescriptor actualTypeDefinition, [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
            // Walks up the HasSubtype chain one supertype per pass, comparing the current type
            // with the expected one at each step. It ends with true on a match, with false when no
            // supertype is found, and with a failure when a browse fails or a supertype lies
            // outside the model. Example: for actual type C whose chain is C, B, A, and expected
            // type A, the loop matches on the third pass after two supertype lookups.
            while (true)
            {
                if (actualTypeDefinition.NodeDescriptor.Match(expectedTypeDefinition))
                    return ValueResult.Success(true);

                // Get supertype
                var supertypeIdResult = readOnlyModelProvider.FindSupertypeId(actualTypeDefinition, typeNodeClasses);
                if (!(supertypeIdResult.Succeeded))
                    return ValueResult.FromFailed<bool>(supertypeIdResult);
                var supertypeId = supertypeIdResult.Value;
                if (supertypeId is null)
                    return ValueResult.Success(false);

                actualTypeDefinition = new UAModelNodeDescriptor(actualTypeDefinition.EndpointDescriptor, supertypeId);

                // Each supertype must be a node of the model before the loop goes on, so the walk
                // fails here instead of comparing or browsing a node that is not in the model.
                if (!(readOnlyModelProvider.IsModelNode(actualTypeDefinition)))
                { 
                    return ValueResult.Failure<bool>(new CustomException(
                        $"Supertype search in OPC UA model provider resulted in a type definition node that is not in the model: {actualTypeDefinition}.")
                        .SetErrorId("BriviNex.{C2625B74}"));
                }
            }
        }

        /// <summary>
        /// Checks and returns both the eventual result of a check, and in addition, the (first) actual type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="typeNodeClass">The type node's class.</param>
        /// <param name="expectedTypeDefinitions">The expected type definitions.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502")] // Avoid excessive complexity
        [SuppressMessage("Microsoft.Maintainability", "CA1506")] // Avoid excessive class coupling
        [NotNull]
        internal static ValueResult<(bool, UANodeDescriptor)> SafeCheckType(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass, [NotNull, ItemNotNull] IEnumerable<UANodeDescriptor> expectedTypeDefinitions)
        {
            var actualTypeDefinitionResult = readOnlyModelProvider.FindTypeDefinition(modelNodeDescriptor, typeNodeClass);
            if (!(actualTypeDefinitionResult.Succeeded))
                return ValueResult.FromFailed<(bool, UANodeDescriptor)>(actualTypeDefinitionResult);
            var actualTypeDefinition = actualTypeDefinitionResult.Value;
            // A node without a type definition is reported as a successful (false, null) instead
            // of a failure, so callers cannot tell it apart from a type mismatch except by the
            // null item.
            if (actualTypeDefinition is null)
                return ValueResult.Success((false, ((UANodeDescriptor)null)));

            // Stops at the first expected type that matches. An empty sequence gives (false,
            // actual type definition).
            foreach (var expectedTypeDefinition in expectedTypeDefinitions)
            {
                var isTypeSameOrSubtypeOfResult = readOnlyModelProvider.IsTypeSameOrSubtypeOf(typeNodeClass,
                    new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, actualTypeDefinition), expectedTypeDefinition);
                if (!(isTypeSameOrSubtypeOfResult.Succeeded))
                    return ValueResult.FromFailed<(bool, UANodeDescriptor)>(isTypeSameOrSubtypeOfResult);
                if (isTypeSameOrSubtypeOfResult.Value)
                    return ValueResult.Success((true, actualTypeDefinition));
            }
            // On a mismatch the actual type definition is still returned, so callers can report
            // what was found.
            return ValueResult.Success((false, actualTypeDefinition));
        }

#pragma warning disable 618
        /// <summary>
        /// Checks whether the node is compatible ('is of type') with its type definition.
        /// </summary>
        /// <param name="readOnlyModelProvider">The read-only OPC UA model provider.</param>
        /// <param name="modelNodeDescriptor">The descriptor of the model node to check.</param>
        /// <param name="typeNodeClass">The type node's class.</param>
        /// <param name="expectedTypeDefinition">The expected type definition.</param>
        [NotNull]
        internal static ValueResult<(bool, UANodeDescriptor)> SafeCheckType(
            [NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass, [NotNull] UANodeDescriptor expectedTypeDefinition)
        {
            // Wraps the single expected type in a one-element array, so the result matches the
            // multi-type overload called with just that type.
            return readOnlyModelProvider.SafeCheckType(modelNodeDescriptor, typeNodeClass, new []{expectedTypeDefinition});
        }
#pragma warning restore 618

        #endregion
    }
}
