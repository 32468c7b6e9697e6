/*
 * Holds the transport-mapping settings of a PubSub connection as a base type with no settings of
 * its own; every comparison, hash and copy is handed to the Parameters base class. Equality needs
 * the exact same runtime type, and the typed Equals then defers to the base. Clone goes through
 * the private DeepClone to the copy constructor. ToString builds a short name from the runtime
 * type, so derived classes that don't override it get a label without extra code. The COM
 * interface members forward to these same members, so COM and .NET callers see one state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    // ReSharper disable RedundantDefaultMemberInitializer

    #region Class

    /// <include file='CommonInclude.xml' path='doc/remarks/remark[@value = "UAConnectionTransportParameters"]/*' />
    [Serializable]
    [Designable]
    [Description("An abstract base type for transport mapping specific PubSub connection parameters.")]
    [DisplayName("OPC UA Connection Transport Parameters")]
    [Guid("A43A5939-D08D-48D9-B8CF-D487E9D019CD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAConnectionTransportParameters))]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ThisTypeConverter))]
    [ComVisible(true)]
    public class UAConnectionTransportParameters : Parameters, ComTypes._UAConnectionTransportParameters
    {
        #region Private Types

        /// <summary>
        /// Gives the base converter an ExpandableObjectConverter, so property grids can expand
        /// nested properties, along with this class's type.
        /// </summary>
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter()
                : base(new ExpandableObjectConverter(), typeof(UAConnectionTransportParameters))
            {
            }
        }
        #endregion

        #region Construction

        public UAConnectionTransportParameters()
        {
        }

        /// <summary>
        /// Copies the state held by the base class; this class has no fields of its own to copy.
        /// </summary>
        public UAConnectionTransportParameters([NotNull] UAConnectionTransportParameters connectionTransportParameters)
            : base(Always.PassThroughNonNull(connectionTransportParameters))
        {
        }

        /// <include file='CommonInclude.xml' path='doc/remarks/remark[@value = "serializable constructor"]/*' />
        protected UAConnectionTransportParameters([NotNull] SerializationInfo info, StreamingContext context): base(Always.PassThroughNonNull(info), context)
        {
        }
        #endregion

        #region API

        /// <summary>
        /// Each get builds a new default instance, so changing one result never affects a later
        /// one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAConnectionTransportParameters Default
        {
            get
            {
                // For non-class types, beware that Default may return a different (but identical) instance on every call.
                return new UAConnectionTransportParameters();
            }
        }

        // ReSharper disable PossibleUnintendedReferenceComparison
        // ReSharper disable ImpureMethodCallOnReadonlyValueField
        public static bool operator ==([CanBeNull]UAConnectionTransportParameters left,
            [CanBeNull]UAConnectionTransportParameters right)
        {
            // Uses the static object.Equals, which gives true for two nulls and false for one
            // null, then calls the virtual Equals override, so the operator and Equals always
            // agree.
            return Equals(left, right);
        }
        public static bool operator !=([CanBeNull]UAConnectionTransportParameters left,
            [CanBeNull]UAConnectionTransportParameters right)
        {
            return !Equals(left, right);
        }

        // ReSharper restore ImpureMethodCallOnReadonlyValueField
        // ReSharper restore PossibleUnintendedReferenceComparison
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact runtime type, so a base instance never equals a derived one even
            // when the shared base state matches. This keeps the comparison symmetric.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((UAConnectionTransportParameters)obj);
        }

        public override int GetHashCode()
        {
            // Equality adds nothing beyond the base class, so the base hash stays consistent with
            // Equals.
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Derive the string from the type name
            var typeName = this.GetType().Name;

            // Uses GetType(), not this class, so derived types get their own label. For
            // UADatagramConnectionTransportParameters, the "UA" prefix and the
            // "ConnectionTransportParameters" suffix are dropped, leaving "Datagram".
            if (typeName.StartsWith("UA", StringComparison.Ordinal))
                typeName = typeName.Mid("UA".Length);
            if (typeName.EndsWith("ConnectionTransportParameters", StringComparison.Ordinal))
                typeName = typeName.LeftExcept("ConnectionTransportParameters".Length);

            return typeName;
        }

        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region ComTypes._UAConnectionTransportParameters
        #region ComTypes._UAConnectionTransportParameters implementation

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAConnectionTransportParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAConnectionTransportParameters.StandardName
        {
            // Casts to the base _Parameters interface so both COM interfaces read and write the
            // same StandardName value.
            get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        /// <summary>
        /// Returns the runtime type through the base GetType, because this interface declares its
        /// own GetType member.
        /// </summary>
        System.Type ComTypes._UAConnectionTransportParameters.GetType() => base.GetType();

// ReSharper restore InconsistentNaming
// ReSharper restore ExplicitCallerInfoArgument
        #endregion
        #endregion
        #region Protected Methods

        protected bool Equals([NotNull] UAConnectionTransportParameters other)
        {
            Always.RequiresNotNull(other);

            return base.Equals(other);
        }
        #endregion

        #region Private Methods

        [NotNull]
        private UAConnectionTransportParameters DeepClone()
        {
            return new UAConnectionTransportParameters(this);
        }
        #endregion
    }

    // ReSharper restore RedundantDefaultMemberInitializer
    #endregion
}
