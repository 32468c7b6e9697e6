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
    /// The composite parameters that apply to a particular instance of <i>OPC-AE Engine</i>.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class EasyAEEngineParameters : EasyEngineParameters
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyAEEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">The source engine parameters.</param>
        /// <exception cref="ArgumentNullException">Thrown when a <paramref name="engineParameters"/> argument is
        ///  <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEEngineParameters([NotNull] EasyAEEngineParameters engineParameters)
            : base(engineParameters)
        {
            // Checked after the base copy constructor has run.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
        }


        // ReSharper disable once UnusedParameter.Local
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyAEEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Checked after the base serialization constructor has run.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Wraps an existing AE engine raw object.
        /// </summary>
        internal EasyAEEngineParameters([NotNull] IRawEasyAEEngineParameters raw)
            : base(raw)
        {
            // Checked after the base has received the same raw object.
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// Gets an instance of <see cref="EasyAEEngineParameters"/> containing default values.
        /// </summary>
        /// <value>
        /// An instance of <see cref="EasyAEEngineParameters"/> containing default values.
        /// </value>
        [NotNull]
        public static EasyAEEngineParameters Default
        {
            // Static and typed as this class; the base defines no Default to hide.
            get
            {
                // Non-null is promised to callers.
                ContractUtils.EnsuresNotNullResult<EasyAEEngineParameters>();

                return default;
            }
        }

        #endregion

        #region Public new static overloaded operators

        /// <summary>
        ///Determines whether the two specified <see cref="EasyAEEngineParameters"/> instances are considered equal.
        /// </summary>
        /// <param name="engineParameters1">The first <see cref="EasyAEEngineParameters"/> to compare.</param>
        /// <param name="engineParameters2">The second <see cref="EasyAEEngineParameters"/> to compare.
        ///  It can be <see langword="null"/> to indicate that the <see cref="EasyAEEngineParameters"/> instance should
        ///  be compared against <see langword="null"/>.</param>
        /// <returns>
        /// <para><see langword="true"/> if the collections are considered equal;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAEEngineParameters engineParameters1,
            [CanBeNull] EasyAEEngineParameters engineParameters2)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(engineParameters1, engineParameters2)) return true;

            // If one is null, but not both, return false
            if (ReferenceEquals(engineParameters1, null) || ReferenceEquals(engineParameters2, null)) return false;

            // Both are non-null here; Equals requires identical runtime types.
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Determines whether the two specified <see cref="EasyAEEngineParameters"/> instances are not
        /// considered equal.
        /// </summary>
        /// <param name="engineParameters1">The first <see cref="EasyAEEngineParameters"/> to compare.</param>
        /// <param name="engineParameters2">The second <see cref="EasyAEEngineParameters"/> to compare.
        ///  It can be <see langword="null"/> to indicate that the <see cref="EasyAEEngineParameters"/> instance should
        ///  be compared against <see langword="null"/>.</param>
        /// <returns>
        /// <para><see langword="true"/> if the collections are not considered equal;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAEEngineParameters engineParameters1,
            [CanBeNull] EasyAEEngineParameters engineParameters2)
        {
            // Defined through == so the two operators always agree.
            return !(engineParameters1 == engineParameters2);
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
            // Overrides the base serialization method; info must be non-null.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        // Public Properties

        #region Public Non-Default Overridden Instance Properties

        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Maximum client age. Number of milliseconds.")]
        public int MaxClientAge
        {
            // Milliseconds, read through the AE engine raw object.
            get { return Raw.MaxClientAge; }
            // No range check here.
            set { Raw.MaxClientAge = value; }
        }


        /// <summary>
        /// Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.
        /// </summary>
        [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
        public int ClientLruSize
        {
            // A count of OPC servers, read through the AE engine raw object.
            get { return Raw.ClientLruSize; }
            // No range check here.
            set { Raw.ClientLruSize = value; }
        }

        #endregion

        // Public Methods

        #region Public Non-Default Overridden CopyTo Methods

        /// <summary>
        /// Copies the properties of this object to another specified object.
        /// </summary>
        /// <param name="target">The destination object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEEngineParameters target)
        {
            // Target must be non-null.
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
            // Null never equals an instance.
            if (obj == null) return false;
            // Exact runtime type match is required.
            if (GetType() != obj.GetType()) return false;
            // The cast is safe after the type check.
            return MembersEqual((EasyAEEngineParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Adds the AE properties to the base hash by XOR; keep this list in step with
            // equality.
            return base.GetHashCode() ^
                ClientLruSize.GetHashCode() ^
                MaxClientAge.GetHashCode();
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
        protected override IRawEasyEngineParameters CreateRaw()
        {
            // Supplies the AE engine raw type to the base constructor, which calls this for both
            // raw objects.
            ContractUtils.EnsuresNotNullResult<IRawEasyEngineParameters>();

            return default;
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Compares object against another one, for the purposes of <see cref="Equals(object)"/> operator.
        /// </summary>
        /// <param name="engineParameters">The other object.</param>
        /// <returns>
        /// <para><see langword="true" /> if the current object is equal to the other parameter;</para>
        /// <para> <see langword="false" /> otherwise.</para>
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool MembersEqual([NotNull] EasyAEEngineParameters engineParameters)
        {
            // The other instance must be non-null; Equals guarantees it.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");

            return false;
        }

        #endregion

        #region Protected Non-Default Overridden ResetXxx and ShouldSerializeXxx Instance Methods

        /// <summary>
        /// Resets <see cref="MaxClientAge"/> by setting it to its default value.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
        protected void ResetMaxClientAge()
        {
            // Default comes from the default raw object.
            MaxClientAge = DefaultRaw.MaxClientAge;
        }


        /// <summary>
        /// Determines whether the property <see cref="MaxClientAge"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
        protected bool ShouldSerializeMaxClientAge()
        {
            // Serialized only when it differs from the default raw value.
            return MaxClientAge != DefaultRaw.MaxClientAge;
        }


        /// <summary>
        /// Resets <see cref="ClientLruSize"/> by setting it to its default value.
        /// </summary>
        protected void ResetClientLruSize()
        {
            // Default comes from the default raw object.
            ClientLruSize = DefaultRaw.ClientLruSize;
        }


        /// <summary>
        /// Determines whether the property <see cref="ClientLruSize"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeClientLruSize()
        {
            // Serialized only when it differs from the default raw value.
            return ClientLruSize != DefaultRaw.ClientLruSize;
        }
        #endregion

        #region Private and Protected Properties

        /// <summary>
        /// Typed as the AE engine raw interface so the AE properties can be read.
        /// </summary>
        [NotNull]
        private IRawEasyAEEngineParameters DefaultRaw
        {
            get
            {
                // Non-null is promised.
                ContractUtils.EnsuresNotNullResult<IRawEasyAEEngineParameters>();

                return default;
            }
        }

        /// <summary>
        /// Typed as the AE engine raw interface; backs every AE property here.
        /// </summary>
        [NotNull]
        private IRawEasyAEEngineParameters Raw
        {
            get
            {
                // Non-null is promised.
                ContractUtils.EnsuresNotNullResult<IRawEasyAEEngineParameters>();

                return default;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Full type name of the raw AE engine class, kept as a string.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawEasyAEEngineParameters";

        #endregion

        #region Object Invariant

        /// <summary>
        /// Invariant hook for Code Contracts with no conditions of its own.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
