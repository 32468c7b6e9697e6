using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Connectivity.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// Parameters for subscribing to OPC-DA item points.
    /// </summary>
    /// <seealso cref="DAItemPointSubscribeParametersInstances"/>
    // ReSharper disable InheritdocConsiderUsage
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Parameters for subscribing to OPC-DA item points.")]
    [DisplayName("OPC-DA Item Point Subscribe Parameters")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointSubscribeParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(DAItemPointSubscribeParameters))]
    [TypeConverter(typeof(DAItemPointSubscribeParametersTypeConverter))]
    [BriviNex.BaseLib.Annotations.ValueControl("BriviNex.EasyOpc.DataAccess.Forms.Implementation.DAItemPointSubscribeParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAItemPointSubscribeParameters : DAGroupParameters
    {
        #region Constants

        /// <summary>
        /// Default string value.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// Default value of <see cref="DAItemPointSubscribeParameters.RequestedUpdateRate"/> property.
        /// </summary>
        public const int DefaultRequestedUpdateRate = 1 * 1000; // 1 second

        #endregion

        #region Default

        /// <summary>
        /// Default value
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters Default => new();

        /// <summary>
        /// Recommended parameters for fast plotting.
        /// </summary>
        /// <seealso cref="DAGroupParameters.Fast"/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters Fast => new(DAGroupParameters.Fast);

        /// <summary>
        /// Inactive parameters.
        /// </summary>
        /// <seealso cref="DAGroupParameters.Default"/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters Inactive => new(DAGroupParameters.Default);

        /// <summary>
        /// Recommended parameters for slow plotting.
        /// </summary>
        /// <seealso cref="DAGroupParameters.Slow"/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters Slow => new(DAGroupParameters.Slow);

        /// <summary>
        /// Recommended parameters for very fast plotting.
        /// </summary>
        /// <seealso cref="DAGroupParameters.VeryFast"/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters VeryFast => new(DAGroupParameters.VeryFast);

        /// <summary>
        /// Recommended parameters for very slow plotting.
        /// </summary>
        /// <seealso cref="DAGroupParameters.VerySlow"/>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAItemPointSubscribeParameters VerySlow => new(DAGroupParameters.VerySlow);
        #endregion

        #region Equality

        /// <summary>
        ///   The equality operator. Returns <strong>true</strong> if the parameters of <paramref name="left">left</paramref>
        ///   and <paramref name="right">right</paramref> are equal.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        ///   <strong>true</strong> if the parameters of <paramref name="left">left</paramref>
        ///   and <paramref name="right">right</paramref> are equal.
        /// </returns>
        public static bool operator ==([CanBeNull] DAItemPointSubscribeParameters left, [CanBeNull] DAItemPointSubscribeParameters right)
        {
            // This check covers two nulls and the same instance without calling Equals.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // After the reference check, exactly one side can be null here, so the operands cannot
            // be equal.
            if (left is null || right is null)
            {
                return false;
            }
            // The call goes to the typed Equals overload, so the exact-type check in
            // Equals(object) is skipped here. Both operands are already statically of this sealed
            // type.
            return left.Equals(right);
        }

        /// <summary>
        ///   The inequality operator. Returns <strong>false</strong> if the parameters of <paramref name="left">left</paramref>
        ///   and <paramref name="right">right</paramref> are equal.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        ///   <strong>false</strong> if the parameters of <paramref name="left">left</paramref>
        ///   and <paramref name="right">right</paramref> are equal.
        /// </returns>
        public static bool operator !=([CanBeNull] DAItemPointSubscribeParameters left, [CanBeNull] DAItemPointSubscribeParameters right)
        {
            // The operator is defined through == so the two operators always agree, including on
            // null operands.
            return !(left == right);
        }
        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DAItemPointSubscribeParameters()
            : base(DefaultRequestedUpdateRate)
        {
        }

        /// <summary>
        /// Constructor that copies from an instance.
        /// </summary>
        /// <param name="parameters">Parameters used for creating this object.</param>
        /// <exception cref="ArgumentNullException">
        /// The parameter <paramref name="parameters"/> is a null reference.
        /// </exception>
        public DAItemPointSubscribeParameters([NotNull] DAItemPointSubscribeParameters parameters)
            : base(Always.PassThroughNonNull(parameters, nameof(parameters)))
        {
        }

        /// <summary>
        /// Constructor that creates its contents from <see cref="DAGroupParameters"/> instance.
        /// </summary>
        /// <param name="groupParameters">
        ///   Parameters determining most of the settings of this object.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// The parameter <paramref name="groupParameters"/> is a null reference.
        /// </exception>
        public DAItemPointSubscribeParameters([NotNull] DAGroupParameters groupParameters)
            : base(Always.PassThroughNonNull(groupParameters, nameof(groupParameters)))
        {
        }

        /// <summary>
        /// Deserialization constructor used by the runtime formatter through ISerializable. Callers
        /// never invoke it directly. It checks info with Check rather than Always because only the
        /// serializer reaches it.
        /// </summary>
        private DAItemPointSubscribeParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region Public instance properties

        /// <summary>
        ///   The requested update rate (how often should the updates be received). In milliseconds.
        /// </summary>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultRequestedUpdateRate)]
        [Description("The requested update rate (how often should the updates be received). In milliseconds.")]
        [Display(AutoGenerateField = true, Order = 2001, ShortName = "Requested Update Rate")]
        [DisplayName("Requested Update Rate")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)] // property changes what settings the properties should have.
        [UnitOfMeasure("ms")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2_222)]
        [ValidValue(33_333_333)]
        [ValidValue(int.MaxValue)]
        // ReSharper disable once ConvertToAutoProperty
        public new int RequestedUpdateRate
        {
            // The getter adds no logic. The property is redeclared so the setter can validate and
            // so the designer attributes apply to this type.
            get => base.RequestedUpdateRate;
            set
            {
                // Validation runs before the base setter, so a rejected value leaves the stored
                // rate unchanged. The attributes above mark -2 and int.MinValue as invalid, while
                // -1, 0, 1 and int.MaxValue are valid, so negative values are not rejected as a
                // whole.
                DAUtilities.ValidateUpdateRate(value, nameof(value));
                base.RequestedUpdateRate = value;
            }
        }

        #endregion

        #region Public overridden instance methods

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns>
        /// <strong>true</strong> if <paramref name="other"/> and this instance are the same type and represent the same value;
        /// otherwise, <strong>false</strong>.
        /// </returns>
        public bool Equals([CanBeNull] DAItemPointSubscribeParameters other)
        {
            if (other is null)
            {
                return false;
            }
            // This class adds no fields, so equality rests entirely on the base settings.
            return base.Equals(other);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <strong>true</strong> if <paramref name="obj"/> and this instance are the same type and represent the same value;
        /// otherwise, <strong>false</strong>.
        /// </returns>
        // ReSharper disable once BaseObjectEqualsIsObjectEquals
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Only an exact runtime type match is equal. A plain DAGroupParameters holding the
            // same settings therefore never equals this object, which keeps Equals symmetric with
            // the base class.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast cannot fail because the exact type was checked just above.
            return Equals((DAItemPointSubscribeParameters) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The unchecked block has no effect on the current single assignment. It only matters
            // if arithmetic is later added to combine hashes.
            unchecked
            {
                // The hash uses only base state, matching Equals, so equal instances always share
                // a hash code. If a field is added here, it must be mixed into both methods
                // together.
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone returns a new instance built by the copy constructor, so later changes to the
            // copy do not affect this object's base settings.
            return DeepClone();
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> object with the information necessary to serialize this object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to populate.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <strong>null</strong>.</exception>
        [SuppressMessage("ReSharper", "RedundantOverriddenMember", Justification = "It has a valid additional overload.")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Null is checked before the base call, so the documented ArgumentNullException is
            // raised by this type.
            Always.RequiresNotNull(info, nameof(info));
            // Every serialized value comes from the base. The deserialization constructor also
            // reads only through the base, so the two stay symmetric.
            base.GetObjectData(info, context);
        }

        #endregion

        #region Private instance methods

        [NotNull]
        private DAItemPointSubscribeParameters DeepClone()
        {
            // The copy constructor rejects null, but this is never null here.
            return new DAItemPointSubscribeParameters(this);
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Returns default value for RequestedUpdateRate.
        /// </summary>
        protected override int GetRequestedUpdateRateDefault()
        {
            // This keeps the base's notion of the default aligned with DefaultRequestedUpdateRate,
            // which is 1000 ms, one second. It must match the DefaultValue attribute on
            // RequestedUpdateRate so the designer shows the value as default and does not persist
            // it.
            return DefaultRequestedUpdateRate;
        }

        #endregion
    }
    // ReSharper restore InheritdocConsiderUsage
}
