using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using JetBrains.Annotations;
using InvalidEnumArgumentException = System.ComponentModel.InvalidEnumArgumentException;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer
{
    // ReSharper disable RedundantExtendsListEntry
    /// <summary>
    /// Contains parameters for OPC-A&amp;E Optimizer plug-in.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (ComTypes._AEOptimizerPluginParameters))]
    [Serializable]
    [ComVisible(true)]
    // ReSharper restore RedundantExtendsListEntry
    [Description("Contains parameters for OPC-A&E Optimizer plug-in.")]
    [Designable]
    [DisplayName("OPC-A&E Optimizer Plug-in Parameters")]
    [Guid("0EB8A7D3-006D-4A53-B903-250231A72299")]
    [InheritTesters(false)]
    [Instances(typeof (AEOptimizerPluginParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public sealed class AEOptimizerPluginParameters : Parameters, ComTypes._AEOptimizerPluginParameters
    {
        /// <summary>
        /// Constructs a new instance of this class initialized to default values.
        /// </summary>

        public AEOptimizerPluginParameters()
        {
            // Sets EnableServerDatabase to true; the property initializer already gives true, so
            // Reset must stay in step with [DefaultValue(true)] and the XML default.
            Reset();
        }

        /// <summary>
        /// Constructs a new instance of this class as a copy of provided instance.
        /// </summary>
        /// <param name="optimizerPluginParameters">
        /// The object to make copy of.
        /// </param>

        public AEOptimizerPluginParameters([NotNull] AEOptimizerPluginParameters optimizerPluginParameters)
            : base(
                Always.PassThroughNonNull(optimizerPluginParameters, nameof(optimizerPluginParameters)))
        {
            // Repeats the null check after the base call so the precondition holds in this
            // constructor's own contract, not only in the pass-through argument.
            Always.RequiresNotNull(optimizerPluginParameters, nameof(optimizerPluginParameters));

            // Only this class's own field is copied here; base state is copied by the base copy
            // constructor. A new property added to this class must be copied here too, or copies
            // and clones will lose it.
            EnableServerDatabase = optimizerPluginParameters.EnableServerDatabase;
        }

        private AEOptimizerPluginParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Must read the same key "EnableServerDatabase" that GetObjectData writes; a missing
            // key makes binary deserialization fail instead of falling back to the default.
            EnableServerDatabase = info.GetBoolean("EnableServerDatabase");
        }

        /// <summary>
        /// Gets the default instance of <see cref="AEOptimizerPluginParameters"/> class.
        /// </summary>
        /// <remarks>
        /// Each time the property is obtained, a new instance is returned.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AEOptimizerPluginParameters Default => new AEOptimizerPluginParameters();

        /// <summary>
        /// Gets or sets <b>EnableServerDatabase</b> property.
        /// </summary>
        /// <para>
        /// Determines whether ProgID database is enabled.
        /// </para>
        /// <para><b>Default value:</b> <c>true</c></para>
        [DefaultValue(true)]
        [Description("Determines whether ProgID database is enabled.")]
        [DisplayName("Enable Server Database")]
        [PropertyBehavior(true)]
        public bool EnableServerDatabase { get; set; } = true;

        /// <summary>
        /// Equality operator.
        /// </summary>

        public static bool operator ==([CanBeNull] AEOptimizerPluginParameters first, [CanBeNull] AEOptimizerPluginParameters second)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(first, second))
                return true;

            // If one is null, but not both, consider not to be equal
            if ((first is null) || (second is null))
                return false;

            // Both sides are non-null here, so the typed Equals compares base state and
            // EnableServerDatabase.
            return first.Equals(second);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>

        public static bool operator !=([CanBeNull] AEOptimizerPluginParameters first, [CanBeNull] AEOptimizerPluginParameters second)
        {
            // Defined through == so the two operators can never disagree.
            return !(first == second);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// true if the object is equal to the current object; otherwise, false.
        /// </returns>

        public override bool Equals(object obj)
        {
            // Null is never equal to an instance, so this returns false and does not throw.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so an object of another Parameters type is never
            // equal even if its base state matches.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((AEOptimizerPluginParameters) obj);
        }

        /// <summary>
        /// Determines whether the specified value is equal to the current value.
        /// </summary>
        /// <returns>
        /// true if the specified value is equal to the current value; otherwise, false.
        /// </returns>

        public bool Equals([CanBeNull] AEOptimizerPluginParameters other)
        {
            // Reached directly only when called with a typed argument; the object overload has
            // already filtered null, same reference and type.
            if (other is null)
                return false;

            // Base state is compared first; two instances are equal only if both base equality and
            // EnableServerDatabase agree.
            return base.Equals(other) &&
                (other.EnableServerDatabase == EnableServerDatabase);
        }

        /// <summary>
        /// Gets the hash code of this instance.
        /// </summary>

        public override int GetHashCode()
        {
            // The trailing XOR with 0 changes nothing. Any field added to Equals must also be
            // mixed in here so equal objects keep equal hashes.
            return base.GetHashCode() ^ EnableServerDatabase.GetHashCode() ^ 0;
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>

        public override string ToString()
        {
            // Also feeds the COM DisplayString, so changing this text changes what COM clients
            // display.
            return "DA Optimizer Parameters";
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public override object Clone()
        {
            // Clone returns a new instance made by the copy constructor, never this same object.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The object to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination context of the serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info would fail in the base call below, so it is rejected here first.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key must match the one the deserialization constructor reads.
            info.AddValue("EnableServerDatabase", EnableServerDatabase);
        }

        #endregion

        #region ComTypes._AEOptimizerPluginParameters Members

        /// <summary>
        /// Gets a string suitable for displaying to the user.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEOptimizerPluginParameters.DisplayString => ToString();

        /// <summary>
        /// Gets or sets the value of the <b>StandardName</b> key.
        /// <para>The default is <see langword="null"/>.</para>
        /// </summary>
        /// <remarks>
        /// This is a shortcut for <c>StandardParameters["StandardName"]</c>.
        /// </remarks>
        /// <seealso cref="StandardNames">Predefined Standard Names of Plug-ins</seealso>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._AEOptimizerPluginParameters.StandardName
        {
            // Forwards to the base _Parameters COM interface so both interfaces share one
            // StandardName value.
            get => ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName;
            set => ((BriviNex.BaseLib.ComTypes._Parameters) this).StandardName = value;
        }
        #endregion

        #region XmlSerialization Members

        /// <summary>
        /// Reads the element contents from an <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> to read from.
        /// </param>

        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element reads as true, matching the write side, which can leave out a
            // value equal to the default.
            EnableServerDatabase = reader.ReadElementContentAsBooleanWithDefault("EnableServerDatabase", this.XmlNs, true);
        }

        /// <summary>
        /// Writes the element contents to an <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> to write to.
        /// </param>

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The last argument is the default true, which must match ReadXmlElement and
            // [DefaultValue] so output read back returns the same value.
            writer.WriteElementStringAsBooleanWithDefault("EnableServerDatabase", this.XmlNs, EnableServerDatabase, true);
        }

        #endregion

        // ReSharper disable once ReturnTypeCanBeEnumerable.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<AEOptimizerPluginParameters>(this);

        // Deep only to the extent the copy constructor copies; here that is one bool plus base
        // state.
        [NotNull]
        private AEOptimizerPluginParameters DeepClone()
        {
            return new AEOptimizerPluginParameters(this);
        }

        private void Reset()
        {
            // Must stay in step with the property initializer and [DefaultValue(true)], which the
            // default-value testers check.
            this.EnableServerDatabase = true;
        }

        #region ComTypes._AEOptimizerPluginParameters Members

        // Explicit so COM callers can get the runtime Type; a plain call gives the same result as
        // object.GetType.
        Type ComTypes._AEOptimizerPluginParameters.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
