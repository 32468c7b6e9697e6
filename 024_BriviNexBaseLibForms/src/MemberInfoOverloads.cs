using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// <see cref = "MemberInfo"/> with overloads functionality.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    internal class MemberInfoOverloads : MemberInfo
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name = "memberInfo"></param>
        /// <param name = "nameWithFirstParameterType"></param>
        public MemberInfoOverloads([NotNull] MemberInfo memberInfo, bool nameWithFirstParameterType)
        {
            // The first member added becomes DefaultMemberInfo, and every overridden MemberInfo
            // property reads from it, so this list must never be empty.
            _memberInfos.Add(memberInfo);
            _nameWithFirstParameterType = nameWithFirstParameterType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name = "memberInfo"></param>
        public MemberInfoOverloads([NotNull] MemberInfo memberInfo) : this(memberInfo, false)
        {
        }

        #endregion

        #region Private Fields

        [NotNull] private readonly List<MemberInfo> _memberInfos = new List<MemberInfo>();
        private bool _nameWithFirstParameterType;

        #endregion

        #region Public Properties

        /// <summary>
        /// Default <see cref = "MemberInfo"/>.
        /// </summary>
        [NotNull]
        public MemberInfo DefaultMemberInfo
        {
            get
            {
                // The constructor always adds one member and GetAndRemoveOverloadsWithOneParameter
                // keeps the default, so index 0 is always present.
                MemberInfo memberInfo = _memberInfos[0];

                return memberInfo;
            }
        }

        /// <summary>
        /// Number of overloads.
        /// </summary>
        public int OverloadsCount
        {
            get { return _memberInfos.Count; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// <see cref = "System.ComponentModel.DescriptionAttribute"/> attribute text.
        /// </summary>
	    [CanBeNull, LocalizationRequired(false)]
        public string Description
        {
            get { return DefaultMemberInfo.GetDescriptions(); }
        }

        /// <summary>
        /// First available <see cref = "System.ComponentModel.DescriptionAttribute"/> attribute text.
        /// </summary>
	    [LocalizationRequired(false), CanBeNull]
        public string AnyDescription
        {
            get
            {
                string description = Description;
                // The loop includes index 0 again, which only repeats the default lookup and still
                // yields the first non-null description in insertion order.
                if (description == null && _memberInfos.Count > 1)
                    foreach (MemberInfo memberInfo in _memberInfos)
                    {
                        description = memberInfo.GetDescriptions();
                        if (description != null)
                            break;
                    }
                return description;
            }
        }

        /// <summary>
        /// <see cref = "System.ComponentModel.CategoryAttribute"/> attribute text.
        /// </summary>
	    [CanBeNull, LocalizationRequired(true)]
        public string Category
        {
            get { return DefaultMemberInfo.GetCategory(); }
        }

        /// <summary>
        /// First available <see cref = "System.ComponentModel.CategoryAttribute"/> attribute text.
        /// </summary>
	    [LocalizationRequired(true), CanBeNull]
        public string AnyCategory
        {
            get
            {
                string category = Category;
                // The search order is the same as for AnyDescription: the first non-null category
                // by insertion order, or null if none has one.
                if (category == null && _memberInfos.Count > 1)
                    foreach (MemberInfo memberInfo in _memberInfos)
                    {
                        category = memberInfo.GetCategory();
                        if (category != null)
                            break;
                    }
                return category;
            }
        }

        /// <summary>
        /// All overloads are <see cref = "ObsoleteAttribute"/> flagged.
        /// </summary>
        public bool AllObsolete
        {
            // All returns true on an empty sequence, but the list always holds at least the
            // default member.
            get { return _memberInfos.All(MemberInfoExtensionR.IsObsolete); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds next overloaded <see cref = "MemberInfo"/>
        /// </summary>
        /// <param name = "memberInfo"></param>
        public void AddOverloads([NotNull] MemberInfo memberInfo)
        {
            _memberInfos.Add(memberInfo);
        }

        /// <summary>
        /// Indicates whether the name is equal to the specified name.
        /// </summary>
        /// <param name = "name">String to compare.</param>
        /// <returns>true if the current element overload's name is equal to the value parameter; otherwise, false.</returns>
        public bool Equals([CanBeNull, LocalizationRequired(false)] string name)
        {
            return String.Equals(Name, name, StringComparison.Ordinal);
        }

        /// <summary>
        /// Indicates whether the collection contains specified <see cref = "MemberInfo"/>.
        /// </summary>
        /// <param name = "memberInfo">MemberInfo to seek.</param>
        /// <returns>true if the current collection contains specified <see cref = "MemberInfo"/>; otherwise, false.</returns>
        public bool Contains([CanBeNull] MemberInfo memberInfo)
        {
            return _memberInfos.Any(mi => mi == memberInfo);
        }

        /// <summary>
        /// Returns all overloads with one parameter and removes them from the collection.
        /// </summary>
        /// <returns>All overloads with one parameter.</returns>
        [NotNull]
        public IEnumerable<MemberInfo> GetAndRemoveOverloadsWithOneParameter()
        {
            var memberInfosWithOneParameter = new List<MemberInfo>();
            foreach (MemberInfo memberInfo in _memberInfos)
            {
                // Both counts matter: a single one-parameter overload stays in place, and the
                // method returns the empty result.
                if (memberInfo.GetMethodParameterCount() == 1)
                    memberInfosWithOneParameter.Add(memberInfo);
            }
            if (memberInfosWithOneParameter.Count > 1)
            {
                // If every overload has one parameter, removing them all would empty the list. So
                // the default stays, and the group switches to the parameter-type name so it no
                // longer clashes with the split-off members.
                if (memberInfosWithOneParameter.Count == _memberInfos.Count)
                {
                    // All overloads have one parameter => name must be with the parameter type.
                    _nameWithFirstParameterType = true;
                    // The default member stays in this collection.
                    memberInfosWithOneParameter.Remove(DefaultMemberInfo);
                }
                foreach (MemberInfo memberInfo in memberInfosWithOneParameter)
                {
                    _memberInfos.Remove(memberInfo);
                }
                // The caller receives the removed members, for example to regroup them by first
                // parameter type.
                return (memberInfosWithOneParameter);
            }
            return new MemberInfo[0];
        }

        /// <summary>
        /// String with all overloads.
        /// </summary>
        [NotNull, LocalizationRequired(false)]
        public string ToStringAllOverloads()
        {
            // The members are separated by newlines with no trailing newline, for example "A" and
            // "B" give "A" + NewLine + "B".
            var result = "";
            bool first = true;
            foreach (MemberInfo memberInfo in _memberInfos)
            {
                if (first)
                    first = false;
                else
                    result += Environment.NewLine;
                result += memberInfo.GetMemberInfoString(false, true, null, false);
            }

            return result;
        }

        #endregion

        #region Standard Overrides

        /// <summary>
        /// Determines whether the specified object is equal to this one.
        /// </summary>
        /// <param name = "obj"></param>
        public override bool Equals([CanBeNull] object obj)
        {
            // This first requires base MemberInfo equality before the overload lists are compared
            // element by element.
            if (!base.Equals(obj))
                return false;

            var memberInfoOverloads = obj as MemberInfoOverloads;
            if (memberInfoOverloads == null)
                return false;

            if (GetHashCode() != memberInfoOverloads.GetHashCode())
                return false;

            // The loop only walks this instance's members. Equal counts are enforced through the
            // GetHashCode check, which mixes in the member count.
            for (int i = 0; i < _memberInfos.Count; i++)
            {
                if (i >= memberInfoOverloads._memberInfos.Count)
                    return false;
                if (!Equals(_memberInfos[i], memberInfoOverloads._memberInfos[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        public override int GetHashCode()
        {
            // The member count is mixed in so that groups with different overload counts usually
            // hash differently.
            return base.GetHashCode() ^ _memberInfos.Count;
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns a <see cref = "MemberInfo"/> name with first parameter type.
        /// </summary>
        /// <param name = "memberInfo">The member to get name from.</param>
        /// <returns>The <see cref = "MemberInfo"/> name with first parameter type.</returns>
        [NotNull, LocalizationRequired(false)]
        public static string GetNameWithOneParameterType([NotNull] MemberInfo memberInfo)
        {
            Type parameterType = memberInfo.GetParameterType(0);
            // When the member has no first parameter type, only the plain name is used, which is
            // the same key AddMemberInfo would use.
            return parameterType == null ? memberInfo.Name : ElementPath.FormatElement(memberInfo.Name, parameterType.FullName);
        }

        #endregion

        #region Overrides of MemberInfo

        public override object[] GetCustomAttributes(bool inherit)
        {
            return (DefaultMemberInfo.GetCustomAttributes(inherit));
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            // Code Contracts
            System.Diagnostics.Contracts.Contract.Requires(attributeType != null);
    
    
            bool returnValue = (DefaultMemberInfo.IsDefined(attributeType, inherit));
    
            return returnValue;
        }

        /// <summary>
        /// <see cref="MemberInfo.MemberType"/>.
        /// </summary>
        public override MemberTypes MemberType
        {
            get { return (DefaultMemberInfo.MemberType); }
        }

        /// <summary>
        /// <see cref="MemberInfo.Name"/>.
        /// </summary>
        [LocalizationRequired(false)]
        public override string Name
        {
            // The name is computed on every read from the default member, so changing the flag or
            // removing the default changes the name the collection searches for.
            get { return _nameWithFirstParameterType ? GetNameWithOneParameterType(DefaultMemberInfo) : DefaultMemberInfo.Name; }
        }

        /// <summary>
        /// <see cref="MemberInfo.DeclaringType"/>.
        /// </summary>
        public override Type DeclaringType
        {
            get
            {
                Type returnValue = (DefaultMemberInfo.DeclaringType);

                return returnValue;
            }
        }

        /// <summary>
        /// <see cref="MemberInfo.ReflectedType"/>.
        /// </summary>
        public override Type ReflectedType
        {
            get { return (DefaultMemberInfo.ReflectedType); }
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            // Code Contracts
            System.Diagnostics.Contracts.Contract.Requires(attributeType != null);
            System.Diagnostics.Contracts.Contract.Requires(attributeType != null);
    
    
            object[] returnValue = (DefaultMemberInfo.GetCustomAttributes(attributeType,
    inherit)
    );
    
            return returnValue;
        }

        #endregion
    }
}
