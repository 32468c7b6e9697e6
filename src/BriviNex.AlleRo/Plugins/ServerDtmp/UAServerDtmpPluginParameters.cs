/*
 * Extends the inherited DTMP parameter set with a client selector for the plug-in and keeps that
 * selector non-null through every constructor, setter and deserialization path. The default
 * constructor and Reset install DefaultClientSelector, a fresh object built on each access. The
 * constructor taking plain UAServerDtmpParameters copies the base settings and then resets the
 * selector, while the copy constructor builds a new selector from the source's selector. Binary
 * serialization stores the selector under "ClientSelector", and XML persistence handles it after
 * the base elements, with DefaultClientSelector as the default value. Equality, hashing and
 * cloning combine the base state with the selector.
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
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Plugins.ServerDtmp.ComTypes;

namespace BriviNex.EasyOpc.UA.Plugins.ServerDtmp
{
    /// <summary>
    /// Contains parameters for OPC UA Server DTMP (Data Type Model Provider) plug-in.
    /// </summary>
    [Description("Contains parameters for OPC UA Server DTMP (Data Type Model Provider) plug-in.")]
    [Designable]
    [DisplayName("OPC-UA Server DTMP Plug-in Parameters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // .NET serialization
    [Serializable]
    // COM programming
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAServerDtmpPluginParameters))]
    [Guid("C3ACE5A6-0AAB-4608-816F-773746386D42")]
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
    [Instances(typeof(UAServerDtmpPluginParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Plugins.ServerDtmp.UAServerDtmpPluginParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    public sealed class UAServerDtmpPluginParameters : UAServerDtmpParameters, _UAServerDtmpPluginParameters
    {
        // Backing store for ClientSelector. Every constructor assigns it, either directly or
        // through Reset and the setter.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]private EasyUAClientSelector _clientSelector;

        #region Construction

        // Default parameters: after Reset, the selector is a new DefaultClientSelector instance.
        public UAServerDtmpPluginParameters()
        {
            Reset();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAServerDtmpPluginParameters(
            [NotNull] UAServerDtmpParameters serverDtmpParameters
        )
            : base(Always.PassThroughNonNull(serverDtmpParameters, nameof(serverDtmpParameters)))
        {
            // The argument was already checked in the base call; this repeats the check in the
            // constructor body.
            Always.RequiresNotNull(serverDtmpParameters, nameof(serverDtmpParameters));
            // The source type carries no selector, so Reset gives this instance the default one
            // after the base state is copied.
            Reset();
        }

        // Copy constructor, also used by DeepClone: the base constructor copies the inherited DTMP
        // state, and the body then handles the selector.
        public UAServerDtmpPluginParameters(
            [NotNull] UAServerDtmpPluginParameters serverDtmpPluginParameters)
            : base(Always.PassThroughNonNull(serverDtmpPluginParameters, nameof(serverDtmpPluginParameters)))
        {
            Always.RequiresNotNull(serverDtmpPluginParameters, nameof(serverDtmpPluginParameters));

            // Builds a new selector from the source's selector, so the two parameter objects do
            // not hold the same selector object.
            _clientSelector = new EasyUAClientSelector(serverDtmpPluginParameters.ClientSelector);
        }

        // For serialization
        private UAServerDtmpPluginParameters(
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the selector that GetObjectData stored under the same key, after the base
            // constructor has read the inherited entries.
            _clientSelector = info.GetObjectNotNull<EasyUAClientSelector>("ClientSelector");
        }

        #endregion

        #region Default constants

        // Returns a new instance on every access, so a caller may change it without affecting
        // other users of Default.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAServerDtmpPluginParameters Default => new UAServerDtmpPluginParameters();

        // Builds a new selector from fixed arguments on every access, so Reset and the XML default
        // never share one selector object between instances.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyUAClientSelector DefaultClientSelector =>
            new EasyUAClientSelector(new EasyUAClientInstanceParameters(false), true, string.Empty,
                new EasyUAClientAdaptableParameters());

        #endregion

        #region Public properties

        /// <summary>
        /// Client selector. Only effective if the plug-in host does not specify its own client object.
        /// </summary>
        [DisplayName("Client Selector")]
        [Category("Plug-in")]
        [Description("Client selector. Only effective if the plug-in host does not specify its own client object.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyUAClientSelector ClientSelector
        {
            [Pure] get => _clientSelector;
            set
            {
                // Null is refused, as the InvalidValue attribute also declares; GetHashCode and
                // equality rely on a non-null selector.
                Always.RequiresNotNull(value, nameof(value));
                _clientSelector = value;
            }
        }

        #endregion

        #region Equality

        // The reference check covers both the same object and two nulls; a single null is unequal;
        // otherwise the typed Equals compares content.
        public static bool operator ==([CanBeNull] UAServerDtmpPluginParameters first,
            [CanBeNull] UAServerDtmpPluginParameters second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (ReferenceEquals(first, null))
                return false;
            if (ReferenceEquals(second, null))
                return false;

            return first.Equals(second);
        }

        public static bool operator !=([CanBeNull] UAServerDtmpPluginParameters first,
            [CanBeNull] UAServerDtmpPluginParameters second)
        {
            return (!(first == second));
        }

        // Entry point for object-based callers; after the null, identity and type checks, it
        // defers to the typed overload.
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because the class is sealed, only UAServerDtmpPluginParameters instances pass this
            // check, so the cast below cannot fail.
            if (obj.GetType() != GetType()) return false;
            return Equals((UAServerDtmpPluginParameters) obj);
        }

        // Equal when the inherited DTMP state is equal and the two selectors compare equal under
        // EasyUAClientSelector's == operator.
        public bool Equals(
            [CanBeNull] UAServerDtmpPluginParameters? other)
        {
            // If other null, then false
            if (ReferenceEquals(other, null))
                return false;

            // First compare using base class implementation.
            return
                base.Equals(other)
                && other.ClientSelector == ClientSelector;
        }

        public override int GetHashCode()
        {
            // XORs the base hash with the selector hash; the selector is non-null under the setter
            // rule, so this call is not made on null.
            return base.GetHashCode() ^ ClientSelector.GetHashCode();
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
        string _UAServerDtmpPluginParameters.DisplayString => ToString();

        // Explicit COM member that forwards to the inherited StandardName; IgnoreDataMember keeps
        // this alias out of data contract serialization.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string? _UAServerDtmpPluginParameters.StandardName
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
            // Stored after the base entries, under the key that the serialization constructor
            // reads.
            info.AddValue("ClientSelector", ClientSelector);
        }

        #endregion

        #region Xml persistence

        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements come first because XmlReader moves forward only and WriteXmlElement
            // writes in the same order.
            base.ReadXmlElement(reader);
            // Assigns through the setter, so a null result is refused; DefaultClientSelector is
            // passed as the default, matching WriteXmlElement.
            ClientSelector =
                reader.DeserializeWithDefault("ClientSelector", XmlNs, DefaultClientSelector);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Uses the same DefaultClientSelector default that ReadXmlElement uses, so both sides
            // agree.
            writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, DefaultClientSelector);
        }

        // Namespace shared by the read and write of the ClientSelector element, obtained from this
        // object through ObjectUtilities.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Internal implementation

        [NotNull]
        private UAServerDtmpPluginParameters DeepClone()
        {
            return new UAServerDtmpPluginParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // Shared by two constructors; it assigns through the setter, so the non-null rule also
        // holds on this path.
        private void Reset()
        {
            ClientSelector = DefaultClientSelector;
        }

        // Found by name under the System.ComponentModel Reset convention, letting designers and
        // property grids restore the default selector.
        private void ResetClientSelector()
        {
            ClientSelector = DefaultClientSelector;
        }

        // Found by name under the System.ComponentModel ShouldSerialize convention; reports
        // whether the selector differs from a freshly built default under the == operator.
        private bool ShouldSerializeClientSelector()
        {
            return (ClientSelector != DefaultClientSelector);
        }

        // Explicit interface member that returns the runtime type, which for this sealed class is
        // always UAServerDtmpPluginParameters.
        Type _UAServerDtmpPluginParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
