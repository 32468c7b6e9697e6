using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Describes how to select the <see cref="EasyAEClient"/> object.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyAEClientSelector))]
    [ComVisible(true)]
    [System.ComponentModel.Description("Describes how to select the EasyAEClient object.")]
    [System.ComponentModel.DisplayName("Easy OPC-A&E Client Selector")]
    [Guid("3D27401A-D104-4C09-96A6-372D63671A7B")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.EasyAEClientSelectorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyAEClientSelector))]
    [KnownType(typeof(EasyAEInstanceParameters))]
    [KnownType(typeof(EasyAEAdaptableParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyAEClientSelector : ParameterizedSelector<EasyAEInstanceParameters, EasyAEAdaptableParameters>, _EasyAEClientSelector
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyAEClientSelector()
          : this(string.Empty)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="selector">The selector to copy.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="selector"/> parameter is <see langword="null"/>.</exception>
        public EasyAEClientSelector([NotNull] EasyAEClientSelector selector)
          : base(Always.PassThroughNonNull(selector, nameof(selector)))
        {
        }

        /// <summary>
        /// Constructor with a given differentiator.
        /// </summary>
        /// <param name="differentiator">The differentiator.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="differentiator"/> parameter is <see langword="null"/>.</exception>
        public EasyAEClientSelector([NotNull] string differentiator)
          : this(Always.PassThroughNonNull(differentiator, nameof(differentiator)), false)
        {
        }

        /// <summary>
        /// Constructor with a given differentiator and isolation specification.
        /// </summary>
        /// <param name="differentiator">The differentiator.</param>
        /// <param name="isolated">If true, the parameters are isolated.</param>
        public EasyAEClientSelector([NotNull] string differentiator, bool isolated)
          : base(EasyAEInstanceParameters.Default, isolated, Always.PassThroughNonNull(differentiator, nameof(differentiator)), EasyAEAdaptableParameters.Default)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        private EasyAEClientSelector([NotNull] SerializationInfo info, StreamingContext context)
          : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region Static properties

        /// <summary>
        /// Default instance of the <see cref="EasyAEClientSelector" /> class.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyAEClientSelector Default => new EasyAEClientSelector();

        #endregion

        #region Static methods

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// True if the operands are by value equal, false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAEClientSelector left, [CanBeNull] EasyAEClientSelector right)
        {
            // Goes through object.Equals, which handles null on either side before calling the
            // Equals override, so two nulls compare equal.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        /// True if the operands are by value unequal, false otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAEClientSelector left, [CanBeNull] EasyAEClientSelector right)
        {
            // Defined as the exact negation of ==, so the two operators never disagree.
            return !Equals(left, right);
        }

        #endregion

        #region Object methods

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this <see cref="EasyAEClientSelector" />.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="Object" /> is equal to this <see cref="EasyAEClientSelector" />; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="Object" /> to compare with this <see cref="EasyAEClientSelector" />.</param>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is never equal; the static operators reach this only when one side is null.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required; with the class sealed, this turns down base-typed
            // selectors with the same fields.
            if (obj.GetType() != GetType())
                return false;
            return Equals((EasyAEClientSelector)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Left to the base so the hash uses the same state as base.Equals, which equality is
            // delegated to.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="String" /> that represents the current <see cref="Object" />.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> that represents the current <see cref="Object" />.
        /// </returns>
        public override string ToString()
        {
            // Read once so the emptiness test and the concatenation use the same value.
            string standardName = StandardName;
            // Example: an empty standard name gives "^ OPC A&E Client"; a name "X" gives "^ OPC
            // A&E Client (X)".
            return "^ OPC A&E Client" + (standardName.IsEmpty() ? "" : " (" + standardName + ")");
        }

        /// <summary>
        /// By-value clone operation
        /// </summary>
        public override object Clone()
        {
            // Copies through the copy constructor, so the result is a new, value-equal selector.
            return DeepClone();
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Gets the object data.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejected here so null fails before anything is written to the serialization info.
            Always.RequiresNotNull(info, nameof(info));

            // This class adds no fields of its own; everything serialized comes from the base.
            base.GetObjectData(info, context);
        }

        #endregion

        #region _EasyAEClientSelector implementation

        /// <summary>
        /// The COM display string is always ToString, so both show the same text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEClientSelector.DisplayString => ToString();

        /// <summary>
        /// IgnoreDataMember keeps this COM view from being serialized a second time alongside the
        /// base state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _EasyAEClientSelector.StandardName
        {
            // Goes through the _Parameters interface view so COM callers and base callers share
            // one stored value.
            get => ((BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEClientSelector.Differentiator
        {
            get => Differentiator;
            // A null from COM is stored as an empty string, keeping the non-null rule the
            // constructors enforce.
            set => Differentiator = value ?? "";
        }

        #endregion

        #region ICloneable support

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        [NotNull]
        private EasyAEClientSelector DeepClone()
        {
            // The copy constructor carries over all base state, so the clone compares equal to
            // this instance.
            return new EasyAEClientSelector(this);
        }

        #endregion

        #region Equality

        /// <summary>
        /// By-value comparison.
        /// </summary>
        private bool Equals([NotNull] EasyAEClientSelector other)
        {
            // All by-value comparison lives in the base; the type check was already done by the
            // caller.
            return base.Equals(other);
        }

        #endregion

        #region Hide _EasySelector<EasyAEInstanceParameters, EasyAEAdaptableParameters> pieces

        /// <summary>
        /// Explicit implementations like this one expose base members through the COM interface.
        /// </summary>
        System.Type _EasyAEClientSelector.GetType()
        {
            return base.GetType();
        }

        EasyAEInstanceParameters _EasyAEClientSelector.InstanceParameters
        {
            get => base.InstanceParameters;
            set => base.InstanceParameters = value;
        }

        bool _EasyAEClientSelector.Isolated
        {
            get => base.Isolated;
            set => base.Isolated = value;
        }

        EasyAEAdaptableParameters _EasyAEClientSelector.IsolatedParameters
        {
            get => base.IsolatedParameters;
            set => base.IsolatedParameters = value;
        }

        void _EasyAEClientSelector.Reset()
        {
            base.Reset();
        }

        #endregion
    }
}
