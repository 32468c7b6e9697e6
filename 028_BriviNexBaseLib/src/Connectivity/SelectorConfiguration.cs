using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Annotations;
using System.ComponentModel;

#pragma warning disable 1591  // OK for Contracts

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    /// Base class for configuration classes of connectivity selector instances.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> : Parameters
        where TSharedParameters : class, ICloneable, new()
        where TIsolatedParameters : class, ICloneable, new()
        where TInstanceParameters : class, ICloneable, new()
    {
        #region Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectorConfiguration()
            : this(new TSharedParameters(), new TIsolatedParameters(), new TInstanceParameters())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]  // Intentional
        public SelectorConfiguration([NotNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> selectorConfiguration)
            : this(
                ObjectUtilities.Clone(selectorConfiguration.SharedParameters),
                ObjectUtilities.Clone(selectorConfiguration.IsolatedParameters),
                ObjectUtilities.Clone(selectorConfiguration.InstanceParameters)
            )
        {
            // The copies are made in the chained constructor call before this body runs, so a null
            // argument fails inside the first Clone call rather than at this check.
            ContractUtils.RequiresNotNull(selectorConfiguration, "selectorConfiguration");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sharedParameters">
        /// Parameters shared among all selected instances.
        /// </param>
        /// <param name="isolatedParameters">
        /// Parameters specific to the isolated instances.
        /// </param>
        /// <param name="instanceParameters">
        /// Parameters specific to the selected instances.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="sharedParameters"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="isolatedParameters"/> is <b>null</b>.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// Argument <paramref name="instanceParameters"/> is <b>null</b>.
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]  // Intentional
        public SelectorConfiguration(
            [NotNull] TSharedParameters sharedParameters,
            [NotNull] TIsolatedParameters isolatedParameters,
            [NotNull] TInstanceParameters instanceParameters)
        {
            ContractUtils.RequiresNotNull(sharedParameters, "sharedParameters");
            ContractUtils.RequiresNotNull(isolatedParameters, "isolatedParameters");
            ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");

            // Stores the given objects without copying, so the caller and this configuration share
            // them; the copy constructor and DeepClone clone first to avoid that sharing.
            _sharedParameters = sharedParameters;
            _isolatedParameters = isolatedParameters;
            _instanceParameters = instanceParameters;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">
        /// Serialization info.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]  // Intentional
        protected SelectorConfiguration([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // Keys must match those written in GetObjectData. A missing key makes GetValue throw,
            // and a stored null would pass through here unchecked despite the non-null invariant.
            _sharedParameters = (TSharedParameters) info.GetValue("SharedParameters", typeof(TSharedParameters));
            _isolatedParameters = (TIsolatedParameters) info.GetValue("IsolatedParameters", typeof(TIsolatedParameters));
            _instanceParameters = (TInstanceParameters) info.GetValue("InstanceParameters", typeof(TInstanceParameters));
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">
        /// Left operand.
        /// </param>
        /// <param name="right">
        /// Right operand.
        /// </param>
        /// <returns>
        /// <b>true</b> if the operands are equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> left,
            [CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> right)
        {
            // object.Equals handles null operands: two nulls are equal and a single null is not,
            // before any virtual Equals is called.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">
        /// Left operand.
        /// </param>
        /// <param name="right">
        /// Right operand.
        /// </param>
        /// <returns>
        /// <b>true</b> if the operands are not equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> left,
            [CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        #region Properties

        #region InstanceParameters Property

        [PropertyBehavior(true)]
        [Category("Selector")]
        [DataMember]
        [Description("Parameters specific to each selected instance.")]
        [DisplayName("Instance Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public TInstanceParameters InstanceParameters
        {
            get
            {
                // Holds because the constructors and the setter reject null, matching the
                // invariant below.
                ContractUtils.EnsuresNotNullResult<TInstanceParameters>();
                return _instanceParameters;
            }
            set
            {
                // Rejects null so the object invariant that all three sets are non-null is kept
                // after construction.
                ContractUtils.RequiresNotNull(value, "value");
                _instanceParameters = value;
            }
        }

        #endregion

        #region IsolatedParameters Property

        [PropertyBehavior(true)]
        [Category("Selector")]
        [DataMember]
        [Description("Parameters specific to isolated instances.")]
        [DisplayName("Isolated Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public TIsolatedParameters IsolatedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TIsolatedParameters>();
                return _isolatedParameters;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _isolatedParameters = value;
            }
        }

        #endregion

        #region SharedParameters Property

        [PropertyBehavior(true)]
        [Category("Selector")]
        [DataMember]
        [Description("Parameters shared among all instances.")]
        [DisplayName("Shared Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public TSharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TSharedParameters>();
                return _sharedParameters;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _sharedParameters = value;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="System.Object"/> to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="System.Object"/> is equal to this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires an exact runtime type match, so a derived configuration never equals a base
            // one even with equal parameter sets, which keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;

            return Equals((SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters>) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing
        /// algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Overflow from the multiplications wraps instead of throwing. Because the hash is
            // computed from mutable parameter sets, it changes when a set is replaced or edited,
            // so an instance used as a dictionary key must not be modified.
            unchecked
            {
                var result = 0;
                // Starting at zero, the first step reduces to the shared hash itself; for example,
                // with hashes 1, 2, 3 the result is ((1*397)^2)*397^3.
                result = (result*397) ^ SharedParameters.GetHashCode();
                result = (result*397) ^ IsolatedParameters.GetHashCode();
                result = (result*397) ^ InstanceParameters.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override Object Clone()
        {
            // Always returns this exact generic type, built from cloned parameter sets, so the
            // copy shares no parameter objects with the original; a derived type's extra state is
            // not carried over.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="System.Runtime.Serialization.SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="System.Runtime.Serialization.StreamingContext"/>) for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base
            base.GetObjectData(info, context);

            // Own
            info.AddValue("SharedParameters", SharedParameters);
            // Entries are looked up by name when read back, so the order of these AddValue calls
            // does not have to match the deserialization constructor; only the three key strings
            // must stay identical there.
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        /// <summary>
        /// Indicates whether the current instance is equal to the specified instance.
        /// </summary>
        /// <param name="other">
        /// Other object to compare with.
        /// </param>
        /// <returns>
        /// <b>true</b> if the current instance is equal to the specified instance.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Equality is value-based across all three sets, consistent with GetHashCode, which
            // combines the same three hashes.
            return SharedParameters.Equals(other.SharedParameters)
                   && IsolatedParameters.Equals(other.IsolatedParameters)
                   && InstanceParameters.Equals(other.InstanceParameters);
        }

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">
        /// Reader to read the XML from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            // A missing element yields a fresh default instance, which mirrors WriteXmlElement
            // omitting parameter sets that equal their defaults. The three sets must be read in
            // the same order they are written.
            this.SharedParameters = reader.DeserializeWithDefault("SharedParameters", XmlNs, new TSharedParameters());
            this.IsolatedParameters = reader.DeserializeWithDefault("IsolatedParameters", XmlNs, new TIsolatedParameters());
            this.InstanceParameters = reader.DeserializeWithDefault("InstanceParameters", XmlNs, new TInstanceParameters());
        }

        /// <summary>
        /// Writes an XML element.
        /// </summary>
        /// <param name="writer">
        /// Writer to write the XML to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // Each set is written only when it differs from a newly constructed default, so the
            // output stays minimal and ReadXmlElement restores omitted sets as defaults.
            if (ShouldSerializeSharedParameters())
                writer.Serialize("SharedParameters", XmlNs, SharedParameters);
            if (ShouldSerializeIsolatedParameters())
                writer.Serialize("IsolatedParameters", XmlNs, IsolatedParameters);
            if (ShouldSerializeInstanceParameters())
                writer.Serialize("InstanceParameters", XmlNs, InstanceParameters);
        }

        #endregion

        #region ResetXxx and ShouldSerializeXxx Methods

        /// <summary>
        /// Resets the <see cref="InstanceParameters"/> property to its default value.
        /// </summary>
        protected void ResetInstanceParameters()
        {
            // A default is a freshly constructed instance, the same value that
            // ShouldSerializeInstanceParameters compares against, so after a reset that set is not
            // serialized.
            this.InstanceParameters = new TInstanceParameters();
        }

        /// <summary>
        /// Determines whether the <see cref="InstanceParameters"/> property object should be serialized.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="InstanceParameters"/> property object should be serialized;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeInstanceParameters()
        {
            // Relies on the parameter type overriding Equals with value semantics; with reference
            // equality a new instance never matches, and the set is always serialized.
            return !this.InstanceParameters.Equals(new TInstanceParameters());
        }

        /// <summary>
        /// Resets the <see cref="IsolatedParameters"/> property to its default value.
        /// </summary>
        protected void ResetIsolatedParameters()
        {
            this.IsolatedParameters = new TIsolatedParameters();
        }

        /// <summary>
        /// Determines whether the <see cref="IsolatedParameters"/> property object should be serialized.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="IsolatedParameters"/> property object should be serialized;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeIsolatedParameters()
        {
            return !this.IsolatedParameters.Equals(new TIsolatedParameters());
        }

        /// <summary>
        /// Resets the <see cref="SharedParameters"/> property to its default value.
        /// </summary>
        protected void ResetSharedParameters()
        {
            this.SharedParameters = new TSharedParameters();
        }

        /// <summary>
        /// Determines whether the <see cref="SharedParameters"/> property object should be serialized.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="SharedParameters"/> property object should be serialized;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeSharedParameters()
        {
            return !this.SharedParameters.Equals(new TSharedParameters());
        }
        #endregion

        #region Private and Protected Methods

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Reading and writing use the same namespace whatever the assembly's version, so a
                // document written by one build is found by a reader of another.
                return ConnectivityNamespaces.Xml5;
            }
        }

        [NotNull]
        private SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters>>();
            // Each parameter set is copied independently so edits to the clone cannot leak back
            // into this instance.
            var result = new SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters>
            (
               ObjectUtilities.Clone(this.SharedParameters),
               ObjectUtilities.Clone(this.IsolatedParameters),
               ObjectUtilities.Clone(this.InstanceParameters)
            );
            return result;
        }

        #endregion

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor and setter enforces these, except the deserialization constructor,
            // which takes whatever values were stored.
            Contract.Invariant(_sharedParameters != null);
            Contract.Invariant(_isolatedParameters != null);
            Contract.Invariant(_instanceParameters != null);
        }

        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TInstanceParameters _instanceParameters;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TIsolatedParameters _isolatedParameters;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TSharedParameters _sharedParameters;
        #endregion

    }
}
