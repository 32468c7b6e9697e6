using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Interaction.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>Contains parameters for Windows Forms interaction.</summary>
    [Serializable]
    [Description("Contains parameters for Windows Forms interaction.")]
    [DisplayName("Windows Forms Interaction Parameters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.BaseLibFactory.Forms.Interaction.WindowsFormsInteractionParametersInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(WindowsFormsInteractionParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable]
    [Guid("2680B5EF-0336-48FF-8340-7A495EBD37F7")]
    [ComDefaultInterface(typeof(_WindowsFormsInteractionParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [CLSCompliant(true)]
    public class WindowsFormsInteractionParameters : Parameters, _WindowsFormsInteractionParameters
    {
        /// <summary>
        /// Represents the default <see cref="ParallelInteraction"/> value.
        /// 'True' means, as much as possible, to show notifications in parallel, in one common dialog.
        /// 'False' means showing them one by one, in their own dialog.
        /// </summary>
        public const bool DefaultParallelInteraction = true;

        /// <summary>
        /// Backing field.
        /// </summary>
        private bool _parallelInteraction;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsInteractionParameters"/> class.
        /// </summary>
        public WindowsFormsInteractionParameters()
        {
            // Sets ParallelInteraction to DefaultParallelInteraction, so a new instance starts as
            // true, which shows notifications together in one common dialog.
            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsInteractionParameters"/> class.
        /// </summary>
        public WindowsFormsInteractionParameters([NotNull] WindowsFormsInteractionParameters windowsFormsInteractionParameters) :
            base(Always.PassThroughNonNull(windowsFormsInteractionParameters, nameof(windowsFormsInteractionParameters)))
        {
            // Checks the source first, so a null argument fails here before any state is touched.
            Always.RequiresNotNull(windowsFormsInteractionParameters, nameof(windowsFormsInteractionParameters));

            // Reset runs before the copy so that any state a derived Reset sets up starts from
            // defaults; after that, only ParallelInteraction is taken from the source.
            Reset();
            ParallelInteraction = windowsFormsInteractionParameters.ParallelInteraction;
        }

        /// <summary>
        /// Initializes an instance of this class for serialization purposes.
        /// </summary>
        protected WindowsFormsInteractionParameters([NotNull] SerializationInfo info, StreamingContext context) :
            base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // base already received the argument through Always.PassThroughNonNull, so this check
            // repeats that rule in the derived part.
            Always.RequiresNotNull(info, nameof(info));

            // The entry name must match the one GetObjectData writes with
            // nameof(ParallelInteraction); renaming the property changes the key, and existing
            // serialized data would no longer be found.
            ParallelInteraction = info.GetBoolean(nameof(ParallelInteraction));
        }

        /// <summary>
        /// Gets the default instance of the WindowsFormsInteractionParameters class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static WindowsFormsInteractionParameters Default
        {
            // Each read builds a new instance, so callers can change the result without affecting
            // anyone else.
            get { return new WindowsFormsInteractionParameters(); }
        }

        /// <summary>
        /// Determines whether two specified WindowsFormsInteractionParameters objects have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] WindowsFormsInteractionParameters left, [CanBeNull] WindowsFormsInteractionParameters right)
        {
            // Uses the static object.Equals, so two nulls compare equal, a single null compares
            // unequal, and otherwise the overridden Equals(object) decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified WindowsFormsInteractionParameters objects have different values.
        /// </summary>
        public static bool operator !=([CanBeNull] WindowsFormsInteractionParameters left, [CanBeNull] WindowsFormsInteractionParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether to show notifications to the user in parallel, in one common dialog.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultParallelInteraction)]
        [Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
        [DisplayName("Parallel Interaction")]
        [PropertyBehavior(true)]
        [ValidValue(false), ValidValue(true)]
        public bool ParallelInteraction
        {
            [Pure]
            get { return _parallelInteraction; }
            set { _parallelInteraction = value; }
        }

        /// <summary>
        /// Tests for equality
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so a derived instance never equals a base instance
            // even if every value matches, which keeps the comparison symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((WindowsFormsInteractionParameters) obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 inside unchecked lets the product wrap on overflow instead of
                // throwing. For example, a base hash of 1 combined with true, whose hash is 1,
                // gives (1*397)^1 = 396.
                return (base.GetHashCode()*397) ^ ParallelInteraction.GetHashCode();
            }
        }

        /// <summary>
        /// Resets the value to default.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "COM")]
        public virtual void Reset()
        {
            // Derived types that override Reset are also reached from the constructors, where they
            // run before the derived constructor body.
            ParallelInteraction = DefaultParallelInteraction;
        }

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            return "Windows Forms Interaction Parameters";
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // The copy constructor performs the copy, so Clone always returns an instance of
            // exactly this type, not a derived one.
            return DeepClone();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2236:CallBaseClassMethodsOnISerializableTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "info", Justification = "#??? Validated using Always.RequiresNotNull() but ReSharper does not recognize it apparently.")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base members are written before this one, which follows the same order as
            // ReadXmlElement and WriteXmlElement.
            base.GetObjectData(info, context);
            info.AddValue(nameof(ParallelInteraction), ParallelInteraction);
        }

        #region '_WindowsFormsInteractionParameters' Members

        /// <summary>
        /// See <see cref="_WindowsFormsInteractionParameters.DisplayString"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _WindowsFormsInteractionParameters.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// See <see cref="_WindowsFormsInteractionParameters.StandardName"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _WindowsFormsInteractionParameters.StandardName
        {
            // Forwards to the explicit _Parameters implementation so that both COM interfaces
            // share one StandardName value.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// See <see cref="Parameters.Equals(BriviNex.BaseLib.Parameters)"/>.
        /// </summary>
        protected bool Equals([NotNull] WindowsFormsInteractionParameters other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Callers have already matched the exact type in Equals(object), so this only compares
            // the base state and the flag.
            return base.Equals(other) && ParallelInteraction == other.ParallelInteraction;
        }

        /// <summary>
        /// See <see cref="Parameters.ReadXmlElement(XmlReader)"/>.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // The base elements are read first; the XmlReader moves forward only, so this order
            // has to match WriteXmlElement.
            base.ReadXmlElement(reader);

            // When the element is missing, DefaultParallelInteraction is used, which pairs with
            // the writer that can leave the element out when the value equals the default.
            ParallelInteraction = reader.ReadElementContentAsBooleanWithDefault(
                "ParallelInteraction", XmlNs, DefaultParallelInteraction);
        }

        /// <summary>
        /// See <see cref="Parameters.WriteXmlElement"/>.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // The base elements are written first, in the same order that ReadXmlElement consumes
            // them.
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsBooleanWithDefault(
                "ParallelInteraction", XmlNs, ParallelInteraction, DefaultParallelInteraction);
        }


        /// <summary>
        /// See <see cref="Parameters.XmlNs"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace comes from this class's data contract, so the reader and writer agree
            // on it whatever the runtime type is.
            get { return ObjectUtilities.DataContractStaticNamespace<WindowsFormsInteractionParameters>(this); }
        }

        /// <summary>
        /// Returns a deep clone of this object.
        /// </summary>
        [NotNull]
        private WindowsFormsInteractionParameters DeepClone()
        {
            return new WindowsFormsInteractionParameters(this);
        }

        /// <summary>
        /// See <see cref="_WindowsFormsInteractionParameters.GetType"/>.
        /// </summary>
        Type _WindowsFormsInteractionParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
