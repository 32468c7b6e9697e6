using System;
using System.ComponentModel;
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
    /// Arguments to an operation returning a value.
    /// </summary>
    /// <typeparam name="T">Type of arguments of the operation involved.</typeparam>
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
    public class ValueArguments<T> : ValueArguments
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueArguments{T}"/> class.
        /// </summary>
        public ValueArguments()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueArguments{T}"/> class.
        /// </summary>
        /// <param name="state">An arbitrary object providing additional information about the argument.</param>
        /// <param name="value">Value to be returned from the operation or <c>null</c>.</param>
        public ValueArguments([CanBeNull] object state, [CanBeNull] T value) : base(state, value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueArguments{T}"/> class.
        /// Constructor used for deserialization.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>
        /// object to which the data is serialized.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        protected ValueArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs before this check, so a null info is seen there first.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets or sets a value that is a successful arguments of the operation.
        /// </summary>
        [CanBeNull]
        [Description("Gets or sets a value that is a successful arguments of the operation.")]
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
                // The base setter is expected to run CheckValue, which rejects values that are not
                // of type T.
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
            // Null passes this check even when T is a value type. The getter then maps null to
            // default(T).
            if ((value != null) && !(value is T))
                throw new ArgumentException(Resource1.ValueArguments_CheckValue_IncompatibleType, "value");
        }

        [NotNull]
        private ValueArguments<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ValueArguments<T>>();
            // MemberwiseClone copies fields shallowly, so Value and State are shared with the
            // original, not duplicated.
            return (ValueArguments<T>) MemberwiseClone();
        }

        private void ResetValue()
        {
            // Called by name through the component model (the Reset pattern) to restore the
            // designer default.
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
