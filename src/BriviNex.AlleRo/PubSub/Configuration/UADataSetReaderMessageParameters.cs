/*
 * Holds the message-mapping settings of a dataset reader as a base type with no settings of its
 * own. Comparison, hashing and copying all defer to the Parameters base class. Equals(object)
 * filters out null and other runtime types before the typed Equals, which calls the base. Clone
 * goes through DeepClone to the copy constructor. The explicit COM members forward to the same
 * .NET members, so both views share one state.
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

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    // ReSharper disable RedundantDefaultMemberInitializer

    #region Class

    /// <include file='CommonInclude.xml' path='doc/remarks/remark[@value = "UADataSetReaderMessageParameters"]/*' />
    [Serializable]
    [Designable]
    [Description("An abstract base type for message mapping specific dataset reader parameters.")]
    [DisplayName("OPC UA DataSet Reader Message Parameters")]
    [Guid("8C4017B8-8853-48C5-99FC-A457D4B6256E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADataSetReaderMessageParameters))]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ThisTypeConverter))]
    [ComVisible(true)]
    public class UADataSetReaderMessageParameters : Parameters, ComTypes._UADataSetReaderMessageParameters
    {
        #region Private Types

        /// <summary>
        /// Pairs an ExpandableObjectConverter with this class's type so designers can expand the
        /// object's properties.
        /// </summary>
        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter()
                : base(new ExpandableObjectConverter(), typeof(UADataSetReaderMessageParameters))
            {
            }
        }
        #endregion

        #region Construction

        public UADataSetReaderMessageParameters()
        {
            // do nothing
        }

        /// <summary>
        /// Passes the source to the base copy constructor, which copies all state, since this class
        /// adds none.
        /// </summary>
        public UADataSetReaderMessageParameters([NotNull] UADataSetReaderMessageParameters dataSetReaderMessageParameters)
            : base(Always.PassThroughNonNull(dataSetReaderMessageParameters))
        {
        }
        #endregion

        #region API

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADataSetReaderMessageParameters Default
        {
            // Builds a fresh instance on every get, so callers can change the result without
            // affecting any other caller.
            get
            {
                // For non-class types, beware that Default may return a different (but identical) instance on every call.
                return new UADataSetReaderMessageParameters();
            }
        }

        // ReSharper disable PossibleUnintendedReferenceComparison
        // ReSharper disable ImpureMethodCallOnReadonlyValueField
        public static bool operator ==([CanBeNull]UADataSetReaderMessageParameters left,
            [CanBeNull]UADataSetReaderMessageParameters right)
        {
            // Calls the static object.Equals: two nulls are equal, one null is unequal, otherwise
            // the virtual override decides.
            return Equals(left, right);
        }
        public static bool operator !=([CanBeNull]UADataSetReaderMessageParameters left,
            [CanBeNull]UADataSetReaderMessageParameters right)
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

            // Needs an exact type match, so a subclass instance never equals a plain instance, and
            // a.Equals(b) matches b.Equals(a).
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((UADataSetReaderMessageParameters)obj);
        }

        public override int GetHashCode()
        {
            // Equality is decided only by the base, so using the base hash keeps equal objects at
            // equal hash codes.
            return base.GetHashCode();
        }

        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region ComTypes._UADataSetReaderMessageParameters
        #region ComTypes._UADataSetReaderMessageParameters implementation

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetReaderMessageParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UADataSetReaderMessageParameters.StandardName
        {
            // Reads and writes through the base _Parameters interface, so the value set via either
            // COM interface is the same.
            get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        /// <summary>
        /// Gives COM clients the runtime type, for example a derived reader message type, not this
        /// base type.
        /// </summary>
        System.Type ComTypes._UADataSetReaderMessageParameters.GetType() => base.GetType();

// ReSharper restore InconsistentNaming
// ReSharper restore ExplicitCallerInfoArgument
        #endregion
        #endregion
        #region Protected Methods

        protected bool Equals([NotNull] UADataSetReaderMessageParameters other)
        {
            Always.RequiresNotNull(other);

            // The caller has already checked the type, so only the base state is left to compare.
            return
                base.Equals(other);
        }
        #endregion

        #region Private Methods

        [NotNull]
        private UADataSetReaderMessageParameters DeepClone()
        {
            // Cloning is the copy constructor applied to this instance, so Clone and copying
            // behave the same.
            return new UADataSetReaderMessageParameters(this);
        }
        #endregion
    }

    // ReSharper restore RedundantDefaultMemberInitializer
    #endregion
}
