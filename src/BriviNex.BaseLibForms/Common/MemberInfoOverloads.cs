/*
 * Wraps a group of same-named members as one MemberInfo. The first member added is the default,
 * and it answers the reflection overrides: attributes, member type, declaring and reflected type,
 * and name. Callers add more members through AddOverloads. The description and category lookups
 * fall back to the other overloads when the default has none.
 * GetAndRemoveOverloadsWithOneParameter splits single-parameter overloads out of the group and may
 * switch Name to include the first parameter's type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class MemberInfoOverloads : MemberInfo
    {
        /// <summary>
        /// This flag is not readonly because GetAndRemoveOverloadsWithOneParameter can set it. When
        /// it is true, Name formats the default member's name together with its first parameter's
        /// type.
        /// </summary>
        private bool _nameWithFirstParameterType;

        /// <summary>
        /// Index 0 is the default member. The constructor always adds one entry. A removal either
        /// keeps the default or leaves members with other parameter counts, so the list stays
        /// non-empty and the next remaining member becomes the default.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly List<MemberInfo> _memberInfos = new List<MemberInfo>();

        public MemberInfoOverloads([NotNull] MemberInfo memberInfo, bool nameWithFirstParameterType)
        {
            _memberInfos.Add(memberInfo);
            _nameWithFirstParameterType = nameWithFirstParameterType;
        }

        /// <summary>
        /// The member goes through Check.PassThroughNonNull before delegating, and plain names are
        /// used.
        /// </summary>
        public MemberInfoOverloads([NotNull] MemberInfo memberInfo)
            : this(Check.PassThroughNonNull(memberInfo, nameof(memberInfo)), false)
        {
        }

        [NotNull]
        public MemberInfo DefaultMemberInfo => _memberInfos[0];

        public int OverloadsCount => _memberInfos.Count;

        [CanBeNull]
        public string Description => DefaultMemberInfo.GetDescriptions();

        [CanBeNull]
        public string AnyDescription
        {
            get
            {
                // Example: the default has no description and the second overload returns "Adds".
                // The scan revisits the default first, then returns "Adds".
                var result = Description;
                if ((result == null) && (_memberInfos.Count > 1))
                {
                    foreach (var memberInfo in _memberInfos)
                    {
                        result = memberInfo.GetDescriptions();
                        if (result != null)
                        {
                            break;
                        }
                    }
                }
                return result;
            }
        }

        [CanBeNull]
        public string Category => DefaultMemberInfo.GetCategory();

        [CanBeNull]
        public string AnyCategory
        {
            get
            {
                // Works the same way as AnyDescription: the default's category comes first, then
                // the first non-null category in list order.
                var result = Category;
                if ((result == null) && (_memberInfos.Count > 1))
                {
                    foreach (var memberInfo in _memberInfos)
                    {
                        result = memberInfo.GetCategory();
                        if (result != null)
                        {
                            break;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The list is never empty, so this is true only when every overload reports obsolete.
        /// </summary>
        public bool AllObsolete => _memberInfos.All(mi => mi.IsObsolete());

        public void AddOverloads([NotNull] MemberInfo memberInfo)
        {
            _memberInfos.Add(memberInfo);
        }

        public bool EqualsName([CanBeNull] string name) => string.Equals(Name, name);

        public bool Contains([CanBeNull] MemberInfo memberInfo) => _memberInfos.Any(mi => mi == memberInfo);

        [NotNull]
        public IEnumerable<MemberInfo> GetAndRemoveOverloadsWithOneParameter()
        {
            // Example: A(int), B(string) and C() give {A, B}. Both are removed and C stays as the
            // default. If all three took one parameter, the default would stay and the flag would
            // be set. A single one-parameter overload is not split off, and the result is empty.
            var result = new List<MemberInfo>();
            foreach (var mi in _memberInfos)
            {
                if (mi.GetMethodParameterCount() == 1)
                {
                    result.Add(mi);
                }
            }
            if (result.Count > 1)
            {
                if (result.Count == _memberInfos.Count)
                {
                    _nameWithFirstParameterType = true;
                    result.Remove(DefaultMemberInfo);
                }
                foreach (var mi in result)
                {
                    _memberInfos.Remove(mi);
                }
                return result;
            }
            else
            {
                return System.Array.Empty<MemberInfo>();
            }
        }

        [NotNull]
        public string ToStringAllOverloads()
        {
            string result = "";

            var first = true;
            foreach (var memberInfo in _memberInfos)
            {
                if (first)
                    first = false;
                else
                    result += System.Environment.NewLine;
                // Entries are joined with newlines, with none before the first or after the last.
                result += memberInfo.GetMemberInfoString(false, true, null, false);
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
                return false;

            if (!(obj is MemberInfoOverloads other))
                return false;

            // Comparing hashes is a cheap early exit before the element-wise loop.
            if (GetHashCode() != other.GetHashCode())
                return false;

            for (int i = 0; i < _memberInfos.Count; i++)
            {
                // The loop runs over this instance's count, so a shorter other list fails here.
                if (i >= other._memberInfos.Count)
                    return false;

                if (!Equals(_memberInfos[i], other._memberInfos[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The overload count is mixed into the base hash so that groups of different sizes tend to
        /// differ.
        /// </summary>
        public override int GetHashCode() => unchecked(base.GetHashCode() ^ _memberInfos.Count);

        [NotNull]
        public static string GetNameWithOneParameterType([NotNull] MemberInfo memberInfo)
        {
            // A member with no type at parameter 0 falls back to its plain name.
            var parameterType = memberInfo.GetParameterType(0);
            if (parameterType != null)
            {
                return ElementPath.FormatElement(memberInfo.Name, parameterType.FullName);
            }
            else
            {
                return memberInfo.Name;
            }
        }

        [NotNull]
        [ItemNotNull]
        public override object[] GetCustomAttributes(bool inherit) => DefaultMemberInfo.GetCustomAttributes(inherit);

        public override bool IsDefined(System.Type attributeType, bool inherit)
            => DefaultMemberInfo.IsDefined(attributeType, inherit);

        public override MemberTypes MemberType => DefaultMemberInfo.MemberType;

        public override string Name => _nameWithFirstParameterType ? GetNameWithOneParameterType(DefaultMemberInfo) : DefaultMemberInfo.Name;

        public override System.Type DeclaringType => DefaultMemberInfo.DeclaringType;

        public override System.Type ReflectedType => DefaultMemberInfo.ReflectedType;

        [NotNull]
        [ItemNotNull]
        public override object[] GetCustomAttributes(System.Type attributeType, bool inherit)
            => DefaultMemberInfo.GetCustomAttributes(attributeType, inherit);

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
