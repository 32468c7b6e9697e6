/*
 * Holds three optional pieces of information about a browsed OPC-UA node: a host element, a
 * discovery element and a node element. Equality, hashing, text display, cloning, binary
 * serialization and XML serialization all work over these same three fields, so a new field has to
 * be added to each of them. The copy constructor deep-copies every non-null part, and Clone
 * reaches it through DeepClone. Binary serialization pairs GetObjectData with the private
 * serialization constructor by key name, and XML serialization pairs WriteXmlElement with
 * ReadXmlElement by element order under the namespace from XmlNs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
// ReSharper disable ExceptionNotDocumented

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;

// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    // ExpandableObjectConverter lets a property grid show the three parts as expandable
    // sub-properties, and the ComDefaultInterface and Guid attributes fix the identity that COM
    // clients bind to.
    [Description("Contains an OPC-UA user browse element, i.a. all available information obtained about a node.")]
    [Designable]
    [DisplayName("OPC-UA Browse Node Element")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes._UABrowseNodeElement))]
    [Guid("2BFC252D-7EE7-46D7-98C3-14F0690D48C8")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [GeneratedTestCategory(@"OpcUA")] 
    [InheritTesters(false)]
    [Instances(@"BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UABrowseNodeElement))]
    [Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UABrowseNodeElement : Info, ComTypes._UABrowseNodeElement
    {
        // Backing fields for the three properties; each may be null, and no setter validates or
        // copies what it stores.
        private UADiscoveryElement _discoveryElement;
        private HostElement _hostElement;
        private UANodeElement _nodeElement;



        // Leaves all three parts null, which is also the state returned by Default.
        public UABrowseNodeElement()
            : this(null, null, null)
        {
        }

        // Stores the given references as they are, without copying, so later changes to the passed
        // objects show through this instance.
        public UABrowseNodeElement(
            [CanBeNull] HostElement hostElement, [CanBeNull] UADiscoveryElement discoveryElement,
            [CanBeNull] UANodeElement nodeElement)
        {
            // Assignment goes through the property setters, so any logic added to a setter also
            // runs at construction.
            HostElement = hostElement;
            DiscoveryElement = discoveryElement;
            NodeElement = nodeElement;
        }

        // Copy constructor: the null check on the argument runs inside the first argument
        // expression, before the other two expressions read from it. Each non-null part is copied
        // with that part's own copy constructor, and a null part stays null, so the copy shares no
        // part objects with the source.
        public UABrowseNodeElement([NotNull] UABrowseNodeElement browseNodeElement) : this(
            Always.PassThroughNonNull(browseNodeElement, nameof(browseNodeElement)).HostElement == null
                ? null
                : new HostElement(browseNodeElement.HostElement),
            browseNodeElement.DiscoveryElement == null ? null : new UADiscoveryElement(browseNodeElement.DiscoveryElement),
            browseNodeElement.NodeElement == null ? null : new UANodeElement(browseNodeElement.NodeElement))
        {
        }

        /// <exception cref="ArgumentNullException"><paramref name="info"/> is a <see langword="null"/>.</exception>
        private UABrowseNodeElement(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys must match those written in GetObjectData. The read order differs from the
            // write order, which is harmless because SerializationInfo looks values up by name.
            HostElement = info.GetObject<HostElement>("HostElement");
            DiscoveryElement = info.GetObject<UADiscoveryElement>("DiscoveryElement");
            NodeElement = info.GetObject<UANodeElement>("NodeElement");
        }


    /// <summary>
    /// Default value, serving also as a an example value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UABrowseNodeElement Default
    {
        // Builds a new instance on every access, so a caller that changes the returned value does
        // not affect other callers.
        get { return new UABrowseNodeElement(); }
    }


    // The static object.Equals returns true for the same reference or for two nulls and false when
    // only one side is null; otherwise it calls the overridden Equals below.
    public static bool operator ==(
        [CanBeNull] UABrowseNodeElement left, [CanBeNull] UABrowseNodeElement right)
    {
        return Equals(left, right);
    }

    public static bool operator !=(
        [CanBeNull] UABrowseNodeElement left, [CanBeNull] UABrowseNodeElement right)
    {
        // Defined as the exact negation of ==, so the two operators cannot disagree.
        return !Equals(left, right);
    }

    // RefreshProperties.All makes a property grid refresh every property when this one changes,
    // which keeps the ToString-based display current.
    [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Information about the OPC-UA server selected in the dialog box.")]
        [DisplayName(@"Discovery Element")]
        [ValidValues(typeof(UADiscoveryElement))]
        [ValidValues(@"BriviNex.EasyOpcFactory.UA.Discovery.UADiscoveryElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        public UADiscoveryElement DiscoveryElement
        {
            [Pure]
            get { return _discoveryElement; }
            // Any UADiscoveryElement or null is accepted as is.
            set { _discoveryElement = value; }
        }

        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Contains information gathered about a host (computer).")]
        [DisplayName(@"Host Element")]
        [ValidValues(typeof(HostElement))]
        [ValidValues(@"BriviNex.BaseLibFactory.Network.HostElementInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        public HostElement HostElement
        {
            [Pure]
            get { return _hostElement; }
            // Any HostElement or null is accepted as is.
            set { _hostElement = value; }
        }

        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
        [DisplayName(@"Node Element")]
        [ValidValues(typeof(UANodeElement))]
        [ValidValues(@"BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValue(null)]
        [PropertyBehavior(true)]
        public UANodeElement NodeElement
        {
            [Pure]
            get { return _nodeElement; }
            // Any UANodeElement or null is accepted as is.
            set { _nodeElement = value; }
        }

        public override bool Equals(object obj)
        {
            if(obj is null)
                return false;
            if(ReferenceEquals(this, obj))
                return true;
            // The exact runtime type comparison means that only another UABrowseNodeElement can
            // compare equal.
            if(obj.GetType() != GetType())
                return false;
            return Equals((UABrowseNodeElement)obj);
        }

        public bool Equals([CanBeNull] UABrowseNodeElement other)
        {
            if(other is null)
                return false;
            // Compares the parts with the static object.Equals, so two null parts count as equal
            // and a null part never equals a non-null one.
            return Equals(DiscoveryElement, other.DiscoveryElement) && Equals(HostElement, other.HostElement) && Equals(NodeElement, other.NodeElement);
        }

        public override int GetHashCode()
        {
            // Combines the part hashes with the multiplier 397, and a null part contributes 0, so
            // an instance with all parts null hashes to 0. It uses the same three parts as Equals,
            // which keeps equal instances on equal hash codes.
            return (((DiscoveryElement?.GetHashCode() ?? 0) * 397) ^ (HostElement?.GetHashCode() ?? 0)) * 397 ^ (NodeElement?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            // Lists only which parts are present, never their contents. With a host and a node
            // set, the result is the base text followed by ": Host, Node"; with no parts set it
            // ends in ": ".
            var volatileParts = new List<string>();
            if(HostElement != null)
                volatileParts.Add(@"Host");
            if(DiscoveryElement != null)
                volatileParts.Add(@"Discovery");
            if(NodeElement != null)
                volatileParts.Add(@"Node");
            return base.ToString() + ": " + string.Join(@", ", volatileParts);
        }

        public override object Clone()
        {
            // Clone therefore returns a deep copy made by the copy constructor rather than a
            // memberwise copy.
            return DeepClone();
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejects a null info before the base class writes its own data.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These key names are the contract with the private serialization constructor.
            info.AddValue("HostElement", HostElement);
            info.AddValue("DiscoveryElement", DiscoveryElement);
            info.AddValue("NodeElement", NodeElement);
        }

        #region Explicit interface implementations

        // Gives COM clients the same text that ToString produces.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // Explicit call on interface is required, see http://support.microsoft.com/kb/328269.
        string ComTypes._UABrowseNodeElement.DisplayString => ToString();

        #endregion

        #region XML serialization
        // ReSharper disable UnusedParameter.Local

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The base class content is read first, then the parts in the same order that
            // WriteXmlElement writes them, because an XmlReader moves forward only.
            base.ReadXmlElement(reader);
            DiscoveryElement = reader.DeserializeIfPresent<UADiscoveryElement>("DiscoveryElement", XmlNs);
            HostElement = reader.DeserializeIfPresent<HostElement>("HostElement", XmlNs);
            NodeElement = reader.DeserializeIfPresent<UANodeElement>("NodeElement", XmlNs);
        }

        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // A null part is not written at all, and the reader handles its absence through
            // DeserializeIfPresent.
            writer.SerializeIfNotNull("DiscoveryElement", XmlNs, DiscoveryElement);
            writer.SerializeIfNotNull("HostElement", XmlNs, HostElement);
            writer.SerializeIfNotNull("NodeElement", XmlNs, NodeElement);
        }

        // ReSharper restore UnusedParameter.Local
        #endregion

        /// <summary>
        ///   The namespace to be used with XML, in the <see cref="ReadXmlElement" /> and <see cref="WriteXmlElement" />
        /// methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Takes the namespace from the type's data contract, so reading and writing use the
            // same XML namespace.
            get { return ObjectUtilities.DataContractStaticNamespace<UABrowseNodeElement>(this); }
        }

        [NotNull]
        private UABrowseNodeElement DeepClone()
        {
            // Goes through the copy constructor, which copies each non-null part.
            return new UABrowseNodeElement(this);
        }

        #region Explicit interface implementations

        // Gives COM clients the type through a member of the COM interface. GetType is not
        // virtual, so base.GetType() still returns the runtime type, UABrowseNodeElement.
        Type ComTypes._UABrowseNodeElement.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
