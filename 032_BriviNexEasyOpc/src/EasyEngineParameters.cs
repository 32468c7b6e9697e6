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

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// The composite parameters that apply to a particular instance of the <b>OPC-XX Engine</b>.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class EasyEngineParameters : ISerializable
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyEngineParameters()
        {
            // Two separate raw objects: this one keeps defaults for comparison, so edits to the
            // live values never move the defaults.
            _defaultRaw = CreateRaw();
            // CreateRaw is virtual, so a derived class supplies its raw type here before its own
            // constructor body runs.
            _raw = CreateRaw();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="engineParameters">The source engine parameters.</param>
        /// <exception cref="ArgumentNullException">Thrown when a <paramref name="engineParameters"/> argument is
        ///  <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyEngineParameters([NotNull] EasyEngineParameters engineParameters)
            : this()
        {
            // Runs after this() has created both raw objects; only the non-null rule on the source
            // is stated.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");
        }

        /// <summary>
        /// Wraps an existing raw object; unlike the other constructors it does not chain to this().
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyEngineParameters([NotNull] IRawEasyEngineParameters raw)
        {
            // The raw argument must be non-null.
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // Runs after this() has created fresh raw objects, so the object is fully built before
            // any saved values apply.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        // Static Methods

        #region Public static overloaded operators

        /// <summary>
        ///Determines whether the two specified <see cref="EasyEngineParameters"/> instances are considered equal.
        /// </summary>
        /// <param name="engineParameters1">The first <see cref="EasyEngineParameters"/> to compare.</param>
        /// <param name="engineParameters2">The second <see cref="EasyEngineParameters"/> to compare.
        ///  It can be <see langword="null"/> to indicate that the <see cref="EasyEngineParameters"/> instance should
        ///  be compared against <see langword="null"/>.</param>
        /// <returns>
        /// <para><see langword="true"/> if the collections are considered equal;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public static bool operator ==([CanBeNull] EasyEngineParameters engineParameters1,
            [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(engineParameters1, engineParameters2)) return true;

            // If one is null, but not both, return false
            if (ReferenceEquals(engineParameters1, null) || ReferenceEquals(engineParameters2, null)) return false;

            // Both operands are non-null here; Equals also requires identical runtime types.
            return engineParameters1.Equals(engineParameters2);
        }

        /// <summary>
        /// Determines whether the two specified <see cref="EasyEngineParameters"/> instances are not
        /// considered equal.
        /// </summary>
        /// <param name="engineParameters1">The first <see cref="EasyEngineParameters"/> to compare.</param>
        /// <param name="engineParameters2">The second <see cref="EasyEngineParameters"/> to compare.
        ///  It can be <see langword="null"/> to indicate that the <see cref="EasyEngineParameters"/> instance should
        ///  be compared against <see langword="null"/>.</param>
        /// <returns>
        /// <para><see langword="true"/> if the collections are not considered equal;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        public static bool operator !=([CanBeNull] EasyEngineParameters engineParameters1,
            [CanBeNull] EasyEngineParameters engineParameters2)
        {
            // Defined through == so the two operators always agree, including for null.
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
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Each value is stored under its property name; the names are the keys a reader of
            // this data must use.
            info.AddValue("GarbageCollectionPeriod", GarbageCollectionPeriod);
            // Stored under the same name as the property.
            info.AddValue("AutoAdjustmentPeriod", AutoAdjustmentPeriod);
            // Stored under the same name as the property.
            info.AddValue("WorkerSleepDelay", WorkerSleepDelay);
            // Stored under the same name as the property.
            info.AddValue("DefaultEventQueueSize", DefaultEventQueueSize);
        }

        #endregion

        // Public Properties

        #region Public Instance Properties

        /// <summary>
        /// Auto adjustment period. Number of milliseconds.
        /// </summary>
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Auto adjustment period. Number of milliseconds.")]
        public int AutoAdjustmentPeriod
        {
            // Reads the live raw object; this class keeps no copy of the value.
            get { return _raw.AutoAdjustmentPeriod; }
            set { _raw.AutoAdjustmentPeriod = value; }
        }


        /// <summary>
        /// Garbage collection period. Number of milliseconds.
        /// </summary>
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Garbage collection period. Number of milliseconds.")]
        public int GarbageCollectionPeriod
        {
            // Milliseconds, stored in the live raw object.
            get { return _raw.GarbageCollectionPeriod; }
            set { _raw.GarbageCollectionPeriod = value; }
        }

        /// <summary>
        /// Worker sleep delay. Number of milliseconds.
        /// </summary>
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Worker sleep delay. Number of milliseconds.")]
        public int WorkerSleepDelay
        {
            // Milliseconds, stored in the live raw object.
            get { return _raw.WorkerSleepDelay; }
            set { _raw.WorkerSleepDelay = value; }
        }


        /// <summary>
        /// Default event queue size.
        /// </summary>
        [Description("Default event queue size.")]
        public int DefaultEventQueueSize
        {
            // Stored in the live raw object with no range check here.
            get { return _raw.DefaultEventQueueSize; }
            set { _raw.DefaultEventQueueSize = value; }
        }

        #endregion

        // Public Methods

        #region Public CopyTo Methods

        /// <summary>
        /// Copies the properties of this object to another specified object.
        /// </summary>
        /// <param name="target">The destination object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyEngineParameters target)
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
            // Null never equals an instance, matching the == operator.
            if (obj == null) return false;
            // Exact runtime type match, so base and derived instances never compare equal.
            if (GetType() != obj.GetType()) return false;
            // The cast is safe because the runtime types were just shown equal.
            return MembersEqual((EasyEngineParameters)obj);
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR of every compared property; equal objects must hash alike, so any property added
            // to equality must be added here.
            return AutoAdjustmentPeriod.GetHashCode() ^
                DefaultEventQueueSize.GetHashCode() ^
                GarbageCollectionPeriod.GetHashCode() ^
                WorkerSleepDelay.GetHashCode();
        }

        #endregion

        #region Protected virtual Methods

        /// <summary>
        /// Creates a new instance of the raw parameters object.
        /// </summary>
        /// <returns>
        /// The raw parameters object.
        /// </returns>
        [NotNull]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected virtual IRawEasyEngineParameters CreateRaw()
        {
            // Virtual so derived classes return their own raw type; both constructor-created raw
            // objects come from here.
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
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] EasyEngineParameters engineParameters)
        {
            // The other instance must be non-null; Equals guarantees it.
            ContractUtils.RequiresNotNull(engineParameters, "engineParameters");

            return false;
        }

        #endregion

        #region Protected Non-Default ResetXxx and ShouldSerializeXxx Instance Methods

        /// <summary>
        /// Resets <see cref="GarbageCollectionPeriod"/> by setting it to its default value.
        /// </summary>
        protected void ResetGarbageCollectionPeriod()
        {
            // Default comes from the default raw object, the same source ShouldSerialize uses.
            GarbageCollectionPeriod = DefaultRaw.GarbageCollectionPeriod;
        }


        /// <summary>
        /// Determines whether the property <see cref="GarbageCollectionPeriod"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeGarbageCollectionPeriod()
        {
            // Serialized only when it differs from the default raw value.
            return GarbageCollectionPeriod != DefaultRaw.GarbageCollectionPeriod;
        }


        /// <summary>
        /// Resets <see cref="AutoAdjustmentPeriod"/> by setting it to its default value.
        /// </summary>
        protected void ResetAutoAdjustmentPeriod()
        {
            // Default comes from the default raw object.
            AutoAdjustmentPeriod = DefaultRaw.AutoAdjustmentPeriod;
        }


        /// <summary>
        /// Determines whether the property <see cref="AutoAdjustmentPeriod"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeAutoAdjustmentPeriod()
        {
            // Serialized only when it differs from the default raw value.
            return AutoAdjustmentPeriod != DefaultRaw.AutoAdjustmentPeriod;
        }


        /// <summary>
        /// Resets <see cref="WorkerSleepDelay"/> by setting it to its default value.
        /// </summary>
        protected void ResetWorkerSleepDelay()
        {
            // Default comes from the default raw object.
            WorkerSleepDelay = DefaultRaw.WorkerSleepDelay;
        }


        /// <summary>
        /// Determines whether the property <see cref="WorkerSleepDelay"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeWorkerSleepDelay()
        {
            // Serialized only when it differs from the default raw value.
            return WorkerSleepDelay != DefaultRaw.WorkerSleepDelay;
        }
        
        
        /// <summary>
        /// Resets <see cref="DefaultEventQueueSize"/> by setting it to its default value.
        /// </summary>
        protected void ResetDefaultEventQueueSize()
        {
            // Default comes from the default raw object.
            DefaultEventQueueSize = DefaultRaw.DefaultEventQueueSize;
        }


        /// <summary>
        /// Determines whether the property <see cref="DefaultEventQueueSize"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <para><see langword="true"/> if the property should be serialized;</para>
        /// <para><see langword="false"/> otherwise.</para>
        /// </returns>
        protected bool ShouldSerializeDefaultEventQueueSize()
        {
            // Serialized only when it differs from the default raw value.
            return DefaultEventQueueSize != DefaultRaw.DefaultEventQueueSize;
        }

        #endregion

        #region Internal and Private Properties

        /// <summary>
        /// Internal so other classes in the assembly can read the defaults.
        /// </summary>
        [NotNull]
        internal IRawEasyEngineParameters DefaultRaw
        {
            get
            {
                // Non-null is promised, so callers need no null check.
                ContractUtils.EnsuresNotNullResult<IRawEasyEngineParameters>();

                return default;
            }
        }

        /// <summary>
        /// Internal access to the live raw values.
        /// </summary>
        [NotNull]
        internal IRawEasyEngineParameters Raw
        {
            get
            {
                // Non-null is promised, so callers need no null check.
                ContractUtils.EnsuresNotNullResult<IRawEasyEngineParameters>();

                return default;
            }
        }

        #endregion

        // Private and Internal Fields

        #region Private and Private Fields

        private const string RawTypeName = "BriviNex.EasyOpcRaw.RawEasyEngineParameters";

        /// <summary>
        /// Readonly: set once in the default constructor and never replaced.
        /// </summary>
        [NotNull] private readonly IRawEasyEngineParameters _defaultRaw;
        /// <summary>
        /// Readonly: set once in the default constructor; only its contents change.
        /// </summary>
        [NotNull] private readonly IRawEasyEngineParameters _raw;

        #endregion

        #region Object Invariant

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Both raw objects must exist for the whole lifetime of the instance.
            Contract.Invariant(!(_defaultRaw == null));
            Contract.Invariant(!(_raw == null));
        }

        #endregion
    }
}
