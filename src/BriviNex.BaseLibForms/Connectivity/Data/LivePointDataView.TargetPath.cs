/*
 * Caches the resolved target path segments that RetrieveValue uses, keyed by object type and
 * element path, and caches failures as well. The dictionary is static, so all instances of the
 * control share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Referencing;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    public partial class LivePointDataView
    {
        [NotNull]
        private static readonly Dictionary<TargetPathSegmentArrayCacheKey, TargetPathSegmentArrayCacheValue> TargetPathSegmentArrayCache =
            new Dictionary<TargetPathSegmentArrayCacheKey, TargetPathSegmentArrayCacheValue>();

        /// <summary>
        /// Two keys match when the types are equal and the path elements match one by one. A fresh
        /// array holding the same strings therefore finds the cached entry.
        /// </summary>
        private struct TargetPathSegmentArrayCacheKey : IEquatable<TargetPathSegmentArrayCacheKey>
        {
            public TargetPathSegmentArrayCacheKey([NotNull] Type objectType, [NotNull, ItemNotNull] string[] pathElements)
            {
                this.ObjectType = objectType;
                this.PathElements = pathElements;
            }

            [NotNull]
            public Type ObjectType { get; }

            [NotNull, ItemNotNull]
            public string[] PathElements { get; }

            [MustUseReturnValue]
            public override bool Equals(object? obj)
            {
                if (obj is null)
                    return false;
                if (obj.GetType() != GetType())
                    return false;
                return Equals((TargetPathSegmentArrayCacheKey)obj);
            }

            public bool Equals(TargetPathSegmentArrayCacheKey other)
            {
                return ObjectType.Equals(other.ObjectType) &&
                    PathElements.SequenceEqual(other.PathElements);
            }

            [MustUseReturnValue]
            public override int GetHashCode()
            {
                // Combines the type hash and the element hash by multiplying by 397 and XOR-ing.
                // unchecked lets the multiplication wrap instead of throwing on overflow.
                return unchecked((ObjectType.GetHashCode() * 397) ^ PathElements.HashCodeOfElements());
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Holds either the exception thrown while making the path or the resulting segments.
        /// RetrieveValue checks the exception first, so a failed path is not rebuilt on later
        /// lookups.
        /// </summary>
        private struct TargetPathSegmentArrayCacheValue
        {
            public TargetPathSegmentArrayCacheValue([CanBeNull] Exception? makeException, [CanBeNull, ItemNotNull] ElementPathSegment[]? targetPathSegmentArray)
            {
                this.MakeException = makeException;
                this.TargetPathSegmentArray = targetPathSegmentArray;
            }

            [CanBeNull]
            public Exception? MakeException
            {
                [Pure]
                get;
                private set;
            }

            [CanBeNull, ItemNotNull]
            public ElementPathSegment[]? TargetPathSegmentArray
            {
                [Pure]
                get;
            }
        }
    }
}
