using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping.Extensions
{

#region Public Types

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// Extensions methods of the <see cref="AbstractMapping"/> class.
/// </summary>
[ComVisible(false)]
public static class AbstractMappingExtension
{
    /// <summary>
    /// Reports whether the mapping belongs to the specified object.
    /// </summary>
    /// <param name="abstractMapping">Mapping on which the method is invoked.</param>
    /// <param name="targetObject">Target object to compare against.</param>
    /// <param name="recurse">Specifies whether the top-level mapping should be considered. If <c>true</c>, then all parent mappings are considered as well.</param>
    /// <returns><c>true</c> when belongs, <c>false</c> otherwise.</returns>
    /// <exception cref="System.ArgumentException"><c>abstractMapping.LinkingTarget</c> is null; if a mapping has no linking target, it cannot determine whether it belongs to anything.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public static bool BelongsTo([NotNull] this AbstractMapping abstractMapping,
        [NotNull] object targetObject, bool recurse)
    {
        ContractUtils.RequiresNotNull(abstractMapping, "abstractMapping");
        ContractUtils.RequiresNotNull(targetObject, "targetObject");
        // BelongsTo needs a linking target, so a mapping without one is rejected with
        // ArgumentException rather than returning false.
        System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(abstractMapping.LinkingTarget != null, "Cannot determine whether the mapping belongs to a target object, because there is no linking target.");
        // With recurse false, only the top-level mapping is compared; with true, parent mappings
        // are checked as well.
        return abstractMapping.LinkingTarget.MemberPathBelongsTo(targetObject, recurse);
    }

    /// <summary>
    /// Gets the target object from the mapping. (The object that is the outermost object according
    /// to the linking target path.)
    /// </summary>
    /// <param name="abstractMapping">Mapping on which the method is invoked.</param>
    /// <exception cref="ArgumentException"><c>abstractMapping.LinkingTarget</c> is null.</exception>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static object GetTargetObject([NotNull] this AbstractMapping abstractMapping)
    {
        ContractUtils.RequiresNotNull(abstractMapping, "abstractMapping");
        // A mapping with no linking target has no target object, so this is reported as
        // ArgumentException before anything is read.
        System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(abstractMapping.LinkingTarget != null, "Cannot get a target object from the mapping when there is no linking target.");
        ContractUtils.EnsuresNotNullResult<object>();
        // The target is reached from the outermost member of the linking path, not from the
        // mapping's own member.
        LinkingObjectContainer availableTarget = abstractMapping.LinkingTarget.OutermostMember.AvailableLinkingTarget.LinkingTarget;
        // A null value here is taken as a broken assumption rather than a normal case, so it is
        // asserted and never returned.
        System.Diagnostics.Contracts.Contract.Assert(availableTarget.Value != null, "Since the mapping has a linking target, the value can be assumed to be non-null.");
        return availableTarget.Value;
    }
}

/////////////////////////////////////////////////////////////////////////////

#endregion // Public Types

} // namespace BriviNex.BaseLib.LiveMapping.Extensions
