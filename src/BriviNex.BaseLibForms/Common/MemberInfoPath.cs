using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Path to a member (or to leaf node, represented by null).
    /// </summary>
    [ComVisible(false)]
    public class MemberInfoPath : INonNullEnumerable<MemberInfo>, IEnumerable<MemberInfo>
    {
        /// <summary>
        /// An object that represents an empty member info path.
        /// </summary>
        [NotNull]public static readonly MemberInfoPath Empty = new MemberInfoPath(Array.Empty<MemberInfo>());

        /// <summary>
        /// The sequence is kept as given, not copied, so a lazy query passed in is enumerated again
        /// on every call below.
        /// </summary>
        [NotNull]private readonly IEnumerable<MemberInfo> _memberInfoPath;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="memberInfoPath">Path to a member.</param>
        public MemberInfoPath([NotNull] IEnumerable<MemberInfo> memberInfoPath)
        {
            // Every element must be non-null; ToString reads Name from each element without a
            // check.
            Always.RequiresAllNotNull(memberInfoPath, nameof(memberInfoPath));
            _memberInfoPath = memberInfoPath;
        }

        /// <summary>
        /// Member info.
        /// </summary>
        [CanBeNull]
        public MemberInfo MemberInfo => _memberInfoPath.LastOrDefault();

        /// <summary>
        /// Whether it is an empty member info path.
        /// </summary>
        public bool IsEmpty => !_memberInfoPath.Any();

        /// <summary>
        /// Path to the parent (can be empty, for a leaf node).
        /// </summary>
        [NotNull]
        public MemberInfoPath ParentMemberInfoPath
        {
            get
            {
                // A path of one member has count 0 here, so both a single-member path and an empty
                // path give Empty as parent.
                int count = _memberInfoPath.Count() - 1;
                if (count <= 0)
                    return Empty;
                // Take keeps the first count members, dropping only the last one; for a path of
                // three members the parent holds the first two.
                return new MemberInfoPath(_memberInfoPath.Take(count));
            }
        }

        /// <summary>
        /// Gets an object that can be used to enumerate all elements in the result.
        /// </summary>
        /// <returns>
        /// An object that can be used to enumerate all elements in the result.
        /// </returns>
        public IEnumerator<MemberInfo> GetEnumerator()
        {
            return _memberInfoPath.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.IEnumerator"/> that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Splits a member path to its component members.
        /// </summary>
        /// <param name="memberPath">A member path.</param>
        /// <returns>An array of strings named after elements in the path.</returns>
        [NotNull]
        [ItemNotNull]
        public static string[] SplitToMemberName(
            [LocalizationRequired(false)][CanBeNull] string memberPath
        )
        {
            // Null and the empty string both give an empty array rather than one empty name.
            if (string.IsNullOrEmpty(memberPath))
                return Array.Empty<string>();
            return ElementPath.ElementsFromPath(memberPath).ToArray();
        }

        /// <summary>
        /// Determines whether this instance of <see cref="MemberInfoPath"/> is equal to another member info path.
        /// </summary>
        /// <param name="other">Another member info path.</param>
        /// <returns>Whether equal.</returns>
        protected bool Equals([NotNull] MemberInfoPath other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Counting first lets paths of different length fail fast before any element is
            // compared.
            int count = _memberInfoPath.Count();
            if (count != other.Count())
                return false;
            for (int index = 0; index < count; index++)
            {
                // ElementAt walks the sequence from the start when it is not a list, so long lazy
                // paths cost quadratic time here.
                if (!object.Equals(_memberInfoPath.ElementAt(index), other.ElementAt(index)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Hash code function.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // The hash is built from the elements, so two equal paths built from different
            // sequences hash alike, matching Equals.
            return _memberInfoPath.HashCodeOfElements();
        }

        /// <summary>
        /// Determines whether this instance of <see cref="MemberInfoPath"/> is equal to specified object.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>Whether equal.</returns>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            var memberInfoPath = obj as MemberInfoPath;
            // A path of a derived type with the same members also counts as equal, since the cast
            // accepts subclasses.
            return memberInfoPath != null && Equals(memberInfoPath);
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>A string that represents this instance.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // The text form is built from member names only, so members of different types with
            // the same names give the same string.
            return ElementPath.PathFromElements(_memberInfoPath.Select(memberInfo => memberInfo.Name).ToList());
        }

#pragma warning disable 1591
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
#pragma warning restore 1591
    }
}
