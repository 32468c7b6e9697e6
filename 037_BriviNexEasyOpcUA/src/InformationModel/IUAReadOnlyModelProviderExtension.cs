/*
 * Extension helpers that build node browsing, name lookup and type checking on top of the
 * provider's Browse call and its IsModelNode check. Results are passed back as ValueResult values,
 * so most failures are returned rather than thrown; only the CheckType and CheckObjectType methods
 * throw UAException. Type checks follow one chain: FindTypeDefinition follows the
 * HasTypeDefinition reference, then IsTypeSameOrSubtypeOf climbs inverse HasSubtype references
 * through FindSupertypeId and BrowseOptional until it reaches the expected type or runs out of
 * supertypes. The methods keep no state of their own; Cache wraps a provider in a caching
 * decorator so that repeated lookups can reuse results.
 */
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Portable;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.InformationModel
// ReSharper restore CheckNamespace
{

////*****************************************************************************
//***
////    For internal use by the library only.
//***

internal static class IUAReadOnlyModelProviderExtension
{
    #region Utilities

    /// <summary>
    /// Gives the browse names of the child objects that BrowseObjects finds, in the same order;
    /// BrowseName.NamespaceIndex is dropped, so two objects from different namespaces can yield the
    /// same string.
    /// </summary>
    [NotNull]
    internal static ValueResult<StringCollection> BrowseObjectNames([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UABrowseDirections browseDirections,
        [NotNull] UANodeId referenceTypeId, [CanBeNull] UANodeDescriptor expectedTypeDefinition)
    {
        // The projection is applied through SelectValue, so a failed BrowseObjects result reaches
        // the caller as a failure rather than as an empty collection.
        return readOnlyModelProvider.BrowseObjects(modelNodeDescriptor, browseDirections,
                referenceTypeId, expectedTypeDefinition)
            .SelectValue(collection => new StringCollection(collection
                .Select(element => element.BrowseName.Name)));
    }

    /// <summary>
    /// Browses for Object-class nodes along the given reference type and can filter them by type
    /// definition, keeping the order the browse returned.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElementCollection> BrowseObjects([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UABrowseDirections browseDirections,
        [NotNull] UANodeId referenceTypeId, [CanBeNull] UANodeDescriptor expectedTypeDefinition)
    {
        var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor,
            new UABrowseParameters(UANodeClass.Object, browseDirections, referenceTypeId));
        // When no type is expected, the browse result is returned unfiltered, and so is a browse
        // failure.
        if (expectedTypeDefinition is null)
            return browseResult;
        if (!browseResult.Succeeded)
            return browseResult;
        var collection = browseResult.Value;
        var resultCollection = new UANodeElementCollection();
        foreach (var element in collection)
        {
            // Each candidate is checked on the same endpoint as the parent, counting subtypes as
            // matches. Every candidate costs its own type-definition browse and supertype walk.
            var elementIsOfObjectTypeResult = readOnlyModelProvider.IsOfObjectType(
                new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, element),
                expectedTypeDefinition);
            // A failed type check on any single element fails the whole call, and the elements
            // gathered so far are discarded.
            if (!elementIsOfObjectTypeResult.Succeeded)
                return ValueResult.FromFailed<UANodeElementCollection>(elementIsOfObjectTypeResult);
            if (elementIsOfObjectTypeResult.Value)
                resultCollection.Add(element);
        }
        return ValueResult.Success(resultCollection);
    }

    /// <summary>
    /// Returns a success holding null when the browse finds nothing, instead of a failure.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> BrowseOptional([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters)
    {
        var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
        // The failed result's exception gets context appended before it is wrapped as the new
        // result type, so callers see what was being browsed.
        if (!browseResult.Succeeded)
        {
            // Improve exception if it occurs
            browseResult.Exception.AddDetail("OPC UA model provider browsing for an optional node.");
            browseResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}.");
            return ValueResult.FromFailed<UANodeElement>(browseResult);
        }
        var nodeElementCollection = browseResult.Value;
        if (nodeElementCollection.Count == 0)
            return ValueResult.Success<UANodeElement>(null);
        // A non-empty collection is passed to SingleResult, which decides the outcome for one
        // match and for several.
        return nodeElementCollection.SingleResult();
    }

    /// <summary>
    /// Like BrowseOptional, except that an empty browse result is not treated as a success; the
    /// whole collection goes to SingleResult.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> BrowseSingle([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters)
    {
        var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
        if (!browseResult.Succeeded)
        {
            // Improve exception if it occurs
            browseResult.Exception.AddDetail("OPC UA model provider browsing for a single node.");
            browseResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}.");
            return ValueResult.FromFailed<UANodeElement>(browseResult);
        }
        return browseResult.Value.SingleResult();
    }

    /// <summary>
    /// Uses ObjectType | VariableType as the default, so the lookup works for both object nodes and
    /// variable nodes.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> BrowseTypeDefinition([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        return readOnlyModelProvider.BrowseTypeDefinition(modelNodeDescriptor,
            UANodeClass.ObjectType | UANodeClass.VariableType);
    }

    /// <summary>
    /// Follows the HasTypeDefinition reference and limits the target to the given node classes. A
    /// node without a type definition is handled by BrowseSingle's rules, not reported as null.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> BrowseTypeDefinition([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClasses)
    {
        var browseParameters = new UABrowseParameters(typeNodeClasses, new[] { UAReferenceTypeIds.HasTypeDefinition });
        return readOnlyModelProvider.BrowseSingle(modelNodeDescriptor, browseParameters);
    }

    /// <summary>
    /// Throwing form of IsOfObjectType, fixed to the ObjectType node class.
    /// </summary>
    [Throws(typeof(UAException))]
    internal static void CheckObjectType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UANodeDescriptor expectedTypeDefinition)
    {
        readOnlyModelProvider.CheckType(modelNodeDescriptor, UANodeClass.ObjectType, expectedTypeDefinition);
    }

    /// <summary>
    /// Each call creates a new caching wrapper around the provider, so a cache is shared only by
    /// callers that keep the returned instance.
    /// </summary>
    [NotNull]
    internal static IUAReadOnlyModelProvider Cache([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider)
    {
        return new UACachingReadOnlyModelProvider(readOnlyModelProvider);
    }

    /// <summary>
    /// Throws in two cases: when the node has no type definition (FindTypeDefinition yields null),
    /// and when the node's type is neither the expected type nor one of its subtypes. Browse
    /// failures are also rethrown through UAException.Create.
    /// </summary>
    [Throws(typeof(UAException))]
    internal static void CheckType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
        [NotNull] UANodeDescriptor expectedTypeDefinition)
    {
        // FindTypeDefinition turns a missing node into a null value rather than a failure, which
        // is why the null case below reports that the node does not exist.
        UANodeDescriptor actualTypeDefinition =
            readOnlyModelProvider.FindTypeDefinition(modelNodeDescriptor, typeNodeClass).GetValueOrThrow(UAException.Create);
        if (actualTypeDefinition is null)
            throw UAException.Create(
                new UAInvalidReferenceException($"Model node {modelNodeDescriptor} (for {typeNodeClass}: {expectedTypeDefinition}) does not exist.")
                { EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor, NodeDescriptor = modelNodeDescriptor.NodeDescriptor }
                    .SetErrorId("BriviNex.{68840CF1}"));
        // The actual type definition is placed on the endpoint of the original node, so the
        // supertype walk runs on the same server.
        var isTypeSameOrSubtypeOfResult = readOnlyModelProvider.IsTypeSameOrSubtypeOf(typeNodeClass,
            new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, actualTypeDefinition), expectedTypeDefinition);
        if (!isTypeSameOrSubtypeOfResult.GetValueNotNullOrThrow(UAException.Create))
            throw UAException.Create(
                new UAInvalidReferenceException($"Model node {modelNodeDescriptor} has an improper {typeNodeClass}, {actualTypeDefinition}. The expected type was {expectedTypeDefinition}.")
                    { EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor, NodeDescriptor = modelNodeDescriptor.NodeDescriptor }
                        .SetErrorId("BriviNex.{502E6942}"));
    }

    /// <summary>
    /// Checks against several allowed types and returns the position of the first one that the
    /// node's type matches, so the order of expectedTypeDefinitions decides the result when the
    /// allowed types overlap. For example, with [BaseObjectType, FolderType] a folder node yields
    /// 0.
    /// </summary>
    [Throws(typeof(UAException))]
    internal static int CheckType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
        [NotNull, ItemNotNull] System.Collections.Generic.IEnumerable<UANodeDescriptor> expectedTypeDefinitions)
    {
        UANodeDescriptor actualTypeDefinition =
            readOnlyModelProvider.FindTypeDefinition(modelNodeDescriptor, typeNodeClass).GetValueOrThrow(UAException.Create);
        if (actualTypeDefinition is null)
            throw UAException.Create(
                new UAInvalidReferenceException($"Model node {modelNodeDescriptor} does not exist.")
                { EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor, NodeDescriptor = modelNodeDescriptor.NodeDescriptor }
                    .SetErrorId("BriviNex.{2FFAC06F}"));
        // The predicate throws on a failed supertype walk, so a browse error stops the search
        // instead of counting as a non-match.
        int index = expectedTypeDefinitions.FindIndex(descriptor =>
            readOnlyModelProvider.IsTypeSameOrSubtypeOf(typeNodeClass,
                    new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, actualTypeDefinition), descriptor)
                .GetValueNotNullOrThrow(UAException.Create));
        // -1 means no expected type matched, which is reported as an improper type.
        if (index == -1)
            throw UAException.Create(
                new UAInvalidReferenceException($"Model node {modelNodeDescriptor} has an improper {typeNodeClass}.")
                    { EndpointDescriptor = modelNodeDescriptor.EndpointDescriptor, NodeDescriptor = modelNodeDescriptor.NodeDescriptor }
                        .SetErrorId("BriviNex.{B0D5C53D}"));
        return index;
    }

    /// <summary>
    /// Unlike GetSingleNodeByName, this method treats zero matches and more than one match alike:
    /// both give a success holding null.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> FindSingleNodeByName([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters, [NotNull] string name)
    {
        var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
        if (!browseResult.Succeeded)
            return ValueResult.FromFailed<UANodeElement>(browseResult);
        // Take(2) stops scanning after a second match, because knowing that there is more than one
        // is enough to rule out a unique result.
        var result = browseResult.Value.Where(element => element.BrowseName.Name == name).Take(2).ToList();
        return ValueResult.Success(result.Count == 1 ? result[0] : null);
    }

    /// <summary>
    /// Returns the node id of the type's direct supertype, found by an inverse HasSubtype browse,
    /// or null at the top of the hierarchy.
    /// </summary>
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(System.InvalidOperationException))]
    internal static ValueResult<UANodeId> FindSupertypeId([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor typeModelNodeDescriptor, UANodeClass typeNodeClasses)
    {
        var browseResult = readOnlyModelProvider.BrowseOptional(typeModelNodeDescriptor,
            new UABrowseParameters(typeNodeClasses, UAReferenceTypeIds.HasSubtype) { BrowseDirections = UABrowseDirections.Inverse });
        // BrowseOptional yields null when no supertype exists; the null-conditional operator keeps
        // that null instead of dereferencing it.
        return browseResult.SelectValue(element => element?.NodeId);
    }

    /// <summary>
    /// Gives the node's type definition, or a success holding null when the node itself appears not
    /// to exist. Any other browse failure is passed on.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeDescriptor> FindTypeDefinition([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClasses)
    {
        var browseResult = readOnlyModelProvider.BrowseTypeDefinition(modelNodeDescriptor, typeNodeClasses);
        if (!browseResult.Succeeded)
        {
            var exception = browseResult.Exception;
            // Besides errors that UAUtilities classifies as a non-existent node, one specific
            // UAResultException error id is also mapped to null. Callers such as CheckType and
            // SafeCheckType depend on this to tell a missing node from a real failure.
            if (UAUtilities.IndicatesNonExistentNode(exception)
                || exception is UAResultException resultException && resultException.GetErrorId() == "{F41BAD31}")
                return ValueResult.Success<UANodeDescriptor>(null);
            return ValueResult.FromFailed<UANodeDescriptor>(browseResult);
        }

        return ValueResult.Success(browseResult.Value.ToUANodeDescriptor());
    }

    /// <summary>
    /// -1 is the sentinel for no endorsed namespace, so this overload needs exactly one match by
    /// name.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> GetSingleNodeByName([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters, [NotNull] string name)
    {
        return GetSingleNodeByName(readOnlyModelProvider, modelNodeDescriptor, browseParameters, name,
            -1);
    }

    /// <summary>
    /// Requires a unique browse-name match. When a namespace index is endorsed and the name is
    /// missing or ambiguous, an element in that namespace is chosen.
    /// </summary>
    [NotNull]
    internal static ValueResult<UANodeElement> GetSingleNodeByName([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters, [NotNull] string name, int endorsedNamespaceIndex)
    {
        var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
        if (!browseResult.Succeeded)
        {
            // Improve exception if it occurs
            browseResult.Exception.AddDetail("OPC UA model provider getting single node by name.");
            browseResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}, name: '{name}'.");
            return ValueResult.FromFailed<UANodeElement>(browseResult);
        }

        // Matching compares only the name part of the browse name, so nodes from different
        // namespaces with equal names all match here.
        var matchingElements = browseResult.Value.Where(element => (element.BrowseName.Name == name)).ToList();
        // Endorsement applies only when the match count is not exactly one. A single match is
        // returned even if it lies outside the endorsed namespace. Example: two "Status" children
        // in namespaces 2 and 3 with endorsement 3 give the namespace-3 node; if the name has no
        // matches, the search finds nothing and the call falls through.
        if (endorsedNamespaceIndex != -1 && matchingElements.Count != 1)
        {
            // If several elements share the endorsed namespace, the first one in browse order
            // wins.
            UANodeElement endorsedElement = matchingElements.FirstOrDefault(element => (element.BrowseName.NamespaceIndex == endorsedNamespaceIndex));
            if (endorsedElement is not null)
                return ValueResult.Success(endorsedElement);
        }

        // SingleResult gets the filtered matches, so the method fails rather than returning null
        // when there are zero matches or an unresolved duplicate.
        var result = new UANodeElementCollection(matchingElements).SingleResult();
        if (!result.Succeeded)
        {
            // Improve exception if it occurs
            result.Exception.AddDetail("OPC UA model provider getting single node by name.");
            result.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}, name: '{name}'.");
        }
        return result;
    }

    /// <summary>
    /// Unlike FindTypeDefinition, this method does not map a non-existent node to null; any
    /// BrowseSingle failure comes back as a failure.
    /// </summary>
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(System.InvalidOperationException))]
    internal static ValueResult<UANodeId> GetTypeDefinitionId([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClasses)
    {
        return readOnlyModelProvider.BrowseTypeDefinition(modelNodeDescriptor, typeNodeClasses)
            .SelectValue(descriptor => descriptor.NodeId);
    }

    /// <summary>
    /// True only when exactly one child has this browse name. Zero matches and duplicates both give
    /// false, not a failure.
    /// </summary>
    [NotNull]
    internal static ValueResult<bool> HasSingleNodeByName([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UABrowseParameters browseParameters, [NotNull] string name)
    {
        var browseResult = readOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
        if (!browseResult.Succeeded)
        {
            // Improve exception if it occurs
            browseResult.Exception.AddDetail("OPC UA model provider probing single node by name.");
            browseResult.Exception.AddDetail($"Model node: {modelNodeDescriptor}, browse parameters: {browseParameters}, name: '{name}'.");
            return ValueResult.FromFailed<bool>(browseResult);
        }
        return ValueResult.Success(browseResult.Value.Where(element => element.BrowseName.Name == name).Take(2).Count() == 1);
    }

    [NotNull]
    internal static ValueResult<bool> IsOfObjectType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, [NotNull] UANodeDescriptor expectedTypeDefinition)
    {
        return readOnlyModelProvider.IsOfType(modelNodeDescriptor, UANodeClass.ObjectType, expectedTypeDefinition);
    }

    /// <summary>
    /// Non-throwing type test. A missing node gives false, and browse failures are returned as
    /// failures.
    /// </summary>
    [NotNull]
    internal static ValueResult<bool> IsOfType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
        [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
        [NotNull] UANodeDescriptor expectedTypeDefinition)
    {
        return readOnlyModelProvider.SafeCheckType(modelNodeDescriptor, typeNodeClass, expectedTypeDefinition)
            .SelectValue(tuple => tuple.fittingType);
    }

    /// <summary>
    /// Walks up the type hierarchy from actualTypeDefinition one supertype at a time and succeeds
    /// with true as soon as a node matches the expected descriptor. Example: starting at FolderType
    /// with BaseObjectType expected, it checks FolderType and then moves to its supertype,
    /// BaseObjectType, which matches.
    /// </summary>
    [NotNull]
    [Throws(typeof(System.ArgumentNullException))]
    internal static ValueResult<bool> IsTypeSameOrSubtypeOf([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider, UANodeClass typeNodeClasses,
        [NotNull] UAModelNodeDescriptor actualTypeDefinition, [NotNull] UANodeDescriptor expectedTypeDefinition)
    {
        do
        {
            // The match test runs before the supertype lookup, so a type counts as matching
            // itself.
            if (actualTypeDefinition.NodeDescriptor.Match(expectedTypeDefinition))
                return ValueResult.Success(true);
            var getSupertypeResult = readOnlyModelProvider.FindSupertypeId(actualTypeDefinition, typeNodeClasses);
            if (!getSupertypeResult.Succeeded)
                return ValueResult.FromFailed<bool>(getSupertypeResult);
            var superTypeId = getSupertypeResult.Value;
            // A null supertype means the top of the hierarchy was reached without a match.
            if (superTypeId is null)
                return ValueResult.Success(false);
            actualTypeDefinition = new UAModelNodeDescriptor(actualTypeDefinition.EndpointDescriptor, superTypeId);
        }
        while (readOnlyModelProvider.IsModelNode(actualTypeDefinition));
        // Reached only when a supertype lies outside the model. This is reported as a failure, not
        // as false.
        return ValueResult.Failure<bool>(
            new CustomException($"Supertype search in OPC UA model provider resulted in a type definition node that is not in the model: {actualTypeDefinition}.")
                .SetErrorId("BriviNex.{C2625B74}"));
    }

    /// <summary>
    /// Returns whether the node's type fits any expected type, together with the actual type
    /// definition, so callers can report what was found. Expected types are tried in order, and the
    /// first fit ends the search.
    /// </summary>
    [NotNull]
    internal static ValueResult<(bool fittingType, UANodeDescriptor actualTypeDefinition)>
        SafeCheckType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
            [NotNull, ItemNotNull] System.Collections.Generic.IEnumerable<UANodeDescriptor> expectedTypeDefinitions)
    {
        var getActualTypeDefinitionResult = readOnlyModelProvider.FindTypeDefinition(modelNodeDescriptor, typeNodeClass);
        if (!getActualTypeDefinitionResult.Succeeded)
            return ValueResult.FromFailed<(bool, UANodeDescriptor)>(getActualTypeDefinitionResult);
        UANodeDescriptor actualTypeDefinition = getActualTypeDefinitionResult.Value;
        // A node without a type definition, for example one that does not exist, gives (false,
        // null) as a success, not a failure.
        if (actualTypeDefinition is null)
            return ValueResult.Success((false, (UANodeDescriptor)null));
        foreach (var descriptor in expectedTypeDefinitions)
        {
            var sameOrSubtypeResult = readOnlyModelProvider.IsTypeSameOrSubtypeOf(typeNodeClass,
                new UAModelNodeDescriptor(modelNodeDescriptor.EndpointDescriptor, actualTypeDefinition), descriptor);
            // A failure during any supertype walk ends the loop, and the remaining expected types
            // are not tried.
            if (!sameOrSubtypeResult.Succeeded)
                return ValueResult.FromFailed<(bool, UANodeDescriptor)>(sameOrSubtypeResult);
            if (sameOrSubtypeResult.Value)
                return ValueResult.Success((true, actualTypeDefinition));
        }
        // An empty expectedTypeDefinitions also arrives here, giving false together with the
        // actual type.
        return ValueResult.Success((false, actualTypeDefinition));
    }

    /// <summary>
    /// Single-type overload that wraps the descriptor in a one-element array, so both overloads
    /// share the same rules.
    /// </summary>
    [NotNull]
    internal static ValueResult<(bool fittingType, UANodeDescriptor actualTypeDefinition)>
        SafeCheckType([NotNull] this IUAReadOnlyModelProvider readOnlyModelProvider,
            [NotNull] UAModelNodeDescriptor modelNodeDescriptor, UANodeClass typeNodeClass,
            [NotNull] UANodeDescriptor expectedTypeDefinition)
    {
        return readOnlyModelProvider.SafeCheckType(modelNodeDescriptor, typeNodeClass,
            new[] { expectedTypeDefinition });
    }

    #endregion
}

}
