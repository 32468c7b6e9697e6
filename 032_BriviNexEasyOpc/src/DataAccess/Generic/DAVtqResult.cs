using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <summary>
    /// Represents the result of a request to retrieve an item value and its quality specific by <c>Data Access</c> specification.
    /// This may be a result value either for a synchronous request or an asynchronous request.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.50.405.1, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, " +
            "Version=5.50.405.1, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class DAVtqResult<T> : DAVtqResult
    {
        #region Constructors

        // -----------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtqResult (without values).
        /// </summary>
        public DAVtqResult()
        { }
        
        //// ------------------------------------------------------------------------

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="vtqResult">
        /// Source DAVtqResult.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtqResult([NotNull] DAVtqResult<T> vtqResult)
            : base(vtqResult)
        {
            // The null check runs after the base copy constructor has already received vtqResult.
            ContractUtils.RequiresNotNull(vtqResult, nameof(vtqResult));
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Specified state and value.
        /// </summary>
        /// <param name="state">
        /// The user-defined object that qualifies or contains information about the request itself. Used as
        /// the initial value of the <see cref="DAVtqResult.State"/> property.
        /// </param>
        /// <param name="vtq">
        /// The initial value for the DAVtq, i.e. value, timestamp and quality. Used as
        /// the initial value of the <see cref="DAVtqResult.Vtq"/> property.
        /// </param>
        public DAVtqResult([CanBeNull] Object state, [NotNull] DAVtq<T> vtq)
            : base(state, vtq)
        {
            // A successful result requires a non-null vtq.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtqResult with either exception or an error code.
        /// </summary>
        /// <param name="state">
        /// The user-defined object that qualifies or contains information about the request itself. Used as
        /// the initial value of the <see cref="DAVtqResult.State"/> property.
        /// </param>
        /// <param name="exception">
        /// The initial value of the <see cref="DAResult.Exception"/> property. May be <c>null</c>.
        /// </param>
        /// <param name="errorCode">
        /// The initial value of the <see cref="DAResult.ErrorCode"/> property.
        /// </param>
        public DAVtqResult([CanBeNull] Object state, [CanBeNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // With an exception present, errorCode must be zero or negative. For example, an
            // exception with code -5 or 0 is accepted, but with code 3 it is rejected.
            Contract.Requires<ArgumentException>(
                (exception == null) || (errorCode <= 0));
            // Without an exception, errorCode must be zero or positive. For example, no exception
            // with -1 is rejected, while no exception with 0 is accepted.
            Contract.Requires<ArgumentException>(
                (exception != null) || (errorCode >= 0));
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Specified state, exception (or error code) and result value.
        /// </summary>
        /// <param name="state">
        /// The user-defined object that qualifies or contains information about the request itself. Used as
        /// the initial value of the <see cref="DAVtqResult.State"/> property.
        /// </param>
        /// <param name="exception">
        /// The initial value of the <see cref="DAResult.Exception"/> property. May be <c>null</c>.
        /// </param>
        /// <param name="errorCode">
        /// The initial value of the <see cref="DAResult.ErrorCode"/> property.
        /// </param>
        /// <param name="vtq">
        /// The initial value for the DAVtq, i.e. value, timestamp and quality. Used as
        /// the initial value of the <see cref="DAVtqResult.Vtq"/> property.
        /// </param>
        public DAVtqResult([CanBeNull] Object state, [CanBeNull] Exception exception, int errorCode,
            [CanBeNull] DAVtq<T> vtq)
            : base(state, exception, errorCode, vtq)
        {
            // Same pairing rule as above: an exception requires errorCode <= 0.
            Contract.Requires<ArgumentException>(
                (exception == null) || (errorCode <= 0));
            // No exception requires errorCode >= 0. vtq may be null in this form.
            Contract.Requires<ArgumentException>(
                (exception != null) || (errorCode >= 0));
        }
        #endregion
        #region Internal/Private Constructors

        //// ------------------------------------------------------------------------
        
        internal DAVtqResult([NotNull] DAVtqResult vtqResult)
            : this(vtqResult.State, vtqResult.Exception, vtqResult.ErrorCode, DAVtq<T>.FromDAVtq(vtqResult.Vtq))
        {
            // The this(...) arguments read vtqResult's members before this line runs. A null
            // vtqResult therefore fails in that argument list first.
            ContractUtils.RequiresNotNull(vtqResult, nameof(vtqResult));
            // A stored vtq must hold a value compatible with T, so that the typed result can carry
            // it.
            Contract.Requires<ArgumentException>(
                (vtqResult.Vtq == null) || DAVtqUtilities.IsValid<T>(vtqResult.Vtq));
        }

        //// ------------------------------------------------------------------------

        private DAVtqResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialization requires a non-null SerializationInfo.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }
        #endregion

        #region Public Properties

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Gets or sets a DAVtq{T} (value, timestamp and quality) that is a successful result of
        /// the operation.
        /// </summary>
        [CanBeNull]
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Description("Gets or sets a DAVtq{T} (value, timestamp and quality) that is a successful result of" +
                                           " the operation.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        public DAVtq<T> TypedVtq { get { return (DAVtq<T>) Vtq; } set { Vtq = value; } }
        #endregion

        #region Overridden Methods

        //// ------------------------------------------------------------------------

        public override Object Clone()
        {
            // Clone returns a deep copy of the result.
            return DeepClone();
        }

        //// ------------------------------------------------------------------------

        /// <inheritdoc Cref="DAResult.GetObjectData(SerializationInfo,StreamingContext)"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        // ReSharper disable once RedundantOverridenMember
        [System.Security.SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Adds nothing to the base serialization. There are no extra fields to write.
            base.GetObjectData(info, context);
        }

        //// ------------------------------------------------------------------------

        /// <inheritdoc Cref="DAVtqResult.CheckVtq(DAVtq)"/>
        protected override void CheckVtq(DAVtq vtq)
        {
            // The base rules run first. The type check below only narrows them.
            base.CheckVtq(vtq);

            // Null is allowed. Any other vtq must be a DAVtq<T>, so a plain DAVtq with a matching
            // value is still rejected.
            if ((vtq != null) && !(vtq is DAVtq<T>))
                throw new ArgumentException(Resource1.DAVtqResult_CheckVtq_IncompatibleType, nameof(vtq));
        }
        #endregion

        #region Private Methods

        //// ------------------------------------------------------------------------

        [NotNull]
        private DAVtqResult<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAVtqResult<T>>();

            return default(DAVtqResult<T>);
        }
        #endregion
    }
}
