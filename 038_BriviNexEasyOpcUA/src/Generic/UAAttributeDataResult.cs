using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using System.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;
// ReSharper disable once RedundantUsingDirective
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Generic
{
    /// <summary>
    /// Represents a result of attribute data polling.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SecuritySafeCritical]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAAttributeDataResult<T> : UAAttributeDataResult
    {
        #region Public constructors

        /// <summary>
        /// Initializes a new instance of the UAAttributeDataResult{T} class.
        /// </summary>
        /// <param name="state">
        /// Application-specific state information.
        /// </param>
        /// <param name="exception">
        /// In case of system-level failure, the exception that caused the failure.
        /// Must be null (Nothing in Visual Basic) in case of success.
        /// </param>
        /// <param name="errorCode">
        /// In case of error specific to the server, an error code returned by the server, typically
        /// indicating more details about the error.
        /// Must be 0 in case of success.
        /// </param>
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // The attribute marks exception as not null, so this overload is only for failures; a
            // success result goes through the overload that takes attribute data.
            ContractUtils.RequiresNotNull(exception, "exception");
            // A failure carrying an exception may have an error code of zero or below, never a
            // positive one.
            Contract.Requires((exception == null) || !(errorCode > 0), "(exception == null) || (errorCode <= 0)");
        }

        /// <summary>
        /// Initializes a new instance of the UAAttributeDataResult{T} class.
        /// </summary>
        /// <param name="state">
        /// Application-specific state information.
        /// </param>
        /// <param name="exception">
        /// In case of system-level failure, the exception that caused the failure.
        /// Must be null (Nothing in Visual Basic) in case of success.
        /// </param>
        /// <param name="errorCode">
        /// In case of error specific to the server, an error code returned by the server, typically
        /// indicating more details about the error.
        /// Must be 0 in case of success.
        /// </param>
        /// <param name="attributeData">
        /// Attribute data itself (value, timestamps and status code).
        /// Must not be null (Nothing in Visual Basic) in case of success.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] UAAttributeData<T> attributeData)
            : base(state, exception, errorCode, attributeData)
        {
            // These two rules tie the error code's sign to the exception: with an exception the
            // code is zero or negative, and without one it is zero or positive.
            Contract.Requires((exception == null) || !(errorCode > 0), "(exception == null) || (errorCode <= 0)");
            Contract.Requires((exception != null) || !(errorCode < 0), "(exception != null) || (errorCode >= 0)");
        }

        /// <summary>
        /// Initializes a new instance of the UAAttributeDataResult{T} class.
        /// </summary>
        /// <param name="state">
        /// Application-specific state information.
        /// </param>
        /// <param name="attributeData">
        /// Attribute data itself (value, timestamps and status code).
        /// Must not be null (Nothing in Visual Basic) in case of success.
        /// </param>
        public UAAttributeDataResult([CanBeNull] object state, [NotNull] UAAttributeData<T> attributeData)
            : base(state, attributeData)
        {
            // This overload stands for success, so the data must be present even though the base
            // could hold null.
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
        }

        /// <summary>
        /// Initializes a new instance of the UAAttributeDataResult{T} class
        /// by cloning existing instance.
        /// </summary>
        /// <param name="attributeDataResult">
        /// Existing instance to be cloned.
        /// </param>
        [ContractVerification(false)]
        internal UAAttributeDataResult([NotNull] UAAttributeDataResult attributeDataResult)
            : this(
                attributeDataResult.State,
                attributeDataResult.Exception,
                attributeDataResult.ErrorCode,
                UAAttributeData<T>.FromUAAttributeData(attributeDataResult.AttributeData))
        {
            // The check runs only after the chained constructor has already read the argument's
            // members, so a null argument fails there first.
            ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
            // A stored value that is neither null nor a T cannot be carried over into
            // UAAttributeData{T}, so such an instance must not be converted.
            Contract.Requires(
                attributeDataResult.AttributeData == null ||
                attributeDataResult.AttributeData.Value == null ||
                attributeDataResult.AttributeData.Value is T,
                @"
                // ReSharper disable once MergeSequentialChecks
                (attributeDataResult.AttributeData == null ||
                (attributeDataResult.AttributeData.Value == null)) ||
                (attributeDataResult.AttributeData.Value is T)");
        }

        // This private constructor is present to eliminate warnings related to deserialization.
        private UAAttributeDataResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Needed by the serialization runtime, which calls this constructor when it rebuilds
            // the object.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a UAAttributeData{T} (value, timestamps and status code)
        /// that is a successful result of the operation.
        /// </summary>
        [DefaultValue(null)]
        [Description("Gets or sets a UAAttributeData{T} (value, timestamps and status code) that is a successful result of the operation.")]
        [PropertyBehavior(true)]
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UAAttributeData")]
        public UAAttributeData<T> TypedAttributeData
        {
            // The cast holds because CheckAttributeData rejects any data that is not a
            // UAAttributeData{T}, so a non-null value is always of this type.
            get { return (UAAttributeData<T>)AttributeData; }
            // Assigning goes through the base setter, which leads to the type check in
            // CheckAttributeData.
            set { AttributeData = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// When implemented in a derived class, returns a deep clone of this object.
        /// </summary>
        /// <returns>
        /// Deep clone of this object.
        /// </returns>
        public override object Clone()
        {
            // Clone is routed to the typed helper so the copy stays a UAAttributeDataResult{T}
            // instead of the non-generic base type.
            return DeepClone();
        }
 
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // No fields are added here; the base class writes all serialized state.
            base.GetObjectData(info, context);
        }

        #endregion

        #region Protected methods

        [NotNull]
        private UAAttributeDataResult DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributeDataResult>();

            return DeepCloneHelper<UAAttributeDataResult<T>>();
        }

        /// <summary>
        /// Overrides CheckAttributeData to check that the parameter is of proper type.
        /// </summary>
        /// <param name="attributeData">Attribute data object to check.</param>
        protected override void CheckAttributeData(UAAttributeData attributeData)
        {
            base.CheckAttributeData(attributeData);
            // Null passes this check, so failure results without data can still be stored.
            if ((attributeData != null) && !(attributeData is UAAttributeData<T>))
            {
                // A mismatched generic argument is reported as an argument error, not as a failed
                // cast later on.
                throw new ArgumentException(Resource1.UAAttributeDataResult_CheckAttributeData_IncompatibleType,
                    "attributeData");
            }
        }
        #endregion
    }
}
