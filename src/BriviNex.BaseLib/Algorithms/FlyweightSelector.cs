/*
 * Holds the settings that pick one shared object: instance parameters, a differentiator string, an
 * isolated flag and adaptable parameters for the isolated case. The same four values move through
 * two serialization paths that must stay in step. One is SerializationInfo, through GetObjectData
 * and the protected constructor. The other is XML, through WriteXmlElement and ReadXmlElement,
 * which each handle base state first and then these four values in a fixed order. Equality and
 * hash codes are built from all four values. Cloning goes through the copy constructor, which
 * clones both parameter objects, while the string and flag are assigned directly.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Defines parameters for naming a flyweight object.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public class FlyweightSelector<TInstanceParameters, TAdaptableParameters> : Parameters
        where TInstanceParameters: class, ICloneable, new()
        where TAdaptableParameters: class, ICloneable, new()
    {
        #region Internal state

        // Backing field for InstanceParameters; both public constructors and the setter reject
        // null, so the field is never null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TInstanceParameters _instanceParameters;

        // Backing field for Differentiator; null is rejected everywhere it is set, but an empty
        // string is allowed and is the default used in XML.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _differentiator;

        // Backing field for IsolatedParameters; it is stored and serialized whatever the Isolated
        // flag holds.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private TAdaptableParameters _isolatedParameters;

        #endregion

        /// <summary>
        /// Creates a new instance of this object, copying the parameters from an existing instance.
        /// </summary>
        public FlyweightSelector([NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> flyweightSelector)
            : this(ObjectUtilities.Clone(Always.PassThroughNonNull(flyweightSelector, "flyweightSelector").InstanceParameters),
                flyweightSelector.Isolated,
                flyweightSelector.Differentiator,
                ObjectUtilities.Clone(Always.PassThroughNonNull(flyweightSelector, "flyweightSelector").IsolatedParameters))
        {
        }

        /// <summary>
        /// Creates a new instance of this object.
        /// </summary>
        public FlyweightSelector([NotNull] TInstanceParameters instanceParameters, bool isolated, [NotNull] string differentiator, [NotNull] TAdaptableParameters isolatedParameters)
        {
            // Check parameters
            Always.RequiresNotNull(instanceParameters, "instanceParameters");
            // The checks run in parameter order, so when several arguments are null, the exception
            // names instanceParameters first.
            Always.RequiresNotNull(differentiator, "differentiator");
            Always.RequiresNotNull(isolatedParameters, "isolatedParameters");

            // Fields are set directly, without the setters, and the caller's objects are kept by
            // reference. Later changes to those objects show through this selector; the copy
            // constructor clones them before they reach here.
            this._instanceParameters = instanceParameters;
            this.Isolated = isolated;
            this._differentiator = differentiator;
            this._isolatedParameters = isolatedParameters;
        }

        /// <summary>
        /// Creates a new instance of this object.
        /// </summary>
        protected FlyweightSelector([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // Values are looked up by name, so reading them in a different order from
            // GetObjectData is harmless, but each key must match the one written there. Going
            // through the setters reruns the null checks.
            this.InstanceParameters = info.GetObjectNotNull<TInstanceParameters>("InstanceParameters");
            this.Isolated = info.GetBoolean("Isolated");
            this.Differentiator = info.GetStringNotNull("Differentiator");
            this.IsolatedParameters = info.GetObjectNotNull<TAdaptableParameters>("IsolatedParameters");
        }


        /// <summary>
        /// Determines whether the left operand is equal to the right operand.
        /// </summary>
        public static bool operator ==([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left, [CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
        {
            // Static object.Equals returns true when both are null or the same reference, false
            // when only one is null, and otherwise calls the overridden Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the left operand is not equal to the right operand.
        /// </summary>
        public static bool operator !=([CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> left, [CanBeNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> right)
        {
            // Negates the same test as ==, so the two operators always disagree.
            return !Equals(left, right);
        }


        /// <summary>
        /// Differentiator.
        /// </summary>
        [DataMember]
        [DefaultValue("")]
        [NotNull]
        [DisplayName("Differentiator")]
        [PropertyBehavior(true)]
        [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Differentiator
        {
            get
            {
                return _differentiator;
            }
            set
            {
                // Null throws ArgumentNullException; an empty string is accepted.
                Always.RequiresNotNull(value, "value");

                _differentiator = value;
            }
        }

        /// <summary>
        /// Instance parameters.
        /// </summary>
        [DataMember]
        [NotNull]
        [DisplayName("Instance Parameters")]
        [PropertyBehavior(true)]
        [Description("Instance parameters of the object that should be selected.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TInstanceParameters InstanceParameters
        {
            get
            {
                return _instanceParameters;
            }
            set
            {
                Always.RequiresNotNull(value, "value");

                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Isolated.
        /// </summary>
        [DataMember]
        [DefaultValue(false)]
        [DisplayName("Isolated")]
        [PropertyBehavior(true)]
        [Description("Determines whether the object selected should operate isolated from other objects.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.All)]
        public bool Isolated { get; set; }

        // Namespace for every element that ReadXmlElement and WriteXmlElement handle; both sides
        // use it, so written elements match what is read back.
        [NotNull]
        private string XmlNs
        {
            get
            {
                return ObjectUtilities.DataContractStaticNamespace<FlyweightSelector<TInstanceParameters, TAdaptableParameters>>(this);
            }
        }

        /// <summary>
        /// Returns a clone of the object.
        /// </summary>
        public override object Clone()
        {
            // DeepClone goes through the copy constructor, so the result holds its own clones of
            // both parameter objects.
            return this.DeepClone();
        }

        /// <summary>
        /// Populates the given information container with state information this object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Check parameters
            Always.RequiresNotNull(info, "info");

            // Do the job
            base.GetObjectData(info, context);
            // Each key here must match a key read by the serialization constructor, or
            // deserialization cannot find the value.
            info.AddValue("Differentiator", Differentiator);
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("Isolated", Isolated);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        // Together with ShouldSerializeInstanceParameters, this follows the designer naming
        // pattern: a property grid can reset the property to a freshly constructed default.
        private void ResetInstanceParameters()
        {
            this.InstanceParameters = new TInstanceParameters();
        }

        private bool ShouldSerializeInstanceParameters()
        {
            // Depends on TInstanceParameters overriding Equals. With plain reference equality, a
            // new instance never matches, so this returns true and the value is always written to
            // XML.
            return !this.InstanceParameters.Equals(new TInstanceParameters());
        }

        /// <summary>
        /// Adaptable parameters.
        /// </summary>
        [DataMember]
        [NotNull]
        [DisplayName("Isolated Parameters")]
        [PropertyBehavior(true)]
        [Description("Adaptable parameters of the isolated object that should be selected.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public TAdaptableParameters IsolatedParameters
        {
            get
            {
                return _isolatedParameters;
            }
            set
            {
                Always.RequiresNotNull(value, "value");

                _isolatedParameters = value;
            }
        }

        // Resets to a freshly constructed TAdaptableParameters, the same value ReadXmlElement uses
        // when it finds no element.
        private void ResetIsolatedParameters()
        {
            this.IsolatedParameters = new TAdaptableParameters();
        }

        private bool ShouldSerializeIsolatedParameters()
        {
            // Compares against a new default instance; the same dependence on an Equals override
            // applies as for instance parameters.
            return !this.IsolatedParameters.Equals(new TAdaptableParameters());
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null never equals an instance; this also stops the GetType call below from failing.
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact runtime type, so a derived-class instance never equals a
            // base-class instance even when all four values match.
            if (obj.GetType() != this.GetType())
                return false;

            // The cast cannot fail after the type check, and obj is not null, so the protected
            // overload's null check passes.
            return this.Equals((FlyweightSelector<TInstanceParameters, TAdaptableParameters>) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                // Each step multiplies by 397 and XORs in the next hash. For example, with hashes
                // 2, 3, true (1) and 5: 2, then 794^3=793, then 314821^1=314820, then
                // 124983540^5=124983537.
                int result = 0;
                // ReSharper disable NonReadonlyMemberInGetHashCode
                result = (result*397) ^ this.Differentiator.GetHashCode();
                result = (result*397) ^ this.InstanceParameters.GetHashCode();
                // All four values are settable, so the hash changes when any of them changes; a
                // selector changed while held in a hash-based collection is no longer found under
                // its old hash.
                result = (result*397) ^ this.Isolated.GetHashCode();
                result = (result*397) ^ this.IsolatedParameters.GetHashCode();
                return result;
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <summary>
        /// Creates a deep clone of this object.
        /// </summary>
        [NotNull]
        private FlyweightSelector<TInstanceParameters, TAdaptableParameters> DeepClone()
        {
            // The copy constructor checks for null, so DeepClone always returns a new, separate
            // instance.
            return new FlyweightSelector<TInstanceParameters, TAdaptableParameters>(this);
        }

        /// <summary>
        /// Determines whether this instance equals a specified object.
        /// </summary>
        /// <param name="other">The other instance.</param>
        protected bool Equals([NotNull] FlyweightSelector<TInstanceParameters, TAdaptableParameters> other)
        {
            // Check parameters
            Always.RequiresNotNull(other, "other");

            // Do the job
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return Differentiator.Equals(other.Differentiator)
                && InstanceParameters.Equals(other.InstanceParameters)
                && Isolated.Equals(other.Isolated)
                && IsolatedParameters.Equals(other.IsolatedParameters);
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Check parameters
            Always.RequiresNotNull(reader, "reader");

            // Do the job
            base.ReadXmlElement(reader);
            // Elements are read in the same order WriteXmlElement writes them. Each default passed
            // here is the same one the matching write call uses or compares against, so values
            // written and read agree.
            this.Differentiator = reader.ReadElementContentAsStringWithDefault("Differentiator", XmlNs, "");
            this.InstanceParameters = reader.DeserializeWithDefault("InstanceParameters", XmlNs, new TInstanceParameters());
            this.Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
            this.IsolatedParameters = reader.DeserializeWithDefault("IsolatedParameters", XmlNs, new TAdaptableParameters());
        }

        /// <summary>
        /// Writes an XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Check parameters
            Always.RequiresNotNull(writer, "writer");

            // Do the job
            base.WriteXmlElement(writer);
            // Base elements are written first, then these four in the order ReadXmlElement
            // expects; changing the order here means changing it there as well.
            writer.WriteElementStringWithDefault("Differentiator", XmlNs, this.Differentiator, "");
            // Instance parameters are written only when they differ from a new default instance;
            // otherwise the reader supplies that default.
            if (this.ShouldSerializeInstanceParameters())
                writer.Serialize("InstanceParameters", XmlNs, InstanceParameters);
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, this.Isolated, false);
            // The same skip-when-default rule applies to the isolated parameters, and it is
            // independent of the Isolated flag.
            if (this.ShouldSerializeIsolatedParameters())
                writer.Serialize("IsolatedParameters", XmlNs, IsolatedParameters);
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        // ReSharper disable UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        // ReSharper restore UnusedMember.Local
    }
}
