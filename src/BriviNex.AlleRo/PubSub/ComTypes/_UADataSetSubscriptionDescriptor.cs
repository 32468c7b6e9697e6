/*
 * Declares the COM-visible default interface for a dataset subscription descriptor, which gathers
 * what a subscriber needs: the connection, communication parameters, filter, optional metadata,
 * resolver and topic settings. Its members fall into layers. Settable inputs such as
 * AssumeTopicTree sit alongside read-only Effective… values that describe what is actually used,
 * and Inferred… values that are derived from the parameters or the transport profile. Read-only
 * predicates report whether logical information still needs resolving, and Logicalize or
 * Physicalize strip one kind of information from the descriptor. The interface is declared
 * aliasable and takes members from _Info and _Aliasable.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using DispIdAttribute = System.Runtime.InteropServices.DispIdAttribute;

// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UADataSetSubscriptionDescriptor interface

    /// <summary>
    /// The Guid and the IUnknown binding fix the interface ID and the vtable layout. Members must
    /// keep this order for COM clients that are already compiled.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("88F53C60-CAFC-43EA-ACAB-BE89C9BBEB6D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Default)]
    [MembersFrom(typeof(_Info))]
    [MembersFrom(typeof(_Aliasable))]
    [Description("Contains information needed to subscribe to a dataset.")]
    public interface _UADataSetSubscriptionDescriptor
    {
        #region Methods (Object)

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new System.Type GetType();

        #endregion

        #region Properties (Object)

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Other methods

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion // Other methods

        #region Other properties

        /// <summary>
        /// The getter is annotated never null and the setter accepts null. IsAliased has no setter,
        /// so AliasName is the only member on this interface that changes aliasing.
        /// </summary>
        [NotNull]
        string AliasName
        {
            [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")]
            get;
            [CanBeNull]
            set;
        }

        bool IsAliased
        {
            [Description("Determines whether this object is aliased.")]
            get;
        }

        bool AllowsResolution
        {
            [Description("Determines whether the dataset subscription descriptor allows resolution.")]
            get;
        }

        /// <summary>
        /// This is the requested setting. Read EffectiveAssumeTopicTree to learn whether the topic
        /// tree is actually in force.
        /// </summary>
        bool AssumeTopicTree
        {
            [Description("Determines whether the (standard) topic tree will forcibly be used.")]
            get;
            set;
        }

        [NotNull]
        UASubscriberCommunicationParameters CommunicationParameters
        {
            [Description("The communication parameters to be used by the subscriber.")]
            get;
            set;
        }

        [NotNull]
        UAPubSubConnectionDescriptor ConnectionDescriptor
        {
            [Description("Specifies a PubSub connection, using physical parameters, or logical name.")]
            get;
            set;
        }

        /// <summary>
        /// DataSetMetaData is the only object-valued property here that is annotated as nullable,
        /// and HasDataSetMetaData tests for its presence.
        /// </summary>
        [CanBeNull]
        BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData DataSetMetaData
        {
            [Description("An optional metadata for the subscribed dataset.")]
            get;
            set;
        }

        bool EffectiveAssumeTopicTree
        {
            [Description("Determines whether the (standard) topic tree will effectively be used.")]
            get;
        }

        /// <summary>
        /// Both timeouts are in milliseconds and typed double, so fractional values are possible.
        /// The Effective… value is the one in use, while the Inferred… value is derived from the
        /// effective transport profile URI.
        /// </summary>
        double EffectiveMessageReceiveTimeout
        {
            [Description("The effective message receive timeout being used by this descriptor. In milliseconds.")]
            get;
        }

        /// <summary>
        /// Security mode likewise comes as an effective value and an inferred value. Neither has a
        /// setter on this interface.
        /// </summary>
        BriviNex.EasyOpc.UA.Engine.UAMessageSecurityModes EffectiveSecurityMode
        {
            [Description("The effective security mode being used by this descriptor.")]
            get;
        }

        [NotNull]
        UASubscribeDataSetFilter Filter
        {
            [Description("Specifies how the incoming PubSub messages should be filtered before being delivered to the application.")]
            get;
            set;
        }

        /// <summary>
        /// The Filter… predicates judge only the filter, while IsStrictlyPhysical and
        /// RequiresResolution judge the descriptor as a whole.
        /// </summary>
        bool FilterIsStrictlyPhysical
        {
            [Description("Determines whether the filter is strictly physical.")]
            get;
        }

        bool FilterRequiresResolution
        {
            [Description("Determines whether the filter requires resolution.")]
            get;
        }

        bool HasConnectionDescriptor
        {
            [Description("Determines whether PubSub connection is specified in the descriptor.")]
            get;
        }

        bool HasDataSetMetaData
        {
            [Description("Determines whether dataset metadata is specified in the descriptor.")]
            get;
        }

        bool HasPublishedDataSet
        {
            [Description("Determines whether a published dataset is specified in the descriptor.")]
            get;
        }

        double InferredMessageReceiveTimeout
        {
            [Description("Message receive timeout inferred from the effective transport profile URI. In milliseconds.")]
            get;
        }

        BriviNex.EasyOpc.UA.Engine.UAMessageSecurityModes InferredSecurityMode
        {
            [Description("Security mode inferred from the communication parameters.")]
            get;
        }

        /// <summary>
        /// IsNull describes a null descriptor object, not a null reference, so a caller holding a
        /// valid interface pointer can still get true.
        /// </summary>
        bool IsNull
        {
            [Description("Determines whether the current object is a null dataset subscription descriptor.")]
            get;
        }

        bool IsStrictlyPhysical
        {
            [Description("Determines whether this dataset subscription descriptor is strictly physical.")]
            get;
        }

        [NotNull]
        string PublishedDataSetName
        {
            [Description("An optional name of the published dataset.")]
            get;
            [CanBeNull]
            set;
        }

        bool RequiresResolution
        {
            [Description("Determines whether a resolution is required for this descriptor.")]
            get;
        }

        [NotNull]
        UAPubSubResolverDescriptor ResolverDescriptor
        {
            [Description("Describes the PubSub resolver to be used for resolving the logical information in the dataset subscription descriptor.")]
            get;
            set;
        }

        /// <summary>
        /// Like the other string properties here, the setter accepts null while the getter is
        /// annotated never null.
        /// </summary>
        [NotNull]
        string TopicPrefixHead
        {
            [Description("The head of the prefix used in topic name construction.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Logicalize and Physicalize return nothing, so they act on this descriptor. Both are
        /// declared to throw InvalidOperationException, and the interface states nothing further
        /// about what force changes.
        /// </summary>
        [Description("Logicalizes the dataset subscription descriptor, by removing the physical information from it.")]
        [Throws(typeof(System.InvalidOperationException))]
        void Logicalize(bool force);

        [Description("Physicalizes the dataset subscription descriptor, by removing the logical information from it.")]
        [Throws(typeof(System.InvalidOperationException))]
        void Physicalize(bool force);

        #endregion // Other properties
    }

    #endregion
}
