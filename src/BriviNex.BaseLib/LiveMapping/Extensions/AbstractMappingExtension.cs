using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.LiveMapping.Extensions;

/// <summary>
/// Extension methods to <see cref="AbstractMapping"/> class.
/// </summary>
[ComVisible(false)]
public static class AbstractMappingExtension
{
    /// <summary>
    /// Gets a target object from the mapping.
    /// </summary>
    [NotNull]
    public static object GetTargetObject([NotNull] this AbstractMapping abstractMapping)
    {
        // Contract
        Always.RequiresNotNull(abstractMapping, nameof(abstractMapping));
        Always.Requires(abstractMapping.LinkingTarget != null,
            Resource1.AbstractMappingExtension_GetTargetObject_Cannot_get_a_target_object_from_the_mapping_when_there_is_no_linking_target_);

        // Throws InvalidCastException when the linking target is any other kind of target.
        return ((ObjectMemberLinkingTarget)abstractMapping.LinkingTarget).TargetObject;
    }

    /// <summary>
    /// Determines whether mapping is created for the target object.
    /// </summary>
    /// <param name="abstractMapping">
    /// Mapping which is the subject of this extension method.
    /// </param>
    /// <param name="targetObject">
    /// Target object against which the method checks whether the mapping is created
    /// for the target object or whether the mapping is a nested mapping for a member
    /// of the target object.
    /// </param>
    /// <param name="recurse">
    /// Flag that indicates whether to include nested mappings.
    /// </param>
    public static bool BelongsTo(
        [NotNull] this AbstractMapping abstractMapping, [NotNull] object targetObject, bool recurse)
    {
        // Contract
        Always.RequiresNotNull(abstractMapping, nameof(abstractMapping));
        Always.RequiresNotNull(targetObject, nameof(targetObject));
        Always.Requires(abstractMapping.LinkingTarget != null,
            Resource1.AbstractMappingExtension_BelongsTo_Cannot_determine_whether_the_mapping_belongs_to_a_target_object__because_there_is_no_linking_target_);

        do
        {
            // Compared by reference. An object that is only Equals to the target, but a different
            // instance, does not match.
            if (targetObject == abstractMapping.GetTargetObject()) return true;
            if (!recurse) return false;
            // Walks up the parent chain until the root, whose Parent is null. Each parent is
            // passed to GetTargetObject, so a parent without a linking target fails its contract
            // partway through the walk.
            abstractMapping = abstractMapping.Parent;
        }
        while (abstractMapping != null);
        return false;
    }
}
