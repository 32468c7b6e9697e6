using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Graphs;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Utilities;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using Info = BriviNex.BaseLib.Info;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="IUAReadOnlyPubSubSecurityKeyService"/> interface.
/// </summary>
[ComVisible(false)]
public static class IUAReadOnlyPubSubSecurityKeyServiceExtension
{
    /// <summary>
    /// Discovers security groups recursively within a folder path.
    /// </summary>
    /// <param name="readOnlyPubSubSecurityKeyService">The service to use for browsing.</param>
    /// <param name="securityGroupFolderPath">The folder path in the PubSub SecretsRoot.</param>
    /// <returns>
    /// The discovered security group elements.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    [NotNull, ItemNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static KeyedCollection<string, SecurityGroupElement> BrowseSecurityGroups(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        [NotNull, ItemNotNull] IReadOnlyList<string> securityGroupFolderPath,
        bool recursive)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        Always.RequiresAllNotNull(securityGroupFolderPath);

        // The path is copied once so every lookup below reuses the same list instead of
        // enumerating the caller's list again.
        var securityGroupFolderList = securityGroupFolderPath.ToList();

        var securityGroupElements = new SelectorDefinedKeyedCollection<string, SecurityGroupElement>(
            element => element.SecurityGroupId);

        // Each listed id is resolved in the folder where it resides, which is searched for when
        // browsing recursively, and a missing element raises
        // UALogicalException from GetSecurityGroupElement.
        foreach (var element in readOnlyPubSubSecurityKeyService.ListSecurityGroupIds(securityGroupFolderList, recursive)
                     .Select(id => readOnlyPubSubSecurityKeyService.GetSecurityGroupElement(id,
                         (recursive ? readOnlyPubSubSecurityKeyService.SearchSecurityGroup(securityGroupFolderList, id) : null)
                         ?? (IReadOnlyList<string>)securityGroupFolderList)))
        {
            // The collection is keyed by SecurityGroupId and rejects duplicate keys, so when the
            // listing yields the same id twice, only the first element is kept and no exception is
            // raised.
            if (!securityGroupElements.Contains(element.SecurityGroupId))
                securityGroupElements.Add(element);
        }

        // An empty result is returned as an empty collection, never null.
        return securityGroupElements;
    }

    /// <summary>
    /// Creates a tree traversable object that provides access to the whole security key service tree.
    /// </summary>
    /// <returns>
    /// Tree traversable object.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    /// <remarks>
    /// This method uses the
    /// <see cref="UAPubSubSecurityKeyServiceNodeTreeTraversal.SecurityKeyService"/> method.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ITreeTraversable<UAPubSubSecurityKeyServiceNodeTreePosition> BrowseTree(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);

        return BrowseTree(readOnlyPubSubSecurityKeyService, UAPubSubSecurityKeyServiceTreeNodeTypes.All);
    }

    /// <summary>
    /// Creates a tree traversable object that provides access to the whole security key service tree.
    /// </summary>
    /// <param name="treeNodeTypes">
    /// Type of nodes that come up in the tree.
    /// </param>
    /// <returns>
    /// Tree traversable object.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    /// <remarks>
    /// This method uses the
    /// <see cref="UAPubSubSecurityKeyServiceNodeTreeTraversal.SecurityKeyService"/> method.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static ITreeTraversable<UAPubSubSecurityKeyServiceNodeTreePosition> BrowseTree(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        UAPubSubSecurityKeyServiceTreeNodeTypes treeNodeTypes)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        // The root position of the tree is the key service node, so a node type mask without that
        // flag would have no root to start from and is rejected.
        Always.Requires(treeNodeTypes.HasFlag(UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityKeyService),
            $"The {nameof(treeNodeTypes)} arguments must include {nameof(UAPubSubSecurityKeyServiceTreeNodeTypes)}.{nameof(UAPubSubSecurityKeyServiceTreeNodeTypes.SecurityKeyService)}.");

        // One element object is created per traversable and shared by every traverser it creates.
        var securityKeyServiceElement = new Info();
        // Nothing is browsed here; each traverser calls the service lazily, so OPC-UA errors
        // surface during traversal rather than from this call.
        return new TreeTraverserCreatorTreeTraversable<UAPubSubSecurityKeyServiceNodeTreePosition>(
            () => new FunctionDefinedTreeTraverser<UAPubSubSecurityKeyServiceNodeTreePosition>(
                () => UAPubSubSecurityKeyServiceNodeTreeTraversal.SecurityKeyService(null, securityKeyServiceElement, treeNodeTypes, readOnlyPubSubSecurityKeyService))
        );
    }

    /// <summary>
    /// Gets a security group element.
    /// </summary>
    /// <param name="securityGroupId">The security group identifier.</param>
    /// <param name="securityGroupFolderPath">The folder path of the security group.</param>
    /// <returns>
    /// The security group element.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    /// <exception cref="UALogicalException">The security group element was not found.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static SecurityGroupElement GetSecurityGroupElement(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        [NotNull] string securityGroupId,
        [CanBeNull, ItemNotNull] IReadOnlyList<string> securityGroupFolderPath)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        Always.RequiresNullOrAllNotNull(securityGroupFolderPath);
        Always.RequiresNotNull(securityGroupId);

        var element = readOnlyPubSubSecurityKeyService.FindSecurityGroupElement(securityGroupId, securityGroupFolderPath);

        if (element == null)
        {
            // A null path means the SecretsRoot itself and is shown as an empty folder string in
            // the message.
            var securityGroupFolderPathString = securityGroupFolderPath == null
                ? string.Empty
                : UAPubSubSecurityKeyServiceUtilities.MakeSecurityGroupFolderPathString(securityGroupFolderPath);

            var exception = new CustomException(
                    $"Could not find security group element '{securityGroupId}' in folder \"{securityGroupFolderPathString}\" in OPC-UA Security Key Service (SKS)."
                )
                .SetErrorId("BriviNex.{BC1BC251}");

            // Empty ids and empty folder names pass the null checks above but cannot match any
            // element, so they are reported as extra detail to explain the failure.
            if (string.IsNullOrEmpty(securityGroupId))
            {
                exception.AddDetail("Security group Id must not be empty.");
            }

            if (securityGroupFolderPath != null)
            {
                if (securityGroupFolderPath.Any(string.IsNullOrEmpty))
                    exception.AddDetail("No element in security group folder path can be empty.");
            }

            // A missing element is a logical error, distinct from the OPC-UA communication errors
            // thrown by the lookup.
            throw UALogicalException.Create(exception);
        }

        return element;
    }


    /// <summary>
    /// Gets a security group element.
    /// </summary>
    /// <param name="securityGroupId">The security group identifier.</param>
    /// <returns>
    /// The security group element.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    /// <exception cref="UALogicalException">The security group element was not found.</exception>
    /// <remarks>
    /// This method assumes that the security group is placed directly within the SecretsRoot.
    /// </remarks>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static SecurityGroupElement GetSecurityGroupElement(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        [NotNull] string securityGroupId)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        Always.RequiresNotNull(securityGroupId);

        // Passing null as the folder path selects the SecretsRoot directly, with no recursion.
        return readOnlyPubSubSecurityKeyService.GetSecurityGroupElement(securityGroupId, null);
    }

    /// <summary>
    /// Gets security keys.
    /// </summary>
    /// <param name="securityGroupId">The security group identifier.</param>
    /// <param name="startingTokenId">Id of the first security token to return.</param>
    /// <param name="requestedKeyCount">Number of security keys requested.</param>
    /// <returns>
    /// The security keys information.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    /// <exception cref="UALogicalException">The security group was not found.</exception>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static SecurityKeysInfo GetSecurityKeys(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        [NotNull] string securityGroupId,
        [ValueLimits(0, UInt32.MaxValue)] long startingTokenId,
        [ValueLimits(0, UInt32.MaxValue)] long requestedKeyCount)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        Always.RequiresNotNull(securityGroupId);
        // Both values use long but must fit an unsigned 32-bit value: 0 through 4294967295 is
        // accepted, while -1 or 4294967296 throws ArgumentOutOfRangeException.
        Always.Requires<ArgumentOutOfRangeException>(
            startingTokenId >= 0 && startingTokenId <= uint.MaxValue, nameof(startingTokenId));
        Always.Requires<ArgumentOutOfRangeException>(
            requestedKeyCount >= 0 && requestedKeyCount <= uint.MaxValue, nameof(requestedKeyCount));

        var arguments = new UAGetSecurityKeysArguments(securityGroupId, startingTokenId, requestedKeyCount);
        return readOnlyPubSubSecurityKeyService.GetSecurityKeys(arguments);
    }

    /// <summary>
    /// Lists the identifiers of <i>all</i> security groups in the whole PubSub SecretsRoot,
    /// which is equivalent of specifying an empty security group folder path and recursive browsing.
    /// </summary>
    /// <returns>Collection of security group identifiers.</returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    [NotNull, ItemNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static StringCollection ListAllSecurityGroupIds(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);

        // An empty folder path stands for the SecretsRoot, and recursive listing covers every
        // subfolder.
        return readOnlyPubSubSecurityKeyService.ListSecurityGroupIds(Array.Empty<string>(), true);
    }

    /// <summary>
    /// Searches a security group anywhere in the SKS folder tree.
    /// </summary>
    /// <param name="securityGroupId">The security group Id to search.</param>
    /// <returns>
    /// SKS folder path where the security group is located; <c>null</c> if not found.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    [CanBeNull, ItemNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static string[] SearchSecurityGroup(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        [NotNull] string securityGroupId)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        Always.RequiresNotNull(securityGroupId);

        return readOnlyPubSubSecurityKeyService.SearchSecurityGroup(Array.Empty<string>(), securityGroupId);
    }

    /// <summary>
    /// Searches a security group anywhere in the SKS folder tree.
    /// </summary>
    /// <param name="securityGroupFolderPath">The folder path of the security group.</param>
    /// <param name="securityGroupId">The security group Id to search.</param>
    /// <returns>
    /// SKS folder path where the security group is located; <c>null</c> if not found.
    /// </returns>
    /// <exception cref="UAException">OPC-UA error occurred.</exception>
    [CanBeNull, ItemNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    [Throws(typeof(UALogicalException))]
    public static string[] SearchSecurityGroup(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService,
        [NotNull, ItemNotNull] IReadOnlyList<string> securityGroupFolderPath,
        [NotNull] string securityGroupId)
    {
        Always.RequiresNotNull(readOnlyPubSubSecurityKeyService);
        Always.RequiresAllNotNull(securityGroupFolderPath);
        Always.RequiresNotNull(securityGroupId);

        // The path is copied to an array because it is both listed and extended for each child
        // folder below.
        var startFolderPathArray = securityGroupFolderPath.ToArray();
        // Groups directly in the current folder are checked before descending, so the shallowest
        // match is found first; a copy is returned so callers cannot alter the working array.
        if (readOnlyPubSubSecurityKeyService.ListSecurityGroupIds(startFolderPathArray, false).Contains(securityGroupId))
            return startFolderPathArray.ToArray();

        // Depth-first search in the order folder names are listed; the first match wins, even when
        // the same id exists in several folders.
        foreach (var securityGroupFolderName in readOnlyPubSubSecurityKeyService.ListSecurityGroupFolderNames(startFolderPathArray))
        {
            // Each recursion builds a new path one folder longer, so the current path is never
            // modified.
            var value = readOnlyPubSubSecurityKeyService
                .SearchSecurityGroup(startFolderPathArray.AppendOne(securityGroupFolderName).ToList(),
                    securityGroupId);
            if (value != null)
                return value;
        }

        // Null, not an empty array, signals not found, because an empty array is a valid result
        // meaning the SecretsRoot.
        return null;
    }

    /// <summary>
    /// Gives a new object that traces the method calls and property accesses in the given <see cref="IUAReadOnlyPubSubSecurityKeyService"/> object.
    /// </summary>
    [NotNull]
    internal static IUAReadOnlyPubSubSecurityKeyService Trace(
        [NotNull] this IUAReadOnlyPubSubSecurityKeyService readOnlyPubSubSecurityKeyService)
    {
        return new UATracingReadOnlyPubSubSecurityKeyService(
            Check.PassThroughNonNull(readOnlyPubSubSecurityKeyService));
    }
}
