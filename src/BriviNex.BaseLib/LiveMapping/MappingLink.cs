/*
 * Records the member of an outer object through which a nested object is mapped: MapThroughMember
 * sets one as the inner context's ParentMapping, and the Parent meta-value reads its target object
 * back.
 */
namespace BriviNex.BaseLib.LiveMapping
{
    using System;
    using System.Reflection;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.ComponentModel.Linking;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    [CLSCompliant(true)]
    internal class MappingLink : AbstractMapping
    {
        /// <summary>
        /// The parent is null when the outer object is itself a root object.
        /// </summary>
        public MappingLink([CanBeNull] AbstractMapping parent, [NotNull] Type targetType, [NotNull] object targetObject, [NotNull] MemberInfo memberInfo)
            : base(parent, new ObjectMemberLinkingTarget(targetType, targetObject, memberInfo))
        {
            ContractUtils.RequiresNotNull(targetType, nameof(targetType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));
        }
    }
}
