using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Holds a member name as a string.
/// The value can be specified by typing to a text-box, but a tree control can be popped up for selecting a member.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[CLSCompliant(false), ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class MemberPathEditor : MemberNameEditor
{

    #region Private and Protected Fields

    /// <summary>
    /// Number of member levels examined when determining whether a type has any members that can be chosen.
    /// </summary>
    private const int ExaminedMemberLevelNumber = 10;

    #endregion

    #region Protected Methods

    // ---------------------------------------------------------------------
    // Protected methods

    /// <summary>
    /// Creates a new instance of the <see cref="MemberEditorParameters"/> class or of its derived class.
    /// </summary>
    /// <param name="isValueTarget">
    /// True if the member will be used as a value target.
    /// </param>
    /// <param name="isEventSource">
    /// True if the member will be used as an event source.
    /// </param>
    /// <param name="bindingsFlags">
    /// Flags used for getting the list of model members.
    /// </param>
    /// <returns>
    /// New instance of the <see cref="MemberEditorParameters"/> class or of its derived class.
    /// </returns>
    protected override MemberEditorParameters CreateParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingsFlags)
    {
        // The returned object is always a MemberPathEditorParameters, so casts elsewhere in this
        // editor succeed for parameters created here.
        return CreateParametersWithDefaultTypes(isValueTarget, isEventSource, bindingsFlags);
    }

    /// <summary>
    /// Shows the input UI.
    /// </summary>
    /// <param name="editorService">
    /// Editor service.
    /// </param>
    /// <param name="value">
    /// Currently selected value to return.
    /// </param>
    /// <param name="members">
    /// IEnumerable of MemberInfo's of top-level, choosable members.
    /// </param>
    /// <param name="targetObject">
    /// Target object, for further refining choosable members, if desired.
    /// </param>
    /// <param name="sourceObject">
    /// Source object, for further refining choosable members, if desired.
    /// </param>
    /// <param name="extenderProvider">
    /// Extender provider (target object), for further refining choosable members, if desired.
    /// </param>
    /// <param name="extenderEventProvider">
    /// Extender event provider (target object), for further refining choosable members, if desired.
    /// </param>
    /// <param name="objectType">
    /// Type of the object, if target object is not given.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// Result of the input UI, if it succeeds, otherwise the same value as originally passed <paramref name="value"/>.
    /// </returns>
    protected override object ShowInput(IWindowsFormsEditorService editorService, object value,
        IEnumerable<MemberInfo> members,
        object? targetObject, object? sourceObject,
        IExtenderProvider? extenderProvider,
        IExtenderEventProvider? extenderEventProvider,
        Type? objectType,
        MemberEditorParameters parameters)
    {
        Always.RequiresNotNull(editorService);
        Always.RequiresNotNull(members);
        Always.RequiresNotNull(parameters);

        // Create the control
        using MemberPathInput memberInput = new();

        // Configure the control
        memberInput.BeginInit();
        memberInput.CommandButtonsVisible = true;
        // Plain parameters from the base class are replaced by path parameters with the default
        // types preset. The provider keeps this one instance for the whole drop-down, so its cache
        // is shared by every tree expansion.
        memberInput.MemberInfoProvider = new MemberPathMemberInfoProvider(this,
            parameters as MemberPathEditorParameters
            ?? CreateParametersWithDefaultTypes(parameters.IsValueTarget, parameters.IsEventSource, parameters.BindingFlags)); // Compatibility
        memberInput.Members = members;
        memberInput.MemberTypeFilter = GetDefaultMemberTypeFilter(targetObject, sourceObject);
        memberInput.DefaultMemberPath = GetDefaultMemberName(targetObject, sourceObject, extenderProvider,
            extenderEventProvider, objectType, parameters.BindingFlags);
        // The presence of a target object selects value-target filtering and a source object
        // selects event-source filtering. With neither, the filter is 0 and no member is final.
        memberInput.AllowedFinalMemberTypes = GetFinalMemberTypeFilter(targetObject is not null, sourceObject is not null);
        memberInput.SelectedMemberPath = value as string;
        memberInput.EndInit();

        memberInput.CommandInvoked += MemberInput_CommandInvoked!;

        // Show it as a drop-down
        editorService.DropDownControl(memberInput);

        // Treatment for ESC key
        if (memberInput.EscapePressed)
        {
            // ESC leaves the edited value unchanged, whatever was selected.
            return value;
        }

        // Use SelectedMemberPath as a result value of the editor.
        var result = memberInput.SelectedMemberPath;
        // No path selected also keeps the original value rather than writing null.
        if (result is null)
        {
            // Return original value
            return value;
        }

        // Done
        return result;
    }

    /// <summary>
    /// Returns whether the member should be included in the UI.
    /// </summary>
    /// <param name="memberInfo">
    /// Member to check.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// True if yes.
    /// </returns>
    protected override bool IncludeObjectMember(MemberInfo memberInfo, MemberEditorParameters parameters)
    {
        Always.RequiresNotNull(memberInfo);
        Always.RequiresNotNull(parameters);

        // If parameters is not a MemberPathEditorParameters, the cast gives null. Any browsable
        // class or struct member then counts as a container without checking whether it has
        // selectable members.
        return IsFinalMember(memberInfo, parameters) ||
            TypeIfCanHaveAnyMembers(memberInfo, parameters as MemberPathEditorParameters) is not null; // Compatibility

    }

    /// <summary>
    /// Returns whether the member is a final member, that is, not a container.
    /// </summary>
    /// <param name="memberInfo">
    /// Member to check.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// True if yes.
    /// </returns>
    protected virtual bool IsFinalMember([NotNull] MemberInfo memberInfo, [NotNull] MemberEditorParameters parameters)
    {
        Always.RequiresNotNull(memberInfo);
        Always.RequiresNotNull(parameters);

        // Validation is done just like for literal member names.
        return (memberInfo.MemberType & GetFinalMemberTypeFilter(parameters.IsValueTarget, parameters.IsEventSource)) != 0
            && base.IncludeObjectMember(memberInfo, parameters);
    }

    /// <summary>
    /// Returns whether the last member of the path is a final member, that is, not a container.
    /// </summary>
    /// <param name="memberInfoPath">
    /// Member info path to check.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// True if yes.
    /// </returns>
    protected virtual bool IsFinalMember([NotNull] MemberInfoPath memberInfoPath, [NotNull] MemberPathEditorParameters parameters)
    {
        Always.RequiresNotNull(memberInfoPath);
        Always.RequiresNotNull(parameters);

        // Validation is done just like for literal member names.
        var memberInfo = memberInfoPath.MemberInfo;
        // A path without member info is neither final nor a container.
        if (memberInfo is null)
        {
            return false;
        }
        return IsFinalMember(memberInfo, parameters);
    }

    /// <summary>
    /// Returns the type of the specified member, if the type can have any members.
    /// </summary>
    /// <param name="memberInfo">
    /// Member to check.
    /// </param>
    /// <param name="parameters">
    /// Optional parameters of the editor.
    /// If not null, the type will be further checked whether it has any members
    /// that can actually be chosen.
    /// </param>
    /// <returns>
    /// Type if yes, null if no.
    /// </returns>
    [CanBeNull]
    protected virtual Type? TypeIfCanHaveAnyMembers([NotNull] MemberInfo memberInfo,
        [CanBeNull] MemberPathEditorParameters? parameters)
    {
        Always.RequiresNotNull(memberInfo);

        // Non-browsable members are never containers, whatever their type.
        if (!IsBrowsable(memberInfo))
        {
            return null;
        }

        // For some types of common members, it is clear if they can have children
        Type? type = null;
        // Events and every other member kind leave type null, so they are never containers.
        switch (memberInfo.MemberType)
        {
        case MemberTypes.Field:
            var fieldInfo = memberInfo as FieldInfo;
            // Special-name fields are not expanded.
            if (fieldInfo is null || fieldInfo.IsSpecialName)
            {
                return null;
            }
            type = fieldInfo.FieldType;
            break;
        case MemberTypes.Method:
            var methodInfo = memberInfo as MethodInfo;
            if (methodInfo is null || methodInfo.IsSpecialName)
            {
                return null;
            }
            // Only parameterless methods returning a value can be walked into, since their result
            // is what the path continues from.
            if (memberInfo.GetMethodParameterCount() != 0)
            {
                return null;
            }
            type = memberInfo.GetReturnedType();
            if (type == typeof(void))
            {
                return null;
            }
            break;
        case MemberTypes.Property:
            var propertyInfo = memberInfo as PropertyInfo;
            // GetGetMethod() without arguments returns only a public getter, so properties with a
            // non-public or no getter are not expanded.
            if (propertyInfo is null || propertyInfo.GetGetMethod() == null)
            {
                return null;
            }
            // Indexers are excluded because a path segment supplies no index arguments.
            if (propertyInfo.GetIndexParameters().Length != 0)
            {
                return null;
            }
            type = propertyInfo.PropertyType;
            break;
        }

        // Check the type further
        if (type is not null)
        {
            // Only class and struct types are considered for expansion.
            if (type.IsClass || type.IsStruct())
            {
                // Have parameters?
                if (parameters is null || HasAnyMembers(type, parameters))
                {
                    return type;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the type of the specified member info path,
    /// if the last member of the path represents a type that can have any members.
    /// </summary>
    /// <param name="memberInfoPath">
    /// Member info path.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// Type if yes, null if no.
    /// </returns>
    [CanBeNull]
    protected virtual Type? TypeIfCanHaveAnyMembers([NotNull] MemberInfoPath memberInfoPath,
        [NotNull] MemberPathEditorParameters parameters)
    {
        Always.RequiresNotNull(memberInfoPath);
        Always.RequiresNotNull(parameters);

        // Validation is done just like for literal member names.
        var memberInfo = memberInfoPath.MemberInfo;
        // Same rule as IsFinalMember for paths: no member info means no container.
        if (memberInfo is null)
        {
            return null;
        }
        return TypeIfCanHaveAnyMembers(memberInfo, parameters);
    }

    /// <summary>
    /// Returns whether the specified member has a container type and can have any members.
    /// </summary>
    /// <param name="memberInfoPath">
    /// Member to check.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// True if yes.
    /// </returns>
    protected virtual bool CanHaveAnyMembers([NotNull] MemberInfoPath memberInfoPath, [NotNull] MemberPathEditorParameters parameters)
    {
        Always.RequiresNotNull(memberInfoPath);
        Always.RequiresNotNull(parameters);

        return TypeIfCanHaveAnyMembers(memberInfoPath, parameters) is not null;
    }

    /// <summary>
    /// Returns whether the type has any members that can be chosen.
    /// </summary>
    /// <param name="type">
    /// Type to check.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// True if yes, otherwise false.
    /// </returns>
    protected virtual bool HasAnyMembers([NotNull] Type type, [NotNull] MemberPathEditorParameters parameters)
    {
        Always.RequiresNotNull(type);
        Always.RequiresNotNull(parameters);

        // Each top-level query starts at level 10 with a fresh dictionary, so levels 10 down to 0
        // are examined, eleven in all. A recursive call at level -1 returns undecided. For a cycle
        // where A has a member of type B and B has a member of type A: A is recorded at 10, B at
        // 9, and A is reached again at 8. Since 8 <= 10 that call is undecided, so B and then A
        // come back undecided.
        var anyMembers = HasAnyMembers(type, parameters, ExaminedMemberLevelNumber, new Dictionary<Type, int>());
        if (anyMembers.HasValue)
        {
            return anyMembers.Value;
        }

        // Fallback, store the information in the dictionary
        parameters.SetHasTypeAnyMembers(type, false);
        return false;
    }

    /// <summary>
    /// Returns whether the type has any members that can be chosen.
    /// </summary>
    /// <param name="type">
    /// Type to check.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <param name="level">
    /// Levels to examine.
    /// </param>
    /// <param name="previousTypes">
    /// Dictionary of types examined in previous calls, as a key,
    /// with the value of the maximal value of the examine level number.
    /// Used as a protection against deep recursion.
    /// </param>
    /// <returns>
    /// True if yes, otherwise false or an unset value if undecided as yet.
    /// </returns>
    protected virtual bool? HasAnyMembers([NotNull] Type type, [NotNull] MemberPathEditorParameters parameters,
        int level, [NotNull] Dictionary<Type, int> previousTypes)
    {
        // Order matters here: the depth limit is checked before the cache, so once level drops
        // below zero even a type with a cached answer yields undecided. Only definite true/false
        // results are cached; undecided stays uncached so a later query starting from the full
        // depth can still decide.
        Always.RequiresNotNull(type);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(previousTypes);

        // If we should stop examining deeper levels, return an unset value
        if (level < 0)
        {
            return null;
        }

        // Check if we have already an answer for this type
        var hasTypeAnyMembers = parameters.HasTypeAnyMembers(type);
        if (hasTypeAnyMembers.HasValue)
        {
            return hasTypeAnyMembers.Value;
        }

        // If this type was recently examined on at least the same level, or a deeper one, return an unset value
        if (previousTypes.ContainsKey(type))
        {
            // Re-check that the recent one was not at the same or lower level
            if (previousTypes[type] >= level)
            {
                return null;  // Undecided
            }

            // Overwrite the information with a higher level
            previousTypes[type] = level;
        }
        else
        {
            // Add the information to the dictionary
            previousTypes.Add(type, level);
        }

        // Get my own parameters
        var objectMemberGetterParameters = new MemberEditorParameters(
            parameters.IsValueTarget, parameters.IsEventSource, parameters.BindingFlags);

        // Get list of all relevant members for this type
        var memberInfos = GetMembers(type, objectMemberGetterParameters).ToArray();

        // Direct final members are scanned first, so the costlier recursion only runs for types
        // without any.
        bool foundIsFinal = false;
        bool foundHasChildrenTrue = false;
        bool foundHasChildrenUnset = false;
        foreach (var memberInfo in memberInfos)
        {
            // Final member => found proof
            if (IsFinalMember(memberInfo, parameters))
            {
                foundIsFinal = true;
                break;  // Early termination
            }
        }  // foreach

        if (!foundIsFinal)
        {
            foreach (var memberInfo in memberInfos)
            {
                // See if this member is a container
                var memberType = TypeIfCanHaveAnyMembers(memberInfo, null);
                if (memberType is not null)
                {
                    // Yes, recursive call
                    var hasChildren = HasAnyMembers(memberType, parameters, level - 1, previousTypes);
                    if (hasChildren.HasValue)
                    {
                        // Value already known, either true or false
                        if (hasChildren.Value)
                        {
                            foundHasChildrenTrue = true;
                            break;  // Early termination
                        }
                    }
                    else
                    {
                        // Undecided does not end the loop; a later member proving true still wins.
                        foundHasChildrenUnset = true;
                    }
                }
            }  // foreach
        }

        if (foundIsFinal || foundHasChildrenTrue)
        {
            // Remember the result in the dictionary
            parameters.SetHasTypeAnyMembers(type, true);
            return true;
        }
        else if (foundHasChildrenUnset)
        {
            // Not cached, because undecided here may only reflect the depth limit or a cycle in
            // this query.
            return null;
        }
        else
        {
            // Remember the result in the dictionary
            parameters.SetHasTypeAnyMembers(type, false);
            return false;
        }
    }

    /// <summary>
    /// Returns the members of the type specified, which can be then set on.
    /// </summary>
    /// <param name="memberInfoPath">
    /// Member info path.
    /// </param>
    /// <param name="parameters">
    /// Parameters of the editor.
    /// </param>
    /// <returns>
    /// Members of the type specified if the type specified can have any members,
    /// otherwise returns an empty enumerable.
    /// </returns>
    [NotNull]
    protected virtual IEnumerable<MemberInfo> GetMembers([NotNull] MemberInfoPath memberInfoPath, [NotNull] MemberPathEditorParameters parameters)
    {
        Always.RequiresNotNull(memberInfoPath);
        Always.RequiresNotNull(parameters);

        // The container check with parameters also prunes types with nothing selectable, so such
        // nodes have no children.
        var type = TypeIfCanHaveAnyMembers(memberInfoPath, parameters);
        if (type is not null)
        {
            return GetMembers(type, parameters);
        }
        // Non-containers yield an empty sequence, never null.
        return Array.Empty<MemberInfo>();
    }

    #endregion

    #region Private and Protected Methods

    /// <summary>
    /// Creates a new instance of the <see cref="MemberPathEditorParameters"/> class or of its derived class.
    /// Types which are surely known not to have any members are inserted into the dictionary of this parameters object.
    /// </summary>
    /// <param name="isValueTarget">
    /// True if the member will be used as a value target.
    /// </param>
    /// <param name="isEventSource">
    /// True if the member will be used as an event source.
    /// </param>
    /// <param name="bindingsFlags">
    /// Flags used for getting the list of model members.
    /// </param>
    /// <returns>
    /// New instance of the <see cref="MemberPathEditorParameters"/> class or of its derived class.
    /// </returns>
    [NotNull]
    protected virtual MemberPathEditorParameters CreateParametersWithDefaultTypes(bool isValueTarget, bool isEventSource, BindingFlags bindingsFlags)
    {
        var parameters = new MemberPathEditorParameters(isValueTarget, isEventSource, bindingsFlags);

        // Types which are surely known not to have any members are inserted into the dictionary of this parameters object
        parameters.SetHasTypeAnyMembers(typeof(Assembly), false);

        return parameters;
    }

    /// <summary>
    /// Returns the filter for the final members, given the parameters.
    /// </summary>
    /// <param name="isValueTarget">
    /// True if the member will be used as a value target.
    /// </param>
    /// <param name="isEventSource">
    /// True if the member will be used as an event source.
    /// </param>
    /// <returns>
    /// Member types filter for final (i.e. not containers) members.
    /// </returns>
    protected virtual MemberTypes GetFinalMemberTypeFilter(bool isValueTarget, bool isEventSource)
    {
        if (isValueTarget)
        {
            // Value target takes precedence over event source when both are set.
            return MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.Event;
        }
        else if (isEventSource)
        {
            return MemberTypes.Event;
        }
        // A filter of 0 makes the bitwise test in IsFinalMember always fail, so nothing is final.
        return 0;
    }

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    public MemberPathEditor()
    {
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// Represents the parameters for the current invocation of the member picking UI,
    /// which includes state of types for their recursive member enumeration.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1812:AvoidUninstantiatedInternalClasses")]
    [ComVisible(false)]
    protected class MemberPathEditorParameters : MemberEditorParameters
    {
        #region Private and Protected Fields

        /// <summary>
        /// Holds true/false/unset for types.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Type, bool?> _hasAnyMembers = new();

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="isValueTarget">
        /// True if the member will be used as a value target.
        /// </param>
        /// <param name="isEventSource">
        /// True if the member will be used as an event source.
        /// </param>
        /// <param name="bindingFlags">
        /// Binding flags used for getting the list of model members.
        /// </param>
        public MemberPathEditorParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingFlags)
            : base(isValueTarget, isEventSource, bindingFlags)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns whether the dictionary contains the specified type.
        /// </summary>
        /// <param name="type">
        /// Type to check.
        /// </param>
        /// <returns>
        /// True if yes, otherwise false.
        /// </returns>
        public bool ContainsType([NotNull] Type type)
        {
            Always.RequiresNotNull(type);

            return _hasAnyMembers.ContainsKey(type);
        }

        /// <summary>
        /// Returns whether the specified type has any members.
        /// </summary>
        /// <param name="type">
        /// Type to check.
        /// </param>
        /// <returns>
        /// True if yes, false if no, or an unset value if undecided as yet.
        /// </returns>
        public bool? HasTypeAnyMembers([NotNull] Type type)
        {
            Always.RequiresNotNull(type);

            // Null is returned both when the type is absent and when null was stored for it.
            if (_hasAnyMembers.TryGetValue(type, out var result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Sets the information about whether the specified type has any members.
        /// </summary>
        /// <param name="type">
        /// Type to check.
        /// </param>
        /// <param name="hasAnyMembers">
        /// True if yes, false if no, or an unset value if undecided as yet.
        /// </param>
        public void SetHasTypeAnyMembers([NotNull] Type type, bool? hasAnyMembers)
        {
            Always.RequiresNotNull(type);

            // Overwrites any earlier answer, including a preset default.
            _hasAnyMembers[type] = hasAnyMembers;
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "ObjectInvariant")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }

    /// <summary>
    /// Default implementation of IMemberInfoProvider used by this editor.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    private class MemberPathMemberInfoProvider : IMemberInfoProvider
    {
        #region Private and Protected Fields

        /// <summary>
        /// My owner.
        /// </summary>
        [NotNull]
        private readonly MemberPathEditor _owner;

        /// <summary>
        /// Editor parameters that are usually the same during the existence of the popup control.
        /// </summary>
        [NotNull]
        private readonly MemberPathEditorParameters _parameters;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">
        /// My owner.
        /// </param>
        /// <param name="parameters">
        /// Editor parameters that are usually the same during the existence of the popup control.
        /// </param>
        public MemberPathMemberInfoProvider([NotNull] MemberPathEditor owner, [NotNull] MemberPathEditorParameters parameters)
        {
            // Arguments are stored without null checks.
            _owner = owner;
            _parameters = parameters;
        }

        #endregion

        #region Implementation of IMemberInfoProvider

        /// <summary>
        /// Gets the enumerable collection of all methods and properties
        /// that can be chosen by the developer.
        /// </summary>
        /// <param name="memberInfoPath">
        /// Member info path.
        /// </param>
        /// <returns>
        /// Enumerable collection of members.
        /// </returns>
        public IEnumerable<MemberInfo> GetMembers(MemberInfoPath memberInfoPath)
        {
            // Calls go through the owner so overrides of its virtual methods apply, and all use
            // the same parameters instance.
            return _owner.GetMembers(memberInfoPath, _parameters);
        }

        /// <summary>
        /// Returns whether a member at the specified position
        /// is an intermediate, which has members which can be chosen as well.
        /// </summary>
        /// <param name="memberInfoPath">
        /// Member info path.
        /// </param>
        /// <returns>
        /// True if the last member of the path is an intermediate, otherwise false.
        /// </returns>
        public bool IsIntermediate(MemberInfoPath memberInfoPath)
        {
            return _owner.CanHaveAnyMembers(memberInfoPath, _parameters);
        }

        /// <summary>
        /// Returns whether a member at the specified position
        /// is an final, which does not have children.
        /// </summary>
        /// <param name="memberInfoPath">
        /// Member info path.
        /// </param>
        /// <returns>
        /// True if the last member of the path is an final node, otherwise false.
        /// </returns>
        public bool IsFinal(MemberInfoPath memberInfoPath)
        {
            return _owner.IsFinalMember(memberInfoPath, _parameters);
        }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "ObjectInvariant")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }

    #endregion

}

}
