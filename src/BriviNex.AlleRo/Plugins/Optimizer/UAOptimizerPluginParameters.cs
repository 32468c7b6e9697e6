/*
 * Holds the one setting of the OPC-UA Optimizer plug-in, EnableRequestMerging, on top of the
 * inherited Parameters state. It carries that setting through copying, cloning, equality, binary
 * serialization and XML persistence. Each path handles the base state first and then the flag, so
 * the serialization constructor and ReadXmlElement must mirror GetObjectData and WriteXmlElement
 * in key names and order. The default constructor and Reset set the flag to true, the same value
 * used as the XML default and in the DefaultValue attribute. An explicit COM interface exposes the
 * display string, the standard name and the runtime type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Plugins.Optimizer.ComTypes;

namespace BriviNex.EasyOpc.UA.Plugins.Optimizer
{
    /// <summary>
    /// Contains parameters for OPC-UA Optimizer plug-in.
    /// </summary>
    [Description("Contains parameters for OPC-UA Optimizer plug-in.")]
    [Designable]
    [DisplayName("OPC-UA Optimizer Plug-in Parameters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // .NET serialization
    [Serializable]
    // COM programming
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAOptimizerPluginParameters))]
    [Guid("8C6F95B5-0430-409A-885E-C2885F597C93")]
    [ComVisible(true)]
    // Testing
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
    [Instances(typeof(UAOptimizerPluginParameters))]
    [InheritTesters(false)]
    public sealed class UAOptimizerPluginParameters : Parameters, _UAOptimizerPluginParameters
    {
        #region Construction

        // Creates the default parameter set; after Reset, EnableRequestMerging is true, the same
        // state that Default returns.
        public UAOptimizerPluginParameters()
        {
            // Sets EnableRequestMerging to true, matching the property initializer, the
            // DefaultValue attribute and the XML default.
            Reset();
        }

        // Copy constructor, also used by DeepClone: the base constructor copies the inherited
        // state, then the body copies this class's one property.
        public UAOptimizerPluginParameters(
            [NotNull] UAOptimizerPluginParameters optimizerPluginParameters)
            : base(Always.PassThroughNonNull(optimizerPluginParameters, nameof(optimizerPluginParameters)))
        {
            // The argument was already checked in the base call; this check is repeated in the
            // body before the source's property is read.
            Always.RequiresNotNull(optimizerPluginParameters, nameof(optimizerPluginParameters));

            // Only state this class adds, so copying this one value completes the copy.
            EnableRequestMerging = optimizerPluginParameters.EnableRequestMerging;
        }

        // For serialization
        private UAOptimizerPluginParameters(
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key must match the one written in GetObjectData; GetBoolean throws a
            // SerializationException if the entry is missing, since no default applies on this
            // path.
            EnableRequestMerging = info.GetBoolean("EnableRequestMerging");
        }

        #endregion

        #region Default constants

        // Returns a new instance on every access, so a caller may change it without affecting
        // other users of Default.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAOptimizerPluginParameters Default => new UAOptimizerPluginParameters();

        #endregion

        #region Public properties

        /// <summary>
        /// Determines whether request merging is enabled.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(true)]
        [DisplayName("Enable Request Merging")]
        [Description("Determines whether request merging is enabled.")]
        public bool EnableRequestMerging { get; set; } = true;

        #endregion

        #region Equality

        // The reference check covers both the same object and two nulls; a single null is unequal;
        // otherwise the typed Equals compares content.
        public static bool operator ==([CanBeNull] UAOptimizerPluginParameters first,
            [CanBeNull] UAOptimizerPluginParameters second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (ReferenceEquals(first, null))
                return false;
            if (ReferenceEquals(second, null))
                return false;

            return first.Equals(second);
        }

        public static bool operator !=([CanBeNull] UAOptimizerPluginParameters first,
            [CanBeNull] UAOptimizerPluginParameters second)
        {
            return (!(first == second));
        }

        // Entry point for object-based callers such as collections; after the null, identity and
        // type checks, it defers to the typed overload.
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because the class is sealed, only UAOptimizerPluginParameters instances pass this
            // check, so the cast below cannot fail.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAOptimizerPluginParameters) obj);
        }

        // Equal when the inherited state is equal and EnableRequestMerging matches; for example,
        // Default compared with a copy whose flag is false gives false.
        public bool Equals(
            [CanBeNull] UAOptimizerPluginParameters? other)
        {
            // If other null, then false
            if (ReferenceEquals(other, null))
                return false;

            // First compare using base class implementation.
            return
                base.Equals(other)
                && other.EnableRequestMerging == EnableRequestMerging;
        }

        public override int GetHashCode()
        {
            // Hashes only the base state: objects equal under Equals have equal base state, so
            // their hashes agree, while objects differing only in the flag share a hash.
            return base.GetHashCode();
        }

        #endregion

        #region Others

        public override string ToString()
        {
            // Fixed text regardless of the flag value; the COM DisplayString returns the same
            // text.
            return "UA Optimizer Parameters";
        }

        #endregion

        #region ICloneable interface

        public override object Clone()
        {
            // Returns a separate instance made by the copy constructor.
            return DeepClone();
        }

        #endregion

        #region COM-visible surface

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAOptimizerPluginParameters.DisplayString => ToString();

        // Explicit COM member that forwards to the inherited StandardName; IgnoreDataMember keeps
        // this alias out of data contract serialization.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string? _UAOptimizerPluginParameters.StandardName
        {
            set => StandardName = value;
            get => StandardName;
        }

        #endregion

        #region ISerializable implementation

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call, which also writes into info.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // Written after the base entries, under the key that the serialization constructor
            // reads.
            info.AddValue("EnableRequestMerging", EnableRequestMerging);
        }

        #endregion

        #region Xml persistence

        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements come first because XmlReader moves forward only and WriteXmlElement
            // writes in the same order.
            base.ReadXmlElement(reader);
            // True is passed as the default, matching DefaultValue(true), Reset and the default
            // given to the writer.
            EnableRequestMerging = reader.ReadElementContentAsBooleanWithDefault("EnableRequestMerging", XmlNs, true);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Passes true as the default, the same value the reader uses, so both sides agree.
            writer.WriteElementStringAsBooleanWithDefault("EnableRequestMerging", XmlNs, EnableRequestMerging, true);
        }

        // Namespace shared by the read and write of the EnableRequestMerging element, obtained
        // from this object through ObjectUtilities.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Internal implementation

        [NotNull]
        private UAOptimizerPluginParameters DeepClone()
        {
            // The copy constructor produces a new instance with the same base state and flag.
            return new UAOptimizerPluginParameters(this);
        }

        // Holds no checks.
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void Reset()
        {
            EnableRequestMerging = true;
        }

        // Explicit interface member that returns the runtime type, which for this sealed class is
        // always UAOptimizerPluginParameters.
        Type _UAOptimizerPluginParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
