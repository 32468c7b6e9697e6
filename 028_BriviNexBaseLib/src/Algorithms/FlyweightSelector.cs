using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using TesterAttribute = BriviNex.BaseLib.Testing.TesterAttribute;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Provides mapping between "flyweight factory selection" parameters and "flyweight object factory" parameters
    /// in the flyweight design pattern.
    /// </summary>
    /// <typeparam name="TInstanceParameters">Parameters that need to be fully disjoint for each flyweight-isolated instance.</typeparam>
    /// <typeparam name="TAdaptableParameters">Parameters that can be shared, but that the contained flyweight-isolated object accepts.</typeparam>
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true), ComVisible(false)]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class FlyweightSelector<TInstanceParameters, TAdaptableParameters> : Parameters
        where TInstanceParameters : class, ICloneable, new()
        where TAdaptableParameters : class , ICloneable, new()
    {
        #region Construction

        /// <summary>
        /// Creates a new object by copying an existing one.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The clone that is created by the constructor is never a complete deep clone of the original
        /// object. This particularly means that the <see cref="P:IsolatedParameters"/> will
        /// generally be a shallow clone of the analogous property of the original
        /// object.
        /// </para>
        /// </remarks>
        /// <param name="flyweightSelector">
        /// Flyweight selector that will provide a basis for the copy.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public FlyweightSelector(
            [NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> flyweightSelector)
            : this(
            ObjectUtilities.Clone(flyweightSelector.InstanceParameters),
            flyweightSelector.Isolated,
            flyweightSelector.Differentiator,
            ObjectUtilities.Clone(flyweightSelector.IsolatedParameters))
        {
            // Contract precondition: the source selector must not be null.
            ContractUtils.RequiresNotNull(flyweightSelector, "flyweightSelector");
        }

        /// <summary>
        /// Creates a new object.
        /// </summary>
        /// <param name="instanceParameters">
        /// The "instance settings" parameters.
        /// </param>
        /// <param name="isolated">
        /// The "isolated" flag.
        /// </param>
        /// <param name="differentiator">
        /// Differentiator.
        /// </param>
        /// <param name="isolatedParameters">
        /// The "isolated settings" parameters.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public FlyweightSelector(
            [NotNull] TInstanceParameters instanceParameters,
            bool isolated, [NotNull] string differentiator, [NotNull] TAdaptableParameters isolatedParameters)
        {
            // All three reference arguments are required, matching the invariant that none of the
            // backing fields is ever null.
            ContractUtils.RequiresNotNull(instanceParameters, "instanceParameters");
            ContractUtils.RequiresNotNull(differentiator, "differentiator");
            ContractUtils.RequiresNotNull(isolatedParameters, "isolatedParameters");
        }

        /// <summary>
        /// Deserializes an instance of the class from serialized data.
        /// </summary>
        /// <param name="info">
        /// The System.Runtime.Serialization.SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected FlyweightSelector(
            [NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Serialization info must be present; the base constructor receives it first.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Equality check for two flyweight selectors.
        /// </summary>
        /// <param name="left">
        /// The object to compare against <paramref name="right"/>.
        /// </param>
        /// <param name="right">
        /// The object to compare against <paramref name="left"/>.
        /// </param>
        public static bool operator ==([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left,
            [CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
        {
            // This uses the static object.Equals, so two nulls compare equal and one null against
            // a selector compares unequal before any override runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality check for two objects.
        /// </summary>
        /// <param name="left">
        /// The object to compare against <paramref name="right"/>.
        /// </param>
        /// <param name="right">
        /// The object to compare against <paramref name="left"/>.
        /// </param>
        public static bool operator !=([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left,
            [CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Properties

        /// <summary>
        /// An arbitrary string that differentiates the selected object from others with the same parameters.
        /// </summary>
        [DataMember]
        [DefaultValue("")]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public string Differentiator
        {
            // Contract: the getter never returns null. An empty string is the default value and is
            // what XML reading falls back to.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
                // A null differentiator is rejected. Use the empty string to mean "no
                // differentiation".
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Instance parameters of the object that should be selected.
        /// </summary>
        [DataMember]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Instance parameters of the object that should be selected.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"), RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public TInstanceParameters InstanceParameters
        {
            get
            {
                // Contract: the getter never returns null.
                ContractUtils.EnsuresNotNullResult<TInstanceParameters>();
                return default(TInstanceParameters);
            }
            set
            {
                // A null value is rejected. ResetInstanceParameters assigns a freshly constructed
                // instance instead.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Determines whether the object selected should operate isolated from other objects.
        /// </summary>
        [DataMember]
        [Testing.PropertyBehavior(true)]
        [DefaultValue(false)]
        [Description("Determines whether the object selected should operate isolated from other objects.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.All)]
        public bool Isolated { get; set; }

        /// <summary>
        /// Adaptable parameters of the isolated object that should be selected.
        /// </summary>
        [DataMember]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Adaptable parameters of the isolated object that should be selected.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"), RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public TAdaptableParameters IsolatedParameters
        {
            get
            {
                // Contract: the getter never returns null.
                ContractUtils.EnsuresNotNullResult<TAdaptableParameters>();
                return default(TAdaptableParameters);
            }
            set
            {
                // A null value is rejected. ResetIsolatedParameters assigns a freshly constructed
                // instance instead.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        public override bool Equals([CanBeNull] Object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a derived selector never equals a base one
            // even if all fields agree. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            // Null, same-reference and type checks are done above, so the typed overload always
            // gets a non-null argument of the same type.
            return Equals((FlyweightSelector<TInstanceParameters, TAdaptableParameters>)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Overflow from the multiplications wraps around instead of throwing.
            unchecked
            {
                var result = 0;
                // Each step multiplies by 397, then mixes in the next field, so field order
                // matters. Starting at 0, the first step is just the differentiator hash. With
                // field hashes 1, 2, 0 and 3 the result is ((1*397^2)*397^0)*397^3.
                result = (result * 397) ^ Differentiator.GetHashCode();
                result = (result * 397) ^ InstanceParameters.GetHashCode();
                // The Isolated flag hashes to 1 for true and 0 for false.
                result = (result * 397) ^ Isolated.GetHashCode();
                result = (result * 397) ^ IsolatedParameters.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Creates a clone of the object.
        /// </summary>
        /// <returns>
        /// A new object of the same type as this instance.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through DeepClone rather than the copy constructor, which the remarks
            // above describe as not fully deep.
            return DeepClone();
        }

        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data necessary to serialize this instance.
        /// </summary>
        /// <param name="info">
        /// The System.Runtime.Serialization.SerializationInfo to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data goes in first. The key names must stay identical to those read back by the
            // deserialization path, or round-trips lose fields.
            base.GetObjectData(info, context);
            // Keys are the property names, so renaming a property without keeping the key breaks
            // existing serialized data.
            info.AddValue("Differentiator", this.Differentiator);
            info.AddValue("InstanceParameters", this.InstanceParameters);
            info.AddValue("Isolated", this.Isolated);
            info.AddValue("IsolatedParameters", this.IsolatedParameters);
        }

        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// Provides a strongly-typed type-safe implementation of Equals.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current instance.
        /// </param>
        /// <remarks>
        /// Normally, Equals would be declared as public virtual. However, this occasionally poses
        /// subtle issues, such as when classes that inherit from this class and override Equals
        /// have different behavior than the class that inherits this class.
        /// For this reason, the method is declared protected here.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        #endregion

        #region XML Serialization

        /// <summary>
        /// Override to read an XML element with the current element.
        /// </summary>
        /// <param name="reader">
        /// An XML reader positioned at the current element.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Base elements come first because the reader is forward-only. Reading order must
            // mirror the order in WriteXmlElement.
            base.ReadXmlElement(reader);

            // A missing element falls back to the declared default (empty string, new instances,
            // false), so omitted defaults round-trip to the same values.
            this.Differentiator = reader.ReadElementContentAsStringWithDefault("Differentiator", this.XmlNs, "");
            // The fallback is a freshly constructed instance, matching what
            // ShouldSerializeInstanceParameters treats as default.
            this.InstanceParameters =
                reader.DeserializeWithDefault("InstanceParameters", this.XmlNs, new TInstanceParameters());
            this.Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", this.XmlNs, false);
            this.IsolatedParameters =
                reader.DeserializeWithDefault("IsolatedParameters", this.XmlNs, new TAdaptableParameters());
        }

        /// <summary>
        /// Override to write an XML element with the current element.
        /// </summary>
        /// <param name="writer">
        /// An XML writer positioned at the current element.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // Write order here must match the read order in ReadXmlElement.
            base.WriteXmlElement(writer);

            writer.WriteElementStringWithDefault("Differentiator", this.XmlNs, this.Differentiator, "");
            // Parameters equal to a default-constructed instance are omitted. The reader recreates
            // them with new TInstanceParameters().
            if (this.ShouldSerializeInstanceParameters())
                writer.Serialize("InstanceParameters", this.XmlNs, this.InstanceParameters);
            writer.WriteElementStringAsBooleanWithDefault("Isolated", this.XmlNs, this.Isolated, false);
            // Same omission rule as for the instance parameters.
            if (this.ShouldSerializeIsolatedParameters())
                writer.Serialize("IsolatedParameters", this.XmlNs, this.IsolatedParameters);
        }

        #endregion

        #region Private and Internal Properties

        // Namespace passed to every element read and write, so reader and writer must agree on it.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #endregion

        #region Private and Internal Fields

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TInstanceParameters _instanceParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _differentiator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TAdaptableParameters _isolatedParameters;

        #endregion

        #region Private and Internal Methods

        // Produces the copy returned by Clone. Contract: never null.
        [NotNull]
        private FlyweightSelector<TInstanceParameters, TAdaptableParameters> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<FlyweightSelector<TInstanceParameters, TAdaptableParameters>>();
            return default(FlyweightSelector<TInstanceParameters, TAdaptableParameters>);
        }

        // Code Contracts invariant: all three reference fields stay non-null after every public
        // member.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_differentiator != null);
            Contract.Invariant(_instanceParameters != null);
            Contract.Invariant(_isolatedParameters != null);
        }

        // Reset pattern used by design-time property grids. It restores the value treated as
        // default for serialization.
        private void ResetInstanceParameters()
        {
            this.InstanceParameters = new TInstanceParameters();
        }

        // Relies on TInstanceParameters overriding Equals by value. With reference equality this
        // would always return true and the value would always be written.
        private bool ShouldSerializeInstanceParameters()
        {
            return !this.InstanceParameters.Equals(new TInstanceParameters());
        }

        private void ResetIsolatedParameters()
        {
            this.IsolatedParameters = new TAdaptableParameters();
        }

        // Same value-equality dependency as ShouldSerializeInstanceParameters.
        private bool ShouldSerializeIsolatedParameters()
        {
            return !this.IsolatedParameters.Equals(new TAdaptableParameters());
        }

        #endregion
    }
}
