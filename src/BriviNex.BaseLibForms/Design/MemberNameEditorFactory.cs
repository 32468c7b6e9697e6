using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Factory object to be used with <see cref="MemberNameEditor2"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MemberNameEditorFactory
    {
        public MemberNameEditorFactory([CanBeNull] object targetObject, [CanBeNull] object sourceObject,
            [CanBeNull] IExtenderProvider extenderProvider,
            [CanBeNull] IExtenderEventProvider extenderEventProvider, [CanBeNull] Type objectType, BindingFlags bindingFlags)
        {
            _targetObject = targetObject;
            _sourceObject = sourceObject;
            _objectType = objectType;
            _extenderProvider = extenderProvider;
            _extenderEventProvider = extenderEventProvider;
            _bindingFlags = bindingFlags;
        }

        /// <summary>
        /// Members for browsing.
        /// </summary>
        [NotNull]
        public IEnumerable<MemberInfo> Members => GetMembersI(Parameters);

        /// <summary>
        /// A target takes precedence: with both target and source set, the filter is Property |
        /// Method. Fields pass IncludeObjectMember but are not part of any default filter.
        /// </summary>
        public virtual MemberTypes DefaultMemberTypeFilter
        {
            get
            {
                bool isValueTarget = _targetObject != null;
                bool isEventSource = _sourceObject != null;

                if (isValueTarget)
                {
                    return MemberTypes.Property | MemberTypes.Method;
                }
                else if (isEventSource)
                {
                    return MemberTypes.Event;
                }
                else
                {
                    return MemberTypes.Event | MemberTypes.Method | MemberTypes.Property;
                }
            }
        }

        [CanBeNull]
        public virtual string DefaultMemberName
        {
            get
            {
                bool isValueTarget = _targetObject != null;
                bool isEventSource = _sourceObject != null;

                // This is going to be tricky - some of them are not supported.
                if (isValueTarget && _extenderProvider != null)
                    return null;

                if (isEventSource && _extenderEventProvider != null)
                    return null;

                if (_objectType != null)
                {
                    // The instance is passed on only when its runtime type equals _objectType
                    // exactly; an instance of a subclass is replaced by null.
                    if (_targetObject != null)
                        return ValueTarget.GetDefaultMemberPath(_objectType, _targetObject.GetType() == _objectType ? _targetObject : null);

                    if (_sourceObject != null)
                        return EventSource.GetDefaultMemberPath(_objectType, _sourceObject.GetType() == _objectType ? _sourceObject : null);
                }
                else
                {
                    if (_targetObject != null)
                        return ValueTarget.GetDefaultMemberPath(_targetObject.GetType(), _targetObject);

                    if (_sourceObject != null)
                        return EventSource.GetDefaultMemberPath(_sourceObject.GetType(), _sourceObject);
                }

                return null;
            }
        }

        /// <summary>
        /// Created on first use and cached, so CreateParameters is normally called once per
        /// factory.
        /// </summary>
        [NotNull]
        protected MemberEditorParameters Parameters => _parameters ?? (_parameters =
            CreateParameters(_targetObject != null, _sourceObject != null, _bindingFlags));

        /// <summary>
        /// The target object.
        /// </summary>
        [CanBeNull]
        protected object TargetObject => _targetObject;

        /// <summary>
        /// The source object.
        /// </summary>
        [CanBeNull]
        protected object SourceObject => _sourceObject;

        [NotNull]
        protected virtual MemberEditorParameters CreateParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingFlags)
        {
            return new MemberEditorParameters(isValueTarget, isEventSource, bindingFlags);
        }

        /// <summary>
        /// Indicates whether this member is available for browsing.
        /// </summary>
        /// <param name="memberInfo">Member info.</param>
        /// <returns>True to allow this member for browsing, false otherwise.</returns>
        protected virtual bool IsBrowsable([NotNull] MemberInfo memberInfo)
        {
            Always.RequiresNotNull(memberInfo, "memberInfo");

            var attribute = memberInfo.GetCustomAttribute<EditorBrowsableAttribute>();

            // A member without the attribute stays browsable; both Never and Advanced hide it.
            switch (attribute?.State)
            {
                case EditorBrowsableState.Never:
                    return false;
                case EditorBrowsableState.Advanced:
                    return false;
                default:
                    return true;
            }
        }

        [NotNull]
        protected virtual IEnumerable<MemberInfo> GetMembersI([NotNull] MemberEditorParameters parameters)
        {
            Always.RequiresNotNull(parameters, "parameters");

            bool isValueTarget = _targetObject != null;
            bool isEventSource = _sourceObject != null;

            var list = new List<MemberInfo>();
            if (isValueTarget && _extenderProvider != null)
            {
                // With an extender provider on a target, only the provided properties are listed,
                // not the target's own members. They report MemberType Property, carry no
                // attributes and have no index, so they pass the property branch of
                // IncludeObjectMember.
                list.AddRange(ProvidedPropertyInfo.MakeProvidedPropertyInfos(_extenderProvider, _targetObject));

                return IncludeObjectMembers(list, parameters);
            }

            if (isEventSource && _extenderEventProvider != null)
            {
                // Nothing is collected for an extender event provider, so this result is empty.
                return IncludeObjectMembers(list, parameters);
            }

            Type objectType = _objectType;
            if (objectType == null)
            {
                // With both target and source set and no _objectType, the source's type wins
                // because it is assigned last, which is the reverse of DefaultMemberTypeFilter.
                if (isValueTarget)
                    objectType = _targetObject.GetType();

                if (isEventSource)
                    objectType = _sourceObject.GetType();
            }

            return GetMembersI(objectType, parameters);
        }

        /// <summary>
        /// Determines whether a particular member should be included in the list.
        /// </summary>
        /// <remarks>
        /// I originally wanted to extract it to extension method in Reflection library, but it seems hardly to have
        /// chance to significantly generalize the code, and some behaviors (e.g. result of <see cref="MemberInfo.Name"/>) depend on particular object type.
        /// </remarks>
        protected virtual bool IncludeObjectMember([NotNull] MemberInfo memberInfo, [NotNull] MemberEditorParameters parameters)
        {
            Always.RequiresNotNull(memberInfo, "memberInfo");
            Always.RequiresNotNull(parameters, "parameters");

            if (!IsBrowsable(memberInfo))
                return false;

            switch (memberInfo.MemberType)
            {
                case MemberTypes.Property:

                    if (!parameters.IsValueTarget)
                        return false;

                    var propertyInfo = (PropertyInfo)memberInfo;

                    // We can not even set it - exclude it!
                    if (propertyInfo.IsSpecialName)
                        return false;

                    // We will not allow properties with parameters for the moment - even the standard PropertyGrid
                    // does not allow to set such values.
                    if (propertyInfo.GetIndexParameters().Length != 0)
                    {
                        return false;
                    }

                    return true;
                case MemberTypes.Method:

                    if (!parameters.IsValueTarget)
                        return false;

                    var methodInfo = (MethodInfo)memberInfo;

                    // We can not even set it - exclude it!
                    if (methodInfo.IsSpecialName)
                        return false;

                    // Either parameterless with a result, or exactly one parameter whatever the
                    // return type. Example: ToString() is kept, Dispose() and SetBounds(int, int,
                    // int, int) are dropped.
                    return (methodInfo.ReturnType != typeof(void) && methodInfo.GetParameters().Length == 0) ||
                        (methodInfo.GetParameters().Length == 1);
                case MemberTypes.Event:

                    // Events are accepted whether or not the factory has a target.
                    var eventInfo = (EventInfo)memberInfo;

                    // We can not even set it - exclude it!
                    if (eventInfo.IsSpecialName)
                        return false;

                    var dataType = eventInfo.GetReturnedType();
                    if (dataType == null)
                        return false;

                    // We will let it a bit more slack by allowing any with two params.
                    var delegateParameters = dataType.GetDelegateParameters();
                    if (delegateParameters == null)
                        return false;

                    // Any delegate with exactly two parameters qualifies, e.g.
                    // EventHandler(object, EventArgs); Action<int> does not.
                    return delegateParameters.Length == 2;
                case MemberTypes.Field:
                    if (!parameters.IsValueTarget)
                        return false;

                    var fieldInfo = (FieldInfo)memberInfo;

                    if (fieldInfo.IsSpecialName)
                        return false;

                    return true;
                default:
                    return false;
            }
        }

        [NotNull]
        protected virtual IEnumerable<MemberInfo> IncludeObjectMembers([NotNull] IEnumerable<MemberInfo> members,
            [NotNull] MemberEditorParameters parameters)
        {
            Always.RequiresNotNull(members, "members");
            Always.RequiresNotNull(parameters, "parameters");

            var list = new List<MemberInfo>();

            foreach (MemberInfo memberInfo in members)
            {
                if (IncludeObjectMember(memberInfo, parameters))
                    list.Add(memberInfo);
            }

            // Duplicates are removed by Equals, which for provided properties compares name, type,
            // extendee and provider.
            return list.Distinct();
        }

        [NotNull]
        protected virtual IEnumerable<MemberInfo> GetMembersI([NotNull] Type type, [NotNull] MemberEditorParameters parameters)
        {
            Always.RequiresNotNull(type, "type");
            Always.RequiresNotNull(parameters, "parameters");

            // Inherited public members are included along with the type's own.
            var list = type.GetMembers(parameters.BindingFlags);

            return IncludeObjectMembers(list, parameters);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        protected class MemberEditorParameters
        {
            public MemberEditorParameters(bool isValueTarget, bool isEventSource, BindingFlags bindingFlags)
            {
                IsValueTarget = isValueTarget;
                IsEventSource = isEventSource;
                BindingFlags = bindingFlags;
            }

            public bool IsValueTarget { get; }

            public bool IsEventSource { get; }

            public BindingFlags BindingFlags { get; }
        }

        [CanBeNull]
        private readonly object _targetObject;

        [CanBeNull]
        private readonly object _sourceObject;

        /// <summary>
        /// The object type.
        /// </summary>
        /// <remarks>
        /// This may be null, it is not mandatory.
        /// </remarks>
        [CanBeNull]
        private readonly Type _objectType;

        /// <summary>
        /// The extender provider.
        /// </summary>
        /// <remarks>
        /// Only used if <see cref="_targetObject"/> is specified.
        /// </remarks>
        [CanBeNull]
        private readonly IExtenderProvider _extenderProvider;

        /// <summary>
        /// The extender provider.
        /// </summary>
        /// <remarks>
        /// Only used if <see cref="_sourceObject"/> is specified.
        /// </remarks>
        [CanBeNull]
        private readonly IExtenderEventProvider _extenderEventProvider;

        /// <summary>
        /// Because there was some bug regarding properties inherited from base interface, I am leaving this parameter here.
        /// </summary>
        private readonly BindingFlags _bindingFlags;

        [CanBeNull]
        private MemberEditorParameters _parameters;
    }
}
