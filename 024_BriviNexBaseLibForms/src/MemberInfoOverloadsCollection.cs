using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Collection of <see cref="MemberInfoOverloads"/>' named overloads.
    /// </summary>
    internal class MemberInfoOverloadsCollection : List<MemberInfoOverloads>
    {
        #region Public Methods

        /// <summary>
        /// Adds a <see cref = "MemberInfo"/>.
        /// </summary>
        /// <param name = "memberInfo">Member to be added.</param>
        public void AddMemberInfo([NotNull] MemberInfo memberInfo)
        {
            // Lookup goes through the overload's Name, so a group created with the parameter-type
            // name form is never matched by a plain member name here.
            MemberInfoOverloads memberInfoOverload = FindByName(memberInfo.Name);
            if (memberInfoOverload != null)
            {
                memberInfoOverload.AddOverloads(memberInfo);
                return;
            }
            Add(new MemberInfoOverloads(memberInfo));
        }

        /// <summary>
        /// Adds a <see cref = "MemberInfo"/> with first parameter type as the name.
        /// </summary>
        /// <param name = "memberInfo">Member to be added.</param>
        public void AddMemberInfoWithOneParameter([NotNull] MemberInfo memberInfo)
        {
            // The lookup key includes the first parameter's full type name, so members with the
            // same name but different first parameter types land in separate groups.
            string name = MemberInfoOverloads.GetNameWithOneParameterType(memberInfo);
            MemberInfoOverloads memberInfoOverload = FindByName(name);
            if (memberInfoOverload != null)
            {
                memberInfoOverload.AddOverloads(memberInfo);
                return;
            }
            // The flag makes the new group report the same composite name that was used for the
            // lookup, so later calls with that key find it.
            Add(new MemberInfoOverloads(memberInfo, true));
        }

        /// <summary>
        /// Returns <see cref = "MemberInfoOverloads"/> with specified name or null.
        /// </summary>
        /// <param name = "name">Element name.</param>
        [CanBeNull]
		public MemberInfoOverloads FindByName([CanBeNull, LocalizationRequired(false)] string name)
        {
            // A null name never matches any group, even one whose Name is null.
            if (name == null)
            {
                return null;
            }

            foreach (MemberInfoOverloads memberInfoOverload in this)
            {
                // This calls the string overload, an ordinal comparison against Name, not the
                // object Equals override.
                if (memberInfoOverload.Equals(name))
                {
                    return memberInfoOverload;
                }
            }
            return null;
        }

        #endregion
    }
}
