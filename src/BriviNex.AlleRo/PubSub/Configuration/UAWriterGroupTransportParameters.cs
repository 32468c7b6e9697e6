/*
 * Serves as the common base type for transport-specific writer group parameters and adds no
 * settings of its own, so its state, equality and copying all come from the inherited Parameters.
 * The equality operators go through the static object.Equals, which handles references and nulls
 * before calling the virtual Equals(object). The exact-type check in Equals(object) keeps a base
 * instance from equaling a derived one. Cloning goes through the copy constructor, and a private
 * type converter pairs ExpandableObjectConverter with this type for property grids.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// A semi-abstract base type for transport mapping specific writer group parameters.
    /// </summary>
    /// <remarks>
    /// This class and its potential derived classes do not contain any actual parameters. THe purpose of this class is to have a clearly identifiable
    /// "common denominator" type for all the transport mapping specific types.
    /// </remarks>
    [Description("A semi-abstract base type for transport mapping specific writer group parameters.")]
    [Designable]
    [DisplayName("OPC UA Writer Group Transport Parameters")]
    [TypeConverter(typeof(ThisTypeConverter))]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EA335EE0-04A2-4122-BB88-E181B3E88584")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAWriterGroupTransportParameters))]
    public class UAWriterGroupTransportParameters : Parameters, _UAWriterGroupTransportParameters
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAWriterGroupTransportParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public UAWriterGroupTransportParameters([NotNull] UAWriterGroupTransportParameters writerGroupTransportParameters)
            : base(Always.PassThroughNonNull(writerGroupTransportParameters, nameof(writerGroupTransportParameters)))
        {
        }

        #endregion

        #region Default constants

        /// <summary>
        /// Returns a new instance on every access, so a caller may change it without affecting
        /// other users of Default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAWriterGroupTransportParameters Default => new UAWriterGroupTransportParameters();

        #endregion

        #region Equality

        public static bool operator ==([CanBeNull] UAWriterGroupTransportParameters left, [CanBeNull] UAWriterGroupTransportParameters right)
        {
            // object.Equals returns true for the same reference or two nulls and false when only
            // one side is null; otherwise it calls the virtual left.Equals(right), so derived
            // overrides take part.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAWriterGroupTransportParameters left, [CanBeNull] UAWriterGroupTransportParameters right)
        {
            // Negates the same static comparison, so the two operators never disagree.
            return !Equals(left, right);
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact runtime type match, so a derived transport parameters object never
            // equals a base instance, even when the inherited state is equal.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAWriterGroupTransportParameters) obj);
        }

        public override int GetHashCode()
        {
            // Equality adds nothing beyond the base state, so the base hash stays consistent with
            // Equals.
            return base.GetHashCode();
        }

        #endregion

        #region ICloneable interface

        public override object Clone()
        {
            // Returns a new instance made by the copy constructor.
            return DeepClone();
        }

        #endregion

        #region COM-visible surface

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string? _UAWriterGroupTransportParameters.DisplayString => ToString();

        /// <summary>
        /// Explicit COM member that forwards to the inherited StandardName; IgnoreDataMember keeps
        /// this alias out of data contract serialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string? _UAWriterGroupTransportParameters.StandardName
        {
            set => StandardName = value;
            get => StandardName;
        }

        #endregion

        #region Internal implementation

        /// <summary>
        /// Called by Equals(object) after the type check; it passes other through a non-null check
        /// and then compares only the inherited state.
        /// </summary>
        protected bool Equals([NotNull] UAWriterGroupTransportParameters other)
        {
            return base.Equals(Always.PassThroughNonNull(other, nameof(other)));
        }

        [NotNull]
        private UAWriterGroupTransportParameters DeepClone()
        {
            // Always constructs UAWriterGroupTransportParameters through the copy constructor,
            // which copies the inherited state.
            return new UAWriterGroupTransportParameters(this);
        }

        /// <summary>
        /// Explicit interface member that returns the object's runtime type, which can be a derived
        /// type.
        /// </summary>
        Type _UAWriterGroupTransportParameters.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Type converter for this class: it wraps an ExpandableObjectConverter and passes
        /// UAWriterGroupTransportParameters as the type for its base converter to handle.
        /// </summary>
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter()
                : base(new ExpandableObjectConverter(), typeof(UAWriterGroupTransportParameters))
            {
            }
        }

        #endregion
    }
}
