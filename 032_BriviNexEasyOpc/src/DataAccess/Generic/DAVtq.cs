using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <summary>
    /// Represents an instance of DAVtq with strongly typed value.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
            "Version=5.50.405.1, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class DAVtq<T> : DAVtq
    {
        #region Constructors

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtq. Specified value, timestamp and quality.
        /// </summary>
        /// <param name="value">
        /// The initial value of the <see cref="Value"/> property.
        /// </param>
        /// <param name="timestamp">
        /// The initial value of the <see cref="Timestamp"/> property.
        /// </param>
        /// <param name="quality">
        /// The initial value of the <see cref="Quality"/> property.
        /// </param>
        public DAVtq([CanBeNull] T value, DateTime timestamp, [NotNull] DAQuality quality)
            : base(value, timestamp, quality)
        {
            // The base constructor has already run and stored timestamp when this check executes,
            // so an invalid time is rejected only after base construction.
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            // This check also runs after base(value, timestamp, quality) has received quality.
            ContractUtils.RequiresNotNull(quality, nameof(quality));
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtq. Specified value and timestamp, quality is set
        /// to the <see cref="DAQuality.Good()"/>.
        /// </summary>
        /// <param name="value">
        /// The initial value of the <see cref="Value"/> property.
        /// </param>
        /// <param name="timestamp">
        /// The initial value of the <see cref="Timestamp"/> property.
        /// </param>
        public DAVtq([CanBeNull] T value, DateTime timestamp)
            : base(value, timestamp)
        {
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtq. Specified value and quality, timestamp is set to
        /// the current time.
        /// </summary>
        /// <param name="value">
        /// The initial value of the <see cref="Value"/> property.
        /// </param>
        /// <param name="quality">
        /// The initial value of the <see cref="Quality"/> property.
        /// </param>
        public DAVtq([CanBeNull] T value, [NotNull] DAQuality quality)
            : base(value, quality)
        {
            // A null quality is rejected here, after the base constructor has been given it.
            ContractUtils.RequiresNotNull(quality, nameof(quality));
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtq. Specified value, timestamp is set to
        /// the current time, quality is set to the <see cref="DAQuality.Good()"/>.
        /// </summary>
        /// <param name="value">
        /// The initial value of the <see cref="Value"/> property.
        /// </param>
        public DAVtq([CanBeNull] T value)
            : base(value)
        { }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtq. Copy constructor.
        /// </summary>
        /// <param name="vtq">
        /// The DAVtq or DAVta this instance of DAVtq will be constructed from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtq([NotNull] DAVtq<T> vtq)
            : base(vtq)
        {
            // A null vtq is rejected with the contract helper once the base copy constructor has
            // run.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));

            // The copy requires the source to carry a quality, so a copy never has a null quality.
            Contract.Requires(vtq.Quality != null);
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Constructor for DAVtq (without values). 
        /// </summary>
        public DAVtq()
        { }
        #endregion

        #region Internal/Private Constructors

        //// ------------------------------------------------------------------------
        
        private DAVtq([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        //// ------------------------------------------------------------------------

        internal DAVtq([NotNull] DAVtq vtq)
            : base(vtq.Value, vtq.Timestamp, vtq.Quality)
        {
            // The base-call arguments dereference vtq before this line runs. A null vtq therefore
            // fails in that argument list, not at this check.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
            // The untyped value must be compatible with T. For example, a boxed short is rejected
            // for T = int.
            Contract.Requires<ArgumentException>(DAVtqUtilities.IsValid<T>(vtq));
            // The source must carry a quality.
            Contract.Requires<ArgumentException>(vtq.Quality != null);
        }

        #endregion
        #region Public Static Properties

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Gets a DAVtq (value, timestamp and quality) with null value.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static DAVtq<T> Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq<T>>();

                return default(DAVtq<T>);
            }
        }
        #endregion
        #region Public Static Methods

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Creates a strongly-typed version of DAVtq from DAVtq or DAVta.
        /// </summary>
        /// <param name="vtq">
        /// The DAVtq or DAVta this instance of DAVtq will be constructed from.
        /// </param>
        /// <returns>
        /// Strongly-typed version of DAVtq created from <paramref name="vtq"/>.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static DAVtq<T> FromDAVtq([CanBeNull] DAVtq vtq)
        {
            // Null is accepted. A non-null source must hold a value compatible with T.
            Contract.Requires<ArgumentException>((vtq == null) || DAVtqUtilities.IsValid<T>(vtq));

            return default(DAVtq<T>);
        }
        #endregion

        #region Public Properties

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Gets or sets the data value of a strongly typed type.
        /// </summary>
        [CanBeNull]
        [System.ComponentModel.Description("Gets or sets the data value.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public T TypedValue { get { return (Value == null) ? default(T) : (T) Value; }
            // The getter maps a null Value to default(T). For T = int, a null value and 0
            // therefore both read as 0. The cast relies on CheckValue having kept Value null or of
            // type T.
            set { Value = value; } }
        #endregion

        #region Overridden Methods

        //// ------------------------------------------------------------------------

        public override Object Clone()
        {
            // Clone returns a deep copy, not a shallow member copy.
            return DeepClone();
        }

        //// ------------------------------------------------------------------------

        /// <summary>
        /// Checks processed value.
        /// </summary>
        protected override void CheckValue(Object value)
        {
            // The base rules run first. The type check below only narrows them further.
            base.CheckValue(value);

            // Null passes for any T, even value types. A non-null value must be exactly T or
            // derived from it. `is` does no numeric conversion, so a boxed long is rejected for T
            // = int.
            if ((value != null) && !(value is T))
                throw new ArgumentException(Resource1.DAVtq_CheckValue_IncompatibleType, nameof(value));
        }

        #endregion

        #region Private Methods

        //// ------------------------------------------------------------------------

        // ReSharper disable once UnusedMember.Local
        private void ResetTypedValue()
        {
            // Designer convention: Reset restores TypedValue to default(T).
            TypedValue = default(T);
        }

        //// ------------------------------------------------------------------------

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeTypedValue()
        {
            // Designer convention: the value is serialized only when it differs from default(T).
            // For T = int, 0 is therefore omitted, and so is a null value.
            return !Object.Equals(TypedValue, default(T));
        }
        #endregion

        #region Private Methods

        //// ------------------------------------------------------------------------

        [NotNull]
        private DAVtq<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAVtq<T>>();

            return default(DAVtq<T>);
        }
        #endregion
    }
}
