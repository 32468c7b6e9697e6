using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Provides a reflection-based list of property or event names.
    /// Allows specifying a member path.
    /// </summary>
    // ReSharper disable once PartialTypeWithSinglePart
    [ComVisible(false)]
    public class MemberPathEditorFactory : MemberNameEditorFactory
    {
        // ReSharper disable once FieldCanBeMadeReadOnly.Local
        private const int ExaminedMemberLevelNumber = 10;

        public MemberPathEditorFactory([CanBeNull] object targetObject, [CanBeNull] object sourceObject,
            [CanBeNull] IExtenderProvider extenderProvider, [CanBeNull] IExtenderEventProvider extenderEventProvider,
            [CanBeNull] Type objectType, BindingFlags bindingFlags)
            : base(targetObject, sourceObject, extenderProvider, extenderEventProvider, objectType, bindingFlags)
        {
        }

        public MemberTypes FinalMemberTypeFilter
            => GetFinalMemberTypeFilterInternal(TargetObject != null, SourceObject != null);

        [ComVisible(false)]
        protected class MemberPathEditorParameters : MemberEditorParameters
        {
            /// <summary>
            /// Per-type cache of whether a type leads to any final member. Absent and stored null
            /// both read as unknown; only true and false are answers.
            /// </summary>
            [NotNull]
            private readonly Dictionary<Type, bool?> _hasAnyMembers = new Dictionary<Type, bool?>();

            public MemberPathEditorParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingFlags)
                : base(isValueTarget, isEventSource, bindingFlags)
            {
            }

            public bool ContainsType([NotNull] Type type)
            {
                Always.RequiresNotNull(type, nameof(type));

                return _hasAnyMembers.ContainsKey(type);
            }

            [CanBeNull]
            public bool? HasTypeAnyMembers([NotNull] Type type)
            {
                Always.RequiresNotNull(type, nameof(type));

                bool? hasAnyMembers;
                // A missing key and a stored null both give null here; use ContainsType to tell
                // them apart.
                if (!_hasAnyMembers.TryGetValue(type, out hasAnyMembers))
                    return null;
                return hasAnyMembers;
            }

            public void SetHasTypeAnyMembers([NotNull] Type type, bool? hasAnyMembers)
            {
                Always.RequiresNotNull(type, nameof(type));

                _hasAnyMembers[type] = hasAnyMembers;
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Assembly is seeded as false, so HasAnyMembers answers from the cache and never reflects
        /// over it.
        /// </summary>
        [NotNull]
        protected virtual MemberPathEditorParameters CreateParametersWithDefaultTypes(bool isValueTarget, bool isEventSource, BindingFlags bindingsFlags)
        {
            var result = new MemberPathEditorParameters(isValueTarget, isEventSource, bindingsFlags);
            // Regardless of type editor, always exclude Assembly. We do not want to browse for assemblies!
            // Because of self-reference, it creates an infinite list of things in Assembly.GetReferencedAssemblies().
            result.SetHasTypeAnyMembers(typeof(Assembly), false);

            return result;
        }

        /// <summary>
        /// For derived classes that need to determine the value at run-time.
        /// </summary>
        protected virtual MemberTypes GetFinalMemberTypeFilterInternal(bool isValueTarget, bool isEventSource)
        {
            // Value target is a union of the four
            if (isValueTarget)
                return MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property;
            // Event source is masked by member type event
            if (isEventSource)
                return MemberTypes.Event;
            // In other cases (not permitted in practice), no member can pass
            return 0;
        }

        /// <summary>
        /// If Parameters is not a MemberPathEditorParameters, a fresh one is built, so its type
        /// cache is not shared with Parameters.
        /// </summary>
        [NotNull]
        public virtual IMemberInfoProvider CreateMemberPathMemberInfoProvider()
        {
            // The cast is necessary when the derived factory calls it; a derived factory
            // normally uses the same parameter, even if derived, in a CreateParameters
            return new MemberPathMemberInfoProvider(this, Parameters as MemberPathEditorParameters ??
                CreateParametersWithDefaultTypes(Parameters.IsValueTarget, Parameters.IsEventSource,
                    Parameters.BindingFlags));
        }

        /// <summary>
        /// Determines whether the specified object member is final member only, or can have any members of its own.
        /// (Even if it is the final member, a further level can still be browsed and the member would remain the final
        /// one for example of the Copy From Property dialog.)
        /// </summary>
        /// <param name="memberInfo">The reflection information of the member.</param>
        /// <param name="parameters">The parameters to be used.</param>
        /// <pre>memberInfo != null</pre>
        /// <pre>parameters != null</pre>
        protected virtual bool IsFinalMember([NotNull] MemberInfo memberInfo, [NotNull] MemberEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfo, nameof(memberInfo));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Calls base.IncludeObjectMember rather than the override, because the override calls
            // back into IsFinalMember and would recurse without end.
            return (memberInfo.MemberType & GetFinalMemberTypeFilterInternal(parameters.IsValueTarget, parameters.IsEventSource)) != 0 &&
                base.IncludeObjectMember(memberInfo, parameters);
        }

        /// <summary>
        /// Determines whether the specified object member path is final member only, or can have any members of its own.
        /// (Even if it is the final member, a further level can still be browsed and the member would remain the final
        /// one for example of the Copy From Property dialog.)
        /// </summary>
        /// <param name="memberInfoPath">The reflection information of the member.</param>
        /// <param name="parameters">The parameters to be used.</param>
        /// <pre>memberInfoPath != null</pre>
        /// <pre>parameters != null</pre>
        protected virtual bool IsFinalMember([NotNull] MemberInfoPath memberInfoPath, [NotNull] MemberPathEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfoPath, nameof(memberInfoPath));
            Always.RequiresNotNull(parameters, nameof(parameters));

            var memberInfo = memberInfoPath.MemberInfo;
            // A path without a member, such as the root, is never final.
            if (memberInfo == null)
                return false;
            return IsFinalMember(memberInfo, parameters);
        }

        /// <summary>
        /// If the specified member info represents a member that can have sub-members, its type is returned.
        /// Otherwise, <b>null</b> is returned.
        /// </summary>
        /// <param name="memberInfo">The reflection information of the member.</param>
        /// <param name="parameters">The parameters to be used, or <b>null</b> if no checking for having any members shall be performed.</param>
        /// <pre>memberInfo != null</pre>
        [CanBeNull]
        protected virtual Type TypeIfCanHaveAnyMembers([NotNull] MemberInfo memberInfo, [CanBeNull] MemberPathEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfo, nameof(memberInfo));

            // Non-browsable members never lead to sub-members.
            if (!IsBrowsable(memberInfo))
                return null;

            Type memberType = null;

            // Events and any other member kinds leave memberType null and yield null.
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Field:
                    var fieldInfo = memberInfo as FieldInfo;
                    if (fieldInfo == null || fieldInfo.IsSpecialName)
                        return null;
                    memberType = fieldInfo.FieldType;
                    break;
                case MemberTypes.Method:
                    var methodInfo = memberInfo as MethodInfo;
                    // Special-name methods (accessors, operators) are skipped; the matching
                    // property is handled as a property.
                    if (methodInfo == null || methodInfo.IsSpecialName)
                        return null;
                    // Parameterless method only
                    if (memberInfo.GetMethodParameterCount() != 0)
                        return null;
                    memberType = memberInfo.GetReturnedType();
                    if (memberType == typeof(void))
                        return null;
                    break;
                case MemberTypes.Property:
                    var propertyInfo = memberInfo as PropertyInfo;
                    // Only readable, non-indexed properties can be followed, since the value must
                    // be obtainable without arguments.
                    if (propertyInfo == null || propertyInfo.GetGetMethod() == null)
                        return null;
                    // No index properties
                    if (propertyInfo.GetIndexParameters().Length != 0)
                        return null;
                    memberType = propertyInfo.PropertyType;
                    break;
            }
            // Only classes and structs are followed.
            if (memberType != null && (memberType.IsClass || memberType.IsStruct()))
            {
                // A null parameters skips the nested members check; the recursion in HasAnyMembers
                // passes null and does that check itself with depth tracking.
                if (parameters == null || HasAnyMembers(memberType, parameters))
                    return memberType;
            }
            return null;
        }

        /// <summary>
        /// If the specified member path represents a member that can have sub-members, its type is returned.
        /// Otherwise, <b>null</b> is returned.
        /// </summary>
        /// <param name="memberInfoPath">The reflection information of the member path.</param>
        /// <param name="parameters">The parameters to be used.</param>
        /// <pre>memberInfoPath != null</pre>
        /// <pre>parameters != null</pre>
        [CanBeNull]
        protected virtual Type TypeIfCanHaveAnyMembers([NotNull] MemberInfoPath memberInfoPath,
            [NotNull] MemberPathEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfoPath, nameof(memberInfoPath));
            Always.RequiresNotNull(parameters, nameof(parameters));

            var memberInfo = memberInfoPath.MemberInfo;
            // A path without a member yields no type, so GetMembersI returns nothing for it.
            if (memberInfo == null)
                return null;
            return TypeIfCanHaveAnyMembers(memberInfo, parameters);
        }

        /// <summary>
        /// Determines whether the specified member can have sub-members. If <b>true</b>, the member
        /// is considered an intermediate member, that is a link to an object usable in
        /// another level of the list.
        /// </summary>
        /// <param name="memberInfoPath">The reflection information of the member.</param>
        /// <param name="parameters">The parameters to be used.</param>
        /// <pre>memberInfoPath != null</pre>
        /// <pre>parameters != null</pre>
        protected virtual bool CanHaveAnyMembers([NotNull] MemberInfoPath memberInfoPath, [NotNull] MemberPathEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfoPath, nameof(memberInfoPath));
            Always.RequiresNotNull(parameters, nameof(parameters));

            return TypeIfCanHaveAnyMembers(memberInfoPath, parameters) != null;
        }

        /// <summary>
        /// Determines whether the specified type has any members.
        /// Indirectly recurses.
        /// </summary>
        /// <param name="type">The type to determine members for.</param>
        /// <param name="parameters">Editor parameters.</param>
        /// <pre>type != null</pre>
        /// <pre>parameters != null</pre>
        protected virtual bool HasAnyMembers([NotNull] Type type, [NotNull] MemberPathEditorParameters parameters)
        {
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Starts with a depth of 10 and an empty visited map. An inconclusive result (depth
            // exhausted or a cycle) is cached as false, so the type is not walked again.
            var hasAnyMembers = HasAnyMembers(type, parameters, ExaminedMemberLevelNumber,
                new Dictionary<Type, int>());
            if (hasAnyMembers != null)
                return hasAnyMembers.Value;
            parameters.SetHasTypeAnyMembers(type, false);
            return false;
        }

        /// <summary>
        /// Determines whether the specified type has any members.
        /// Indirectly recurses, keeping count of levels towards decreasing.
        /// </summary>
        /// <param name="type">The type to determine members for.</param>
        /// <param name="parameters">Editor parameters.</param>
        /// <param name="level">Level decreasing until -1.</param>
        /// <param name="previousTypes">Dictionary of types already visited.</param>
        /// <pre>type != null</pre>
        /// <pre>parameters != null</pre>
        /// <pre>previousTypes != null</pre>
        protected virtual bool? HasAnyMembers([NotNull] Type type, [NotNull] MemberPathEditorParameters parameters, int level,
            [NotNull] Dictionary<Type, int> previousTypes)
        {
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(parameters, nameof(parameters));
            Always.RequiresNotNull(previousTypes, nameof(previousTypes));

            // Levels run 10 down to 0, so the starting type plus ten nested levels are examined;
            // one level further returns unknown.
            if (level < 0)
                return null;

            // Check whether dictionary already contains the value
            var hasTypeAnyMembers = parameters.HasTypeAnyMembers(type);            
            // A cached true or false ends the walk. A stored null counts as unknown and the type
            // is examined again.
            if (hasTypeAnyMembers != null)
                return hasTypeAnyMembers.Value;

            // Save time if such a type has already been checked on higher or equal level
            if (previousTypes.ContainsKey(type))
            {
                // Already reached with the same or more remaining depth: this visit cannot learn
                // more, and stopping here also breaks cycles. With less depth before (e.g. 7, now
                // 9), the larger level is recorded and the type is re-examined.
                if (previousTypes[type] >= level)
                {
                    return null;
                }
                else
                {
                    previousTypes[type] = level;
                }
            }
            else
            {
                previousTypes.Add(type, level);
            }

            // Members are listed with a plain MemberEditorParameters. If it reaches
            // IncludeObjectMember, the cast there yields null, so no nested check runs while
            // listing.
            var memberParameters = new MemberEditorParameters(parameters.IsValueTarget, parameters.IsEventSource,
                parameters.BindingFlags);
            // Materialized because the members are enumerated twice below.
            var memberInfos = GetMembersI(type, memberParameters).ToArray();

            bool hasFinalMember = false;
            bool hasAnyMemberIsTrue = false;
            bool hasAnyMemberIsNull = false;

            // Check whether any member of this type is final member
            foreach (var memberInfo in memberInfos)
            {
                // One final member at this level settles the answer as true.
                if (IsFinalMember(memberInfo, parameters))
                {
                    hasFinalMember = true;
                    break;
                }
            }

            // Recursing into all members only makes sense if we do not have a final member
            if (!hasFinalMember)
            {
                // Check whether any member of any member is final
                foreach (var memberInfo in memberInfos)
                {
                    // Null parameters: the nested check is made right below, with a decreased
                    // level.
                    var nestedType = TypeIfCanHaveAnyMembers(memberInfo, null);
                    if (nestedType != null)
                    {
                        var hasNestedTypeAnyMembers = HasAnyMembers(nestedType, parameters, level - 1,
                            previousTypes);
                        if (hasNestedTypeAnyMembers != null)
                        {
                            // A nested type known to lead nowhere does not decide; keep looking at
                            // other members.
                            if (!hasNestedTypeAnyMembers.Value)
                                continue;
                            hasAnyMemberIsTrue = true;
                            break;
                        }
                        // Unknown nested result: remember it, but a later member may still prove
                        // true.
                        hasAnyMemberIsNull = true;
                    }
                }
            }

            if (hasFinalMember || hasAnyMemberIsTrue)
            {
                // True is always cached.
                parameters.SetHasTypeAnyMembers(type, true);
                return true;
            }
            // An inconclusive result is not cached, so a walk reaching this type with more depth
            // can still decide. The top-level overload turns it into false.
            if (hasAnyMemberIsNull)
                return null;
            // Every nested member was followed to a definite false, so false is cached.
            parameters.SetHasTypeAnyMembers(type, false);
            return false;
        }

        protected override MemberEditorParameters CreateParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingFlags)
        {
            return CreateParametersWithDefaultTypes(isValueTarget, isEventSource, bindingFlags);
        }

        protected override bool IncludeObjectMember(MemberInfo memberInfo, MemberEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfo, nameof(memberInfo));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // A member is listed when it is final itself or leads to a type with final members.
            // With plain parameters the cast gives null and only the member's shape is checked.
            return IsFinalMember(memberInfo, parameters) || TypeIfCanHaveAnyMembers(memberInfo, parameters as MemberPathEditorParameters) != null;
        }

        [NotNull]
        protected virtual IEnumerable<MemberInfo> GetMembersI([NotNull] MemberInfoPath memberInfoPath,
            [NotNull] MemberPathEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfoPath, nameof(memberInfoPath));
            Always.RequiresNotNull(parameters, nameof(parameters));

            // Lists the members of the type returned by the path's last member, or nothing when
            // that member cannot be followed.
            var type = TypeIfCanHaveAnyMembers(memberInfoPath, parameters);
            if (type != null)
                return GetMembersI(type, parameters);
            return Array.Empty<MemberInfo>();
        }

        /// <summary>
        /// Binds the factory to a single parameter object, so all calls through this provider share
        /// one type cache.
        /// </summary>
        private class MemberPathMemberInfoProvider : IMemberInfoProvider
        {
            [NotNull]
            private readonly MemberPathEditorFactory _owner;

            [NotNull]
            private readonly MemberPathEditorParameters _parameters;

            public MemberPathMemberInfoProvider([NotNull] MemberPathEditorFactory owner,
                [NotNull] MemberPathEditorParameters parameters)
            {
                _owner = owner;
                _parameters = parameters;
            }

            public IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
            {
                return _owner.GetMembersI(memberInfoPath, _parameters);
            }

            public bool IsIntermediate(MemberInfoPath memberInfoPath)
            {
                return _owner.CanHaveAnyMembers(memberInfoPath, _parameters);
            }

            public bool IsFinal(MemberInfoPath memberInfoPath)
            {
                return _owner.IsFinalMember(memberInfoPath, _parameters);
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
    }
}
