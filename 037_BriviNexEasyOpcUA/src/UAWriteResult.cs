using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;


namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents an outcome of an individual result of a write operation.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAWriteResult : OperationResult
    {
        #region Constructors and Destructor

        /// <summary>
        /// Constructor. Creates an empty result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteResult()
        {
        }

        /// <summary>
        /// Constructor. Creates a result with specified <paramref name="state"/>.
        /// </summary>
        /// <param name="state">
        /// Additional user state associated with this result.
        /// </param>
        public UAWriteResult([CanBeNull] object state)
            : base(state)
        {
        }

        /// <summary>
        /// Constructor. Creates a result with specified <paramref name="state"/>, <paramref name="exception"/>,
        /// and the result <paramref name="errorCode"/>.
        /// </summary>
        /// <param name="state">
        /// Additional user state associated with this result.
        /// </param>
        /// <param name="exception">
        /// The exception which represents a failure, no matter whether local, or remote. Used only if
        /// the matching error code is not available.
        /// </param>
        /// <param name="errorCode">
        /// The result status error code, OPC UA HRESULT value.
        /// </param>
        public UAWriteResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // An exception may only accompany a zero or negative (failure) code; a positive code
            // marks success and must come without one.
            Contract.Requires((exception == null) || (errorCode <= 0));
            // Without an exception the code must be zero or positive, so a failure is always
            // carried by an exception rather than a bare negative code.
            Contract.Requires((exception != null) || (errorCode >= 0));
        }

        /// <summary>
        /// Constructor for serialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteResult([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // Names must match the keys written in GetObjectData; a renamed key breaks restoring
            // saved results.
            Clamped = info.GetObject<bool>("Clamped");
            CompletesAsynchronously = info.GetObject<bool>("CompletesAsynchronously");
        }

        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] UAWriteResult left, [CanBeNull] UAWriteResult right)
        {
            // Goes through the static object Equals, so two nulls compare equal and a null against
            // an instance compares unequal without throwing.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAWriteResult left, [CanBeNull] UAWriteResult right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Determines whether the value written was accepted but was clamped.
        /// </summary>
        [Description("Determines whether the value written was accepted but was clamped.")]
        public bool Clamped { get; set; }

        /// <summary>
        /// Determines whether the processing will complete asynchronously.
        /// </summary>
        [Description("Determines whether the processing will complete asynchronously.")]
        public bool CompletesAsynchronously { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Populates the specified <paramref name="info"/> object with the data needed to serialize the target object. <b>For internal use.</b>
        /// </summary>
        /// <param name="info">
        /// The serialization info object to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Contract.Requires<ArgumentNullException>(info != null, "info");

            // The base writes its fields first, and the deserializing constructor also reads the
            // base fields before these two, so both sides stay in step.
            base.GetObjectData(info, context);
            info.AddValue("Clamped", Clamped);
            info.AddValue("CompletesAsynchronously", CompletesAsynchronously);
        }

        #endregion

        #region Overridden Object Methods

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so a subclass instance never equals a UAWriteResult even when
            // every shared field matches; this keeps Equals symmetric across the hierarchy.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAWriteResult)obj);
        }

        public override int GetHashCode()
        {
            int result = base.GetHashCode();
            // Mixes in each flag after the base hash with the same multiplier, so two results
            // differing only in Clamped or CompletesAsynchronously get different hashes, matching
            // what Equals compares.
            result = (result * 397) ^ Clamped.GetHashCode();
            result = (result * 397) ^ CompletesAsynchronously.GetHashCode();
            return result;
        }

        [NotNull]
        public override string ToString()
        {
            // Each flag is appended only when set, so an unclamped synchronous result reads
            // exactly like the base text.
            string result = base.ToString();
            if (Clamped)
                result += "; Clamped";
            if (CompletesAsynchronously)
                result += "; CompletesAsynchronously";
            return result;
        }

        #endregion

        #region Implementation

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteResult other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");

            // Equal only when the base fields and both flags match, the same set that GetHashCode
            // combines; adding a field means changing both methods.
            return base.Equals(other) && Clamped.Equals(other.Clamped) &&
                CompletesAsynchronously.Equals(other.CompletesAsynchronously);
        }

        #endregion
    }
}
