using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.Generic
{
    /// <summary>
    /// Result of an operation returning a value.
    /// </summary>
    /// <typeparam name="T">Type of result of the operation involved.</typeparam>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib,"
        + " Version=5.50.405.1, Culture=neutral,"
        + " PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib,"
        + " Version=5.50.405.1, Culture=neutral,"
        + " PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ValueResult<T> : ValueResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueResult{T}"/> class that represents
        /// a successful result.
        /// </summary>
        public ValueResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueResult{T}"/> class that represents
        /// a successful result.
        /// </summary>
        /// <param name="state">
        /// An arbitrary object providing additional information about the object.
        /// </param>
        /// <param name="value">Value returned from the operation or <c>null</c>.</param>
        public ValueResult([CanBeNull] object state, [CanBeNull] T value)
            : base(state, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueResult"/> class that represents a failed result
        /// in which the specified exception was caught.
        /// </summary>
        /// <param name="state">
        /// An arbitrary object providing additional information about the object.
        /// </param>
        /// <param name="exception">The exception that was caught.</param>
        /// <param name="errorCode">The error code corresponding to the exception.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="exception"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="errorCode"/> is positive.
        /// </exception>
        public ValueResult([CanBeNull] object state, [NotNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            ContractUtils.RequiresNotNull(exception, "exception");
            // A failed result needs a negative error code. Zero or positive codes are kept for
            // success, with or without warnings.
            Contract.Requires<ArgumentException>(errorCode < 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueResult"/> class that represents a failed result
        /// in which the specified exception was caught.
        /// </summary>
        /// <param name="state">
        /// An arbitrary object providing additional information about the object.
        /// </param>
        /// <param name="exception">The exception that was caught.</param>
        /// <param name="errorCode">The error code corresponding to the exception.</param>
        /// <param name="value">Value returned from the operation, if some. In this case,
        /// the operation was successful in a wider sense, with the missing piece being
        /// the value assigned to the property <see cref="Value"/>.
        /// If the operation has not returned any value, the value will be <c>null</c>.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode,
            [CanBeNull] object value)
            : base(state, exception, errorCode, value)
        {
            // Together with the next requirement, this ties the sign of the code to the exception:
            // an exception needs a negative code, and no exception needs a code of zero or more.
            Contract.Requires<ArgumentException>((exception == null) || (errorCode < 0));
            Contract.Requires<ArgumentException>((exception != null) || (errorCode >= 0));
        }

        /// <summary>
        /// Constructor used for deserialization.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>
        /// object to which the data is serialized.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        protected ValueResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs before this check, so a null info is seen there first.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets or sets a value that is a successful result of the operation.
        /// </summary>
        [CanBeNull]
        [Description("Gets or sets a value that is a successful result of the operation.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new T Value
        {
            get
            {
                object value = base.Value;
                // A null stored value becomes default(T), so value types read as zero or false
                // instead of failing the unboxing cast.
                return (value == null) ? default(T) : (T) value;
            }

            set
            {
                base.Value = value;
            }
        }

        /// <summary>
        /// Creates and returns a deep copy of the this instance.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Serializes the current instance.
        /// </summary>
        /// <param name="info">A instance of <see cref="SerializationInfo"/> that holds the serialized
        /// object data about the exception being thrown.</param>
        /// <param name="context">A instance of <see cref="StreamingContext"/> that contains
        /// contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is <see langword="null"/>.</exception>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // This check is still made in builds that do not run contract rewriting.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
        }

        /// <inheritdoc/>
        protected override void CheckValue(object value)
        {
            base.CheckValue(value);
            // Null is accepted for any T, including value types.
            if ((value != null) && !(value is T))
                throw new ArgumentException(Resource1.ValueResult_CheckValue_IncompatibleType, "value");
        }

        [NotNull]
        private ValueResult<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ValueResult<T>>();
            // MemberwiseClone copies fields shallowly, so Value and State are shared with the
            // original, not duplicated.
            return (ValueResult<T>) MemberwiseClone();
        }

        private void ResetValue()
        {
            Value = default(T);
        }

        private bool ShouldSerializeValue()
        {
            // The value is serialized only when it differs from default(T), so zero or null values
            // are left out.
            return !(Equals(Value, default(T)));
        }
    }
}
