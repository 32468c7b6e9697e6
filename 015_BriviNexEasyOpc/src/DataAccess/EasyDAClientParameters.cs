namespace BriviNex.EasyOpc.DataAccess
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using JetBrains.Annotations;

    using Microsoft.Contracts;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Reflection.Extensions;
    using BriviNex.EasyOpcRaw;
    using BriviNex.EasyOpcRaw.DataAccess;

    #endregion

    /// <summary>
    /// Contains several non-specific parameters related to the client that retrieves data from an OPC DA server.
    /// </summary>
    [Serializable]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAClientParameters : EasyClientParameters
    {
        #region Private Constants
        /// <summary>
        /// Type name resolved at runtime by CreateRaw. It must match the full name of the raw class
        /// exactly, or no raw object can be created.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientParameters";
        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyDAClientParameters() {}

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientParameters">
        /// Existing instance from which to copy the property values.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientParameters([NotNull] EasyDAClientParameters clientParameters) : base(clientParameters)
        {
            // This check runs only after base(clientParameters) has run, so a null argument
            // reaches the base constructor first.
            Requires.NotNull(clientParameters, "clientParameters");

            // Base members are copied by base(clientParameters); only the members declared here
            // are copied below. A new property must be added here and also to the deserialization
            // constructor, GetObjectData, CopyTo, MembersEqual, GetHashCode and a
            // Reset/ShouldSerialize pair.
            BrowseNodesChunk = clientParameters.BrowseNodesChunk;
            ElementNameCaseSensitive = clientParameters.ElementNameCaseSensitive;
            LinkCallbackQueueSize = clientParameters.LinkCallbackQueueSize;
            PercentDeadbandBucketsPerDecade = clientParameters.PercentDeadbandBucketsPerDecade;
            RequestQueueSize = clientParameters.RequestQueueSize;
            ResponseQueueSize = clientParameters.ResponseQueueSize;
            TopicProcessingIntervalTimeout = clientParameters.TopicProcessingIntervalTimeout;
            TopicProcessingTotalTimeout = clientParameters.TopicProcessingTotalTimeout;
            TopicRetrialPeriod = clientParameters.TopicRetrialPeriod;
            UpdateRateBucketsPerDecade = clientParameters.UpdateRateBucketsPerDecade;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> containing data to deserialize.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> for the deserialization.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyDAClientParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // As in the copy constructor, base(info, context) has already used info by the time
            // this check runs.
            Requires.NotNull(info, "info");

            // Lookups are by key, so the order of reads does not matter. Each key must match the
            // name written in GetObjectData, and a missing key makes the Get call throw
            // SerializationException.
            BrowseNodesChunk = info.GetInt32("BrowseNodesChunk");
            ElementNameCaseSensitive = info.GetBoolean("ElementNameCaseSensitive");
            LinkCallbackQueueSize = info.GetInt32("LinkCallbackQueueSize");
            // Read with GetSingle because GetObjectData stores this value as a float.
            PercentDeadbandBucketsPerDecade = info.GetSingle("PercentDeadbandBucketsPerDecade");
            RequestQueueSize = info.GetInt32("RequestQueueSize");
            ResponseQueueSize = info.GetInt32("ResponseQueueSize");
            TopicProcessingIntervalTimeout = info.GetInt32("TopicProcessingIntervalTimeout");
            TopicProcessingTotalTimeout = info.GetInt32("TopicProcessingTotalTimeout");
            TopicRetrialPeriod = info.GetInt32("TopicRetrialPeriod");
            UpdateRateBucketsPerDecade = info.GetSingle("UpdateRateBucketsPerDecade");
        }

        /// <summary>
        /// An internal constructor.
        /// </summary>
        /// <param name="raw">
        /// Internal interface that holds the parameter values to be used by the client.
        /// </param>
        internal EasyDAClientParameters([NotNull] IRawEasyDAClientParameters raw) : base(raw) {}

        #endregion

        /// <summary>
        /// Returns the default values for the parameters.
        /// </summary>
        [NotNull]
        public static EasyDAClientParameters Default
        {
            // Builds a new instance on every read, so changing the returned object never changes
            // what later callers get. Two results compare equal with == but are not the same
            // reference.
            get { return new EasyDAClientParameters(); }
        }

        #region Operators

        /// <summary>
        /// Equality.
        /// </summary>
        /// <param name="clientParameters1">First <see cref="EasyDAClientParameters"/> to compare.</param>
        /// <param name="clientParameters2">Second <see cref="EasyDAClientParameters"/>  to compare.</param>
        /// <returns>
        /// True if <paramref name="clientParameters1"/> and <paramref name="clientParameters2"/> are equal, false
        /// otherwise.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Also returns true when both are null.
            if (ReferenceEquals(clientParameters1, clientParameters2))
                return true;
            // Exactly one side is null here. Returning early keeps Equals from being called on a
            // null reference.
            if (ReferenceEquals(clientParameters1, null) || ReferenceEquals(clientParameters2, null))
                return false;

            // We know that both are non-null.
            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Inequality.
        /// </summary>
        /// <param name="clientParameters1">First <see cref="EasyDAClientParameters"/> to compare.</param>
        /// <param name="clientParameters2">Second <see cref="EasyDAClientParameters"/>  to compare.</param>
        /// <returns>
        /// True if <paramref name="clientParameters1"/> and <paramref name="clientParameters2"/> are different, false
        /// otherwise.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] EasyDAClientParameters clientParameters1, [CanBeNull] EasyDAClientParameters clientParameters2)
        {
            // Defined through == so the two operators cannot disagree.
            return !(clientParameters1 == clientParameters2);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Runtime argument check. The Contract.Requires below states the same precondition for
            // Code Contracts tooling.
            Requires.NotNull(info, "info");
            Contract.Requires(info != null);

            // Base values are written first into the same SerializationInfo. Key names here must
            // not clash with the keys the base class adds.
            base.GetObjectData(info, context);

            // Write order need not match the read order in the deserialization constructor,
            // because values are looked up by name.
            info.AddValue("TopicProcessingIntervalTimeout", TopicProcessingIntervalTimeout);
            info.AddValue("TopicProcessingTotalTimeout", TopicProcessingTotalTimeout);
            // Stored as float; the deserialization constructor reads it back with GetSingle.
            info.AddValue("PercentDeadbandBucketsPerDecade", PercentDeadbandBucketsPerDecade);
            info.AddValue("UpdateRateBucketsPerDecade", UpdateRateBucketsPerDecade);
            info.AddValue("ElementNameCaseSensitive", ElementNameCaseSensitive);
            info.AddValue("RequestQueueSize", RequestQueueSize);
            info.AddValue("LinkCallbackQueueSize", LinkCallbackQueueSize);
            info.AddValue("ResponseQueueSize", ResponseQueueSize);
            info.AddValue("BrowseNodesChunk", BrowseNodesChunk);
            info.AddValue("TopicRetrialPeriod", TopicRetrialPeriod);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Topic processing interval timeout. Number of milliseconds.
        /// </summary>
        [Description("Topic processing interval timeout. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonNullMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int TopicProcessingIntervalTimeout
        {
            // Every property reads and writes straight through the raw object, and this class
            // keeps no copy. This class applies no range check of its own.
            get { return Raw.TopicProcessingIntervalTimeout; }
            set { Raw.TopicProcessingIntervalTimeout = value; }
        }

        /// <summary>
        /// Topic processing total timeout. Number of milliseconds.
        /// </summary>
        [Description("Topic processing total timeout. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcNonNullMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int TopicProcessingTotalTimeout
        {
            get { return Raw.TopicProcessingTotalTimeout; }
            set { Raw.TopicProcessingTotalTimeout = value; }
        }

        /// <summary>
        /// Number of buckets per decade of percent deadband.
        /// </summary>
        [Description("Number of buckets per decade of percent deadband.")]
        public float PercentDeadbandBucketsPerDecade
        {
            get { return Raw.PercentDeadbandBucketsPerDecade; }
            set { Raw.PercentDeadbandBucketsPerDecade = value; }
        }

        /// <summary>
        /// Number of buckets per decade of update rate.
        /// </summary>
        [Description("Number of buckets per decade of update rate.")]
        public float UpdateRateBucketsPerDecade
        {
            get { return Raw.UpdateRateBucketsPerDecade; }
            set { Raw.UpdateRateBucketsPerDecade = value; }
        }

        /// <summary>
        /// Indicates whether the element names in the OPC server are case sensitive.
        /// </summary>
        [Description("Indicates whether the element names in the OPC server are case sensitive.")]
        public bool ElementNameCaseSensitive
        {
            get { return Raw.ElementNameCaseSensitive; }
            set { Raw.ElementNameCaseSensitive = value; }
        }

        /// <summary>
        /// Size of the internal queue that holds requests related to operations on OPC items.
        /// </summary>
        [Description("Size of the internal queue that holds requests related to operations on OPC items.")]
        public int RequestQueueSize
        {
            get { return Raw.RequestQueueSize; }
            set { Raw.RequestQueueSize = value; }
        }

        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        public int LinkCallbackQueueSize
        {
            get { return Raw.LinkCallbackQueueSize; }
            set { Raw.LinkCallbackQueueSize = value; }
        }

        /// <summary>
        /// Size of the internal queue that holds responses related to operations on OPC items.
        /// </summary>
        [Description("Size of the internal queue that holds responses related to operations on OPC items.")]
        public int ResponseQueueSize
        {
            get { return Raw.ResponseQueueSize; }
            set { Raw.ResponseQueueSize = value; }
        }

        /// <summary>
        /// Number of nodes requested in one call when browsing for OPC branches or leaves.
        /// </summary>
        [Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")]
        public int BrowseNodesChunk
        {
            get { return Raw.BrowseNodesChunk; }
            set { Raw.BrowseNodesChunk = value; }
        }

        /// <summary>
        /// Topic retrial period. Number of milliseconds.
        /// </summary>
        [Description("Topic retrial period. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(System.Drawing.Design.UITypeEditor))]
        public int TopicRetrialPeriod
        {
            get { return Raw.TopicRetrialPeriod; }
            set { Raw.TopicRetrialPeriod = value; }
        }
        #endregion

        /// <summary>
        /// Copies the values of this instance to another instance.
        /// </summary>
        /// <param name="target">
        /// <see cref="EasyDAClientParameters"/> instance that is to receive the copied property values.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientParameters target)
        {
            // Checked before base.CopyTo so a null target fails here.
            Requires.NotNull(target, "target");

            // Base members first, then the members declared in this class. A new property must be
            // added here too, or copies will silently keep the target's old value.
            base.CopyTo(target);
            target.BrowseNodesChunk = BrowseNodesChunk;
            target.ElementNameCaseSensitive = ElementNameCaseSensitive;
            target.LinkCallbackQueueSize = LinkCallbackQueueSize;
            target.PercentDeadbandBucketsPerDecade = PercentDeadbandBucketsPerDecade;
            target.RequestQueueSize = RequestQueueSize;
            target.ResponseQueueSize = ResponseQueueSize;
            target.TopicProcessingIntervalTimeout = TopicProcessingIntervalTimeout;
            target.TopicProcessingTotalTimeout = TopicProcessingTotalTimeout;
            target.TopicRetrialPeriod = TopicRetrialPeriod;
            target.UpdateRateBucketsPerDecade = UpdateRateBucketsPerDecade;
        }

        #region Equals, GetHashCode

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this one.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this one.</param>
        /// <returns>True if the specified <see cref="Object"/> is equal to this one; false otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Requires the exact runtime type, not just assignability. A derived instance never
            // equals a plain instance with the same values, which keeps Equals symmetric. A null
            // argument returns false.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // GetType() same, it is safe to cast.
            return MembersEqual((EasyDAClientParameters) obj);
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        /// <returns>A hash code for the current <see cref="Object"/>.</returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return base.GetHashCode() ^ BrowseNodesChunk.GetHashCode() ^ ElementNameCaseSensitive.GetHashCode() ^
                LinkCallbackQueueSize.GetHashCode() ^ PercentDeadbandBucketsPerDecade.GetHashCode() ^
                RequestQueueSize.GetHashCode() ^ ResponseQueueSize.GetHashCode() ^
                TopicProcessingIntervalTimeout.GetHashCode() ^ TopicProcessingTotalTimeout.GetHashCode() ^
                TopicRetrialPeriod.GetHashCode() ^ UpdateRateBucketsPerDecade.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }
        #endregion

        #region Auxiliary Methods and Properties

        /// <summary>
        /// Creates the internal interface that holds the values.
        /// </summary>
        /// <returns>
        /// Internal interface that holds the parameter values to be used by the client.
        /// </returns>
        [NotNull]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override IRawEasyClientParameters CreateRaw()
        {
            // The raw object is created by type name and must implement
            // IRawEasyDAClientParameters. The Raw and DefaultRaw casts below depend on that.
            return Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientParameters>(RawTypeName);
        }

        /// <summary>
        /// Checks whether the members of this instance are equal to those of another instance.
        /// </summary>
        /// <param name="clientParameters">
        /// <see cref="EasyDAClientParameters"/> instance to compare with.
        /// </param>
        /// <returns>
        /// True if both instances are equal; false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] EasyDAClientParameters clientParameters)
        {
            Requires.NotNull(clientParameters, "clientParameters");

            // Must compare the same members that GetHashCode combines, or equal instances could
            // yield different hash codes. The hash is built from settable values, so changing a
            // property changes the hash code of an instance already stored in a hash-based
            // collection.
            return base.MembersEqual(clientParameters)
                && clientParameters.BrowseNodesChunk == BrowseNodesChunk
                && clientParameters.ElementNameCaseSensitive == ElementNameCaseSensitive
                && clientParameters.LinkCallbackQueueSize == LinkCallbackQueueSize
                && clientParameters.PercentDeadbandBucketsPerDecade == PercentDeadbandBucketsPerDecade
                && clientParameters.RequestQueueSize == RequestQueueSize
                && clientParameters.ResponseQueueSize == ResponseQueueSize
                && clientParameters.TopicProcessingIntervalTimeout == TopicProcessingIntervalTimeout
                && clientParameters.TopicProcessingTotalTimeout == TopicProcessingTotalTimeout
                && clientParameters.TopicRetrialPeriod == TopicRetrialPeriod
                && clientParameters.UpdateRateBucketsPerDecade == UpdateRateBucketsPerDecade;
        }

        #region Protected Reset...() and ShouldSerialize...() methods for properties
        // For methods that are only used together, groupings are done together.

        /// <summary>
        /// Sets the value of the <see cref="TopicProcessingIntervalTimeout" /> property back to the default value.
        /// </summary>
        protected void ResetTopicProcessingIntervalTimeout()
        {
            // System.ComponentModel finds the Reset<Property> and ShouldSerialize<Property>
            // methods by name, and they may be non-public. Renaming a property without renaming
            // its pair drops designer reset and default-value handling for that property.
            TopicProcessingIntervalTimeout = DefaultRaw.TopicProcessingIntervalTimeout;
        }

        /// <summary>
        /// Determines whether the <see cref="TopicProcessingIntervalTimeout" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeTopicProcessingIntervalTimeout()
        {
            // Only values that differ from the raw defaults are persisted by the designer.
            // Changing a default in the raw object therefore changes which stored values are
            // written out.
            return TopicProcessingIntervalTimeout != DefaultRaw.TopicProcessingIntervalTimeout;
        }

        /// <summary>
        /// Sets the value of the <see cref="TopicProcessingTotalTimeout" /> property back to the default value.
        /// </summary>
        protected void ResetTopicProcessingTotalTimeout()
        {
            TopicProcessingTotalTimeout = DefaultRaw.TopicProcessingTotalTimeout;
        }

        /// <summary>
        /// Determines whether the <see cref="TopicProcessingTotalTimeout" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeTopicProcessingTotalTimeout()
        {
            return TopicProcessingTotalTimeout != DefaultRaw.TopicProcessingTotalTimeout;
        }

        /// <summary>
        /// Sets the value of the <see cref="PercentDeadbandBucketsPerDecade" /> property back to the default value.
        /// </summary>
        protected void ResetPercentDeadbandBucketsPerDecade()
        {
            PercentDeadbandBucketsPerDecade = DefaultRaw.PercentDeadbandBucketsPerDecade;
        }

        /// <summary>
        /// Determines whether the <see cref="PercentDeadbandBucketsPerDecade" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializePercentDeadbandBucketsPerDecade()
        {
            // Exact float comparison. A value that differs from the default only by rounding still
            // counts as changed and gets serialized.
            return PercentDeadbandBucketsPerDecade != DefaultRaw.PercentDeadbandBucketsPerDecade;
        }

        /// <summary>
        /// Sets the value of the <see cref="UpdateRateBucketsPerDecade" /> property back to the default value.
        /// </summary>
        protected void ResetUpdateRateBucketsPerDecade()
        {
            UpdateRateBucketsPerDecade = DefaultRaw.UpdateRateBucketsPerDecade;
        }

        /// <summary>
        /// Determines whether the <see cref="UpdateRateBucketsPerDecade" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeUpdateRateBucketsPerDecade()
        {
            return UpdateRateBucketsPerDecade != DefaultRaw.UpdateRateBucketsPerDecade;
        }

        /// <summary>
        /// Sets the value of the <see cref="ElementNameCaseSensitive" /> property back to the default value.
        /// </summary>
        protected void ResetElementNameCaseSensitive()
        {
            ElementNameCaseSensitive = DefaultRaw.ElementNameCaseSensitive;
        }

        /// <summary>
        /// Determines whether the <see cref="ElementNameCaseSensitive" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeElementNameCaseSensitive()
        {
            return ElementNameCaseSensitive != DefaultRaw.ElementNameCaseSensitive;
        }

        /// <summary>
        /// Sets the value of the <see cref="RequestQueueSize" /> property back to the default value.
        /// </summary>
        protected void ResetRequestQueueSize()
        {
            RequestQueueSize = DefaultRaw.RequestQueueSize;
        }

        /// <summary>
        /// Determines whether the <see cref="RequestQueueSize" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeRequestQueueSize()
        {
            return RequestQueueSize != DefaultRaw.RequestQueueSize;
        }

        /// <summary>
        /// Sets the value of the <see cref="LinkCallbackQueueSize" /> property back to the default value.
        /// </summary>
        protected void ResetLinkCallbackQueueSize()
        {
            LinkCallbackQueueSize = DefaultRaw.LinkCallbackQueueSize;
        }

        /// <summary>
        /// Determines whether the <see cref="LinkCallbackQueueSize" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeLinkCallbackQueueSize()
        {
            return LinkCallbackQueueSize != DefaultRaw.LinkCallbackQueueSize;
        }

        /// <summary>
        /// Sets the value of the <see cref="ResponseQueueSize" /> property back to the default value.
        /// </summary>
        protected void ResetResponseQueueSize()
        {
            ResponseQueueSize = DefaultRaw.ResponseQueueSize;
        }

        /// <summary>
        /// Determines whether the <see cref="ResponseQueueSize" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeResponseQueueSize()
        {
            return ResponseQueueSize != DefaultRaw.ResponseQueueSize;
        }

        /// <summary>
        /// Sets the value of the <see cref="BrowseNodesChunk" /> property back to the default value.
        /// </summary>
        protected void ResetBrowseNodesChunk()
        {
            BrowseNodesChunk = DefaultRaw.BrowseNodesChunk;
        }

        /// <summary>
        /// Determines whether the <see cref="BrowseNodesChunk" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeBrowseNodesChunk()
        {
            return BrowseNodesChunk != DefaultRaw.BrowseNodesChunk;
        }

        /// <summary>
        /// Sets the value of the <see cref="TopicRetrialPeriod" /> property back to the default value.
        /// </summary>
        protected void ResetTopicRetrialPeriod()
        {
            TopicRetrialPeriod = DefaultRaw.TopicRetrialPeriod;
        }

        /// <summary>
        /// Determines whether the <see cref="TopicRetrialPeriod" /> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeTopicRetrialPeriod()
        {
            return TopicRetrialPeriod != DefaultRaw.TopicRetrialPeriod;
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// 'Default' internal interface that holds the default values.
        /// </summary>
        [NotNull]
        private IRawEasyDAClientParameters DefaultRaw
        {
            // Throws InvalidCastException if base.DefaultRaw holds an object that does not
            // implement IRawEasyDAClientParameters.
            get { return (IRawEasyDAClientParameters) base.DefaultRaw; }
        }

        /// <summary>
        /// Internal interface that holds the values.
        /// </summary>
        [NotNull]
        private IRawEasyDAClientParameters Raw
        {
            // The cast holds when the raw object came from CreateRaw or from the internal
            // constructor, since both supply IRawEasyDAClientParameters.
            get { return (IRawEasyDAClientParameters) base.Raw; }
        }
        #endregion

        #endregion
    }
}
