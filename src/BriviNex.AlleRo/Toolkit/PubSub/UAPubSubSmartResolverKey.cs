using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>Represents a data-structure that encapsulates information about a smart OPC UA resolver.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class UAPubSubSmartResolverKey
    {
        /// <summary>
        /// Initializes a new instance of this class, based on its fields.
        /// </summary>
        /// <param name="resolverDescriptor">Resolver descriptor.</param>
        /// <param name="resolverParameters">OPC UA.PubSub resolver parameters.</param>
        /// <param name="adaptableParameters">UA PubSub adaptable parameters.</param>
        /// <param name="aliasProvider">An object that implements the 'IAliasProvider' interface.</param>
        /// <param name="resolvePublishedDataSet">Whether to re-resolve the published data set for this connection.</param>
        public UAPubSubSmartResolverKey([NotNull] UAPubSubResolverDescriptor resolverDescriptor,
            [NotNull] EasyUAPubSubResolverParameters resolverParameters,
            [NotNull] UAPublisherSubscriberAdaptableParameters adaptableParameters,
            [NotNull] IAliasProvider aliasProvider, bool resolvePublishedDataSet)
        {
            // All four references are checked before any assignment, so a failing check leaves no
            // partly built key.
            Always.RequiresNotNull(resolverDescriptor, nameof(resolverDescriptor));
            Always.RequiresNotNull(resolverParameters, nameof(resolverParameters));
            Always.RequiresNotNull(adaptableParameters, nameof(adaptableParameters));
            Always.RequiresNotNull(aliasProvider, nameof(aliasProvider));
            AdaptableParameters = adaptableParameters;
            AliasProvider = aliasProvider;
            ResolvePublishedDataSet = resolvePublishedDataSet;
            ResolverParameters = resolverParameters;
            ResolverDescriptor = resolverDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of this class, as a deep copy of the specified object.
        /// </summary>
        /// <param name="smartResolverKey">The object to copy.</param>
        public UAPubSubSmartResolverKey([NotNull] UAPubSubSmartResolverKey smartResolverKey)
            : this(new UAPubSubResolverDescriptor(Always.PassThroughNonNull(smartResolverKey).ResolverDescriptor),
                new EasyUAPubSubResolverParameters(Always.PassThroughNonNull(smartResolverKey).ResolverParameters),
                Always.PassThroughNonNull(smartResolverKey).AdaptableParameters,
                Always.PassThroughNonNull(smartResolverKey).AliasProvider,
                Always.PassThroughNonNull(smartResolverKey).ResolvePublishedDataSet)
        {
        }

        /// <summary>
        /// Resolves to static object.Equals: two nulls are equal, one null is not, otherwise the
        /// override runs.
        /// </summary>
        [Pure]
        public static bool operator ==([CanBeNull] UAPubSubSmartResolverKey left,
            [CanBeNull] UAPubSubSmartResolverKey right) => Equals(left, right);

        /// <summary>
        /// Always the negation of the equality operator.
        /// </summary>
        [Pure]
        public static bool operator !=([CanBeNull] UAPubSubSmartResolverKey left,
            [CanBeNull] UAPubSubSmartResolverKey right) => !Equals(left, right);

        /// <summary>
        /// UAPubSub adaptable parameters.
        /// </summary>
        [NotNull]
        public UAPublisherSubscriberAdaptableParameters AdaptableParameters { get; }

        /// <summary>
        /// Maintains a list of aliases for field names and corresponding NodeIds.
        /// </summary>
        [NotNull]
        public IAliasProvider AliasProvider { get; }

        /// <summary>
        /// Whether to re-resolve the published data set for this connection.
        /// </summary>
        public bool ResolvePublishedDataSet { get; }

        /// <summary>
        /// Resolver descriptor.
        /// </summary>
        [NotNull]
        public UAPubSubResolverDescriptor ResolverDescriptor { get; }

        /// <summary>
        /// OPC UA.PubSub resolver parameters.
        /// </summary>
        [NotNull]
        public EasyUAPubSubResolverParameters ResolverParameters { get; }

        /// <summary>
        /// Equality for keys in a cache of resolvers; adaptable parameters count only by identity.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required; a cast alone would accept other types.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail here because the type check above guarantees the same type.
            return Equals((UAPubSubSmartResolverKey)obj);
        }

        /// <summary>
        /// Hashes only the descriptor, which Equals also compares, so equal keys always get equal
        /// hashes; keys that differ only in other fields share a bucket.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode() => ResolverDescriptor.GetHashCode();

        /// <summary>
        /// The adaptable parameters are compared by reference, so two equal-valued but separate
        /// parameter objects make the keys unequal. The copy constructor shares that reference, so
        /// a copy still equals its source.
        /// </summary>
        private bool Equals([NotNull] UAPubSubSmartResolverKey other) =>
            ReferenceEquals(AdaptableParameters, other.AdaptableParameters) &&
            ResolverParameters.Equals(other.ResolverParameters) &&
            ResolverDescriptor.Equals(other.ResolverDescriptor) &&
            AliasProvider.Equals(other.AliasProvider) &&
            ResolvePublishedDataSet == other.ResolvePublishedDataSet;
    }
}
