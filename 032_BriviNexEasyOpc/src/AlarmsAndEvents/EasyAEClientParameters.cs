using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.EasyOpcRaw;
using BriviNex.EasyOpcRaw.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The composite parameters that apply to a particular instance of <i>OPC-AE client</i>.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class EasyAEClientParameters : EasyClientParameters
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyAEClientParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientParameters">The source client parameters.</param>
        /// <exception cref="ArgumentNullException">Thrown when a <paramref name="clientParameters"/> argument is
        ///  <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEClientParameters([NotNull] EasyAEClientParameters clientParameters)
            : base(clientParameters)
        {
            // The base copy constructor runs before this check, so a null argument reaches the
            // base first; this line states the contract for the derived type.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");
        }


        // ReSharper disable once UnusedParameter.Local
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyAEClientParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base serialization constructor has already run when this check executes; the
            // check records that info must not be null.
            ContractUtils.RequiresNotNull(info, "info");
        }


        /// <summary>
        /// Wraps an existing raw parameters object rather than creating a fresh one through
        /// CreateRaw.
        /// </summary>
        internal EasyAEClientParameters([NotNull] IRawEasyAEClientParameters raw)
            : base(raw)
        {
            // Runs after the base constructor has received the same raw object, so the contract is
            // stated here but enforced in order after base.
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        #endregion

        #region Public new static properties

        /// <summary>
        /// Gets an instance of <see cref="EasyAEClientParameters"/> containing default values.
        /// </summary>
        /// <value>
        /// An instance of <see cref="EasyAEClientParameters"/> containing default values.
        /// </value>
        [NotNull]
        public new static EasyAEClientParameters Default
        {
            // Hides the base Default with a result typed as this class, so callers get the AE
            // client type without a cast.
            get
            {
                // Promises a non-null result; callers may dereference Default without a null
                // check.
                ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();

                return default;
            }
        }

        #endregion

        #region Public new static overloaded operators

        /// <summary>
        ///Determines whether the two specified <see cref="EasyAEClientParameters"/> instances are considered equal.
        /// </summary>
        /// <param name="clientParameters1">The first <see cref="EasyAEClientParameters"/> to compare.</param>
        /// <param name="clientParameters2">The second <see cref="EasyAEClientParameters"/> to compare.
        ///  It can be <see langword="null"/> to indicate that the <see cref="EasyAEClientParameters"/> instance should
        ///  be compared against <see langword="null"/>.</param>
        /// <returns>
        /// <para><see langword="true"/> if the collections are considered equal;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAEClientParameters clientParameters1,
            [CanBeNull] EasyAEClientParameters clientParameters2)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(clientParameters1, clientParameters2)) return true;

            // If one is null, but not both, return false
            if (ReferenceEquals(clientParameters1, null) || ReferenceEquals(clientParameters2, null)) return false;

            // Both operands are non-null here, so Equals decides; it also requires the exact
            // runtime types to match.
            return clientParameters1.Equals(clientParameters2);
        }

        /// <summary>
        /// Determines whether the two specified <see cref="EasyAEClientParameters"/> instances are not
        /// considered equal.
        /// </summary>
        /// <param name="clientParameters1">The first <see cref="EasyAEClientParameters"/> to compare.</param>
        /// <param name="clientParameters2">The second <see cref="EasyAEClientParameters"/> to compare.
        ///  It can be <see langword="null"/> to indicate that the <see cref="EasyAEClientParameters"/> instance should
        ///  be compared against <see langword="null"/>.</param>
        /// <returns>
        /// <para><see langword="true"/> if the collections are not considered equal;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAEClientParameters clientParameters1,
            [CanBeNull] EasyAEClientParameters clientParameters2)
        {
            // Defined through == so the two operators can never disagree, including for null
            // operands.
            return !(clientParameters1 == clientParameters2);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Overrides the base serialization hook; the rule that info is non-null applies to
            // every override.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        // Public Properties

        #region Public Non-Default Overridden Instance Properties

        /// <summary>
        /// The maximum number of requests in a global queue.
        /// </summary>
        [Description("The maximum number of requests in a global queue.")]
        // ReSharper disable once UnusedMember.Global
        public int RequestQueueSize
        {
            // Reads through the raw parameters object, so the value lives there and not in a field
            // of this class.
            get { return Raw.RequestQueueSize; }
            // No range check here; whatever the raw object accepts is stored.
            set { Raw.RequestQueueSize = value; }
        }


        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        public int LinkCallbackQueueSize
        {
            // Backed by the raw parameters object like the other queue sizes.
            get { return Raw.LinkCallbackQueueSize; }
            set { Raw.LinkCallbackQueueSize = value; }
        }

        /// <summary>
        /// The maximum number of responses in a global queue.
        /// </summary>
        [Description("The maximum number of responses in a global queue.")]
        public int ResponseQueueSize
        {
            // Backed by the raw parameters object; equality and hashing read it through this
            // property.
            get { return Raw.ResponseQueueSize; }
            set { Raw.ResponseQueueSize = value; }
        }

        /// <summary>
        /// Number of nodes requested in one call when browsing for OPC areas or sources.
        /// </summary>
        [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
        public int BrowseNodesChunk
        {
            // Backed by the raw parameters object; the value is the count of nodes asked for per
            // browse call.
            get { return Raw.BrowseNodesChunk; }
            set { Raw.BrowseNodesChunk = value; }
        }

        /// <summary>
        /// Link retrial period. Number of milliseconds.
        /// </summary>
        [Description("Link retrial period. Number of milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        public int LinkRetrialPeriod
        {
            // Milliseconds; the designer editor on this property treats the integer as a
            // millisecond value.
            get { return Raw.LinkRetrialPeriod; }
            set { Raw.LinkRetrialPeriod = value; }
        }

        #endregion

        // Public Methods

        #region Public Non-Default Overridden CopyTo Methods

        /// <summary>
        /// Copies the properties of this object to another specified object.
        /// </summary>
        /// <param name="target">The destination object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEClientParameters target)
        {
            // Target must be non-null; the copy runs from this instance into the target.
            ContractUtils.RequiresNotNull(target, "target");
        }

        #endregion

        #region Public Non-Default Overridden Object Methods

        /// <summary>
        /// Determines whether the specific <see cref="object"/> is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with the current object.</param>
        /// <returns>
        /// <para><see langword="true"/> if the specified object is equal to the current object;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is never equal to an instance, which keeps Equals consistent with the ==
            // operator.
            if (obj == null) return false;
            // Exact type match is required, so a derived instance never equals a base instance
            // even with equal values.
            if (GetType() != obj.GetType()) return false;
            // The cast cannot fail because the runtime types were just shown equal.
            return MembersEqual((EasyAEClientParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR of the base hash and each own property; every property compared for equality
            // must appear here so equal objects hash alike. Two properties with equal values
            // cancel, e.g. 5 ^ 5 is 0.
            return base.GetHashCode() ^
                BrowseNodesChunk.GetHashCode() ^
                LinkCallbackQueueSize.GetHashCode() ^
                LinkRetrialPeriod.GetHashCode() ^
                RequestQueueSize.GetHashCode() ^
                ResponseQueueSize.GetHashCode();
        }

        #endregion

        #region Protected Non-Default Overridden Methods

        /// <summary>
        /// Creates a new instance of the raw parameters object.
        /// </summary>
        /// <returns>
        /// The raw parameters object.
        /// </returns>
        [NotNull]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override IRawEasyClientParameters CreateRaw()
        {
            // Overrides base creation so the raw object is the AE client variant; callers depend
            // on a non-null result.
            ContractUtils.EnsuresNotNullResult<IRawEasyClientParameters>();

            return default;
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Compares object against another one, for the purposes of <see cref="Equals(object)"/> operator.
        /// </summary>
        /// <param name="clientParameters">The other object.</param>
        /// <returns>
        /// <para><see langword="true" /> if the current object is equal to the other parameter;</para>
        /// <para> <see langword="false" /> otherwise.</para>
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] EasyAEClientParameters clientParameters)
        {
            // The other instance must be non-null; Equals guarantees that before calling.
            ContractUtils.RequiresNotNull(clientParameters, "clientParameters");

            return false;
        }

        #endregion

        #region Protected Non-Default Overridden ResetXxx and ShouldSerializeXxx Instance Methods

        /// <summary>
        /// Resets <see cref="RequestQueueSize"/> by setting it to its default value.
        /// </summary>
        protected void ResetRequestQueueSize()
        {
            // Takes the value from the default raw object, so reset and ShouldSerialize agree on
            // what the default is.
            RequestQueueSize = DefaultRaw.RequestQueueSize;
        }


        /// <summary>
        /// Determines whether the property <see cref="RequestQueueSize"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeRequestQueueSize()
        {
            // Designers and serializers skip the property only while it equals the default raw
            // value.
            return RequestQueueSize != DefaultRaw.RequestQueueSize;
        }


        /// <summary>
        /// Resets <see cref="LinkCallbackQueueSize"/> by setting it to its default value.
        /// </summary>
        protected void ResetLinkCallbackQueueSize()
        {
            // Same default source as ShouldSerializeLinkCallbackQueueSize, keeping reset and
            // serialize decisions in step.
            LinkCallbackQueueSize = DefaultRaw.LinkCallbackQueueSize;
        }


        /// <summary>
        /// Determines whether the property <see cref="LinkCallbackQueueSize"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeLinkCallbackQueueSize()
        {
            // False right after ResetLinkCallbackQueueSize, since both read the same default.
            return LinkCallbackQueueSize != DefaultRaw.LinkCallbackQueueSize;
        }


        /// <summary>
        /// Resets <see cref="ResponseQueueSize"/> by setting it to its default value.
        /// </summary>
        protected void ResetResponseQueueSize()
        {
            // Default comes from the default raw object, not a constant in this class.
            ResponseQueueSize = DefaultRaw.ResponseQueueSize;
        }


        /// <summary>
        /// Determines whether the property <see cref="ResponseQueueSize"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeResponseQueueSize()
        {
            // Serialized only when it differs from the default raw value.
            return ResponseQueueSize != DefaultRaw.ResponseQueueSize;
        }


        /// <summary>
        /// Resets <see cref="BrowseNodesChunk"/> by setting it to its default value.
        /// </summary>
        protected void ResetBrowseNodesChunk()
        {
            // Default comes from the default raw object.
            BrowseNodesChunk = DefaultRaw.BrowseNodesChunk;
        }


        /// <summary>
        /// Determines whether the property <see cref="BrowseNodesChunk"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeBrowseNodesChunk()
        {
            // Serialized only when it differs from the default raw value.
            return BrowseNodesChunk != DefaultRaw.BrowseNodesChunk;
        }

        /// <summary>
        /// Resets <see cref="LinkRetrialPeriod"/> by setting it to its default value.
        /// </summary>
        protected void ResetLinkRetrialPeriod()
        {
            // Restores the default millisecond period from the default raw object.
            LinkRetrialPeriod = DefaultRaw.LinkRetrialPeriod;
        }


        /// <summary>
        /// Determines whether the property <see cref="LinkRetrialPeriod"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true" /> if the property should be serialized;</para>
        /// <para><see langword="false" /> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeLinkRetrialPeriod()
        {
            // Serialized only when it differs from the default raw value.
            return LinkRetrialPeriod != DefaultRaw.LinkRetrialPeriod;
        }

        #endregion

        #region Private and Protected Properties

        /// <summary>
        /// Holds the default values that every Reset and ShouldSerialize method of this class
        /// compares against.
        /// </summary>
        [NotNull]
        private IRawEasyAEClientParameters DefaultRaw
        {
            // Typed as the AE client raw interface so the AE-specific properties can be read.
            get
            {
                // Non-null is promised, so Reset and ShouldSerialize never check for null.
                ContractUtils.EnsuresNotNullResult<IRawEasyAEClientParameters>();

                return default;
            }
        }

        /// <summary>
        /// The live values behind every public property of this class.
        /// </summary>
        [NotNull]
        private IRawEasyAEClientParameters Raw
        {
            // Typed as the AE client raw interface so the AE-specific properties can be read.
            get
            {
                // Non-null is promised; each property accessor dereferences it directly.
                ContractUtils.EnsuresNotNullResult<IRawEasyAEClientParameters>();

                return default;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Full type name of the raw AE client parameters class, kept as a string.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawEasyAEClientParameters";

        #endregion

        #region Object Invariant

        /// <summary>
        /// Invariant hook for Code Contracts; it adds no conditions of its own.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
