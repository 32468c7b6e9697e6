/*
 * Holds three optional parts of what a browse returned, a host, an OPC-UA application and a node,
 * and treats them as one value. Equality and the hash code are both built from those three parts.
 * The binary path writes them in GetObjectData and reads them back in the private serialization
 * constructor under the same keys. The XML path writes them in WriteXmlElement and reads them in
 * ReadXmlElement in a matching order. The copy constructor copies each part instead of sharing it,
 * and COM clients reach the object only through the explicit interface members.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.Forms.Browsing
// ReSharper restore CheckNamespace

{

/// <summary>
/// Contains an OPC-UA user browse element, i.a. all available information obtained about a node.
/// </summary>
[Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UABrowseNodeElement))]
[System.Runtime.InteropServices.ComVisible(true)]
[Description("Contains an OPC-UA user browse element, i.a. all available information obtained about a node.")]
[BriviNex.BaseLib.Annotations.Designable]
[BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcUA")]
[System.Runtime.InteropServices.Guid("2BFC252D-7EE7-46D7-98C3-14F0690D48C8")]
[Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(UABrowseNodeElement))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UABrowseNodeElement: Info, ComTypes._UABrowseNodeElement
{

    // Chains to the three-argument constructor, so a default instance has all three parts null.
    public UABrowseNodeElement() : this(hostElement: null, applicationElement: null, nodeElement: null)
    {
    }

    // Any part may be null, and each argument is stored as given.
    public UABrowseNodeElement(
        [CanBeNull] BriviNex.BaseLib.Network.HostElement hostElement,
        [CanBeNull] BriviNex.EasyOpc.UA.Discovery.UAApplicationElement applicationElement,
        [CanBeNull] BriviNex.EasyOpc.UA.AddressSpace.UANodeElement nodeElement)
    {
        // These are plain reference assignments, so the new instance shares the three objects with
        // the caller; use the copy constructor to get independent parts.
        this.HostElement = hostElement;
        this.ApplicationElement = applicationElement;
        this.NodeElement = nodeElement;
    }

    // Builds each part with that part type's own copy constructor, so later edits to the source's
    // parts don't reach this copy; a null part stays null.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public UABrowseNodeElement([NotNull] UABrowseNodeElement browseNodeElement) : this(
        browseNodeElement.HostElement == null ?
            null :
            new BriviNex.BaseLib.Network.HostElement(browseNodeElement.HostElement),
        browseNodeElement.ApplicationElement == null ?
            null :
            new BriviNex.EasyOpc.UA.Discovery.UAApplicationElement(browseNodeElement.ApplicationElement),
        browseNodeElement.NodeElement == null ?
            null :
            new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement(browseNodeElement.NodeElement))
    {
        ContractUtils.RequiresNotNull(browseNodeElement, "browseNodeElement");
    }

    // Binary deserialization constructor, paired with GetObjectData; it is private because only
    // the serialization formatter calls it.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private UABrowseNodeElement([NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
        // The base constructor runs first and restores the inherited state from the same info.
        ContractUtils.RequiresNotNull(info, "info");
        // The key strings here must match those written in GetObjectData exactly, or GetValue
        // fails to find the entry.
        this.HostElement = (BriviNex.BaseLib.Network.HostElement)info.GetValue(
            "HostElement", typeof(BriviNex.BaseLib.Network.HostElement));
        this.ApplicationElement = (BriviNex.EasyOpc.UA.Discovery.UAApplicationElement)info.GetValue(
            "ApplicationElement", typeof(BriviNex.EasyOpc.UA.Discovery.UAApplicationElement));
        this.NodeElement = (BriviNex.EasyOpc.UA.AddressSpace.UANodeElement)info.GetValue(
            "NodeElement", typeof(BriviNex.EasyOpc.UA.AddressSpace.UANodeElement));
    }

#region Public Static Properties

    [NotNull]
    public static UABrowseNodeElement Default
    {
        get { ContractUtils.EnsuresNotNullResult<UABrowseNodeElement>(); return default(UABrowseNodeElement); }
    }

#endregion Public Static Properties

#region Public Static Operators

    // Static object.Equals returns true when both are null and false when only one is, and
    // otherwise calls the overridden Equals(object).
    public static bool operator ==([CanBeNull] UABrowseNodeElement left, [CanBeNull] UABrowseNodeElement right)
    {
        return Equals(left, right);
    }

    // Always the negation of ==, so the two operators can't disagree.
    public static bool operator !=([CanBeNull] UABrowseNodeElement left, [CanBeNull] UABrowseNodeElement right)
    {
        return !Equals(left, right);
    }

#endregion Public Static Operators

#region Public Instance Propeties

    // RefreshProperties.All makes a property grid re-read every property after this one changes.
    [DefaultValue(null)]
    [Description("Information about the OPC-UA server selected in the dialog box.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Discovery.UAApplicationElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(BriviNex.EasyOpc.UA.Discovery.UAApplicationElement))]
    public BriviNex.EasyOpc.UA.Discovery.UAApplicationElement ApplicationElement { [Pure] get; set; }

    [DefaultValue(null)]
    [Description("Contains information gathered about a host (computer).")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues("BriviNex.BaseLibFactory.Network.HostElementInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(BriviNex.BaseLib.Network.HostElement))]
    public BriviNex.BaseLib.Network.HostElement HostElement { [Pure] get; set; }

    // The new modifier hides an inherited NodeElement member of Info, so code that holds this
    // object typed as Info sees the base member, not this property.
    [DefaultValue(null)]
    [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(null)]
    [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(BriviNex.EasyOpc.UA.AddressSpace.UANodeElement))]
    public new BriviNex.EasyOpc.UA.AddressSpace.UANodeElement NodeElement { [Pure] get; set; }

#endregion Public Instance Propeties

#region Public Instance Methods

    public override bool Equals(object obj)
    {
        // A null argument is never equal to an existing instance.
        if (obj == null) { return false; }

        // Same reference is a fast path that skips comparing the parts.
        if (ReferenceEquals(this, obj)) { return true; }

        // An object of any other runtime type is unequal, even one that has the same three parts.
        if (obj.GetType() != this.GetType()) { return false; }

        return Equals((UABrowseNodeElement) obj);
    }

    // Typed overload that does the real comparison; Equals(object) and both operators end here.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] UABrowseNodeElement other)
    {
        // The object cast forces a reference comparison, which bypasses the overloaded ==
        // operator.
        if ((object)other == null) { return false; }

        // Static object.Equals makes a null part equal only to a null part, and otherwise uses
        // that part's own Equals; any change here must be matched in GetHashCode.
        return
            Equals(this.ApplicationElement, other.ApplicationElement) &&
            Equals(this.HostElement, other.HostElement) &&
            Equals(this.NodeElement, other.NodeElement);
    }

    // Combines the same three parts that Equals compares, so equal instances give equal hashes.
    public override int GetHashCode()
    {
        // Unchecked lets the multiplication wrap around instead of throwing when the project is
        // built with overflow checking.
        unchecked
        {
            // A null part adds 0. For example, with hashes 1 and 2 for the application and host
            // and a null node: 1, then 1*397 ^ 2 = 399, then 399*397 ^ 0 = 158403.
            var hashCode = (this.ApplicationElement != null ? this.ApplicationElement.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.HostElement != null ? this.HostElement.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.NodeElement != null ? this.NodeElement.GetHashCode() : 0);
            return hashCode;
        }
    }

#endregion Public Instance Methods

#region Public Instance Methods - CloneableRecord implementation

    // Clone does no copying itself; all cloning behaviour lives in the private DeepClone.
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public override object Clone()
    {
        return DeepClone();
    }

#endregion Public Instance Methods - CloneableRecord implementation

#region Public Instance methods - overrides of Info

    // Binary serialization writer, paired with the private constructor that takes
    // SerializationInfo.
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [System.Security.SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
        BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");
        // The base data is written before this type's own keys, matching the read order in the
        // deserialization constructor.
        base.GetObjectData(info, context);
        // The key names must stay identical to those read in the serialization constructor;
        // renaming a key on one side only breaks round-tripping.
        info.AddValue("HostElement", HostElement);
        info.AddValue("ApplicationElement", ApplicationElement);
        info.AddValue("NodeElement", NodeElement);
    }

#endregion Public Instance methods - overrides of Info

#region Private COM-visible Instance Methods

    // This is an explicit interface implementation, so DisplayString is reachable only through the
    // COM interface; it returns the same text as ToString.
    string BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes._UABrowseNodeElement.DisplayString
    {
        get { return ToString(); }
    }

#endregion Private COM-visible Instance Methods

#region Protected Instance Methods

    // Reads the XML elements that WriteXmlElement produces.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        // The base elements are read first, because the reader moves forward through the XML in
        // order.
        base.ReadXmlElement(reader);
        // The parts are read as application, host and node, the same order in which
        // WriteXmlElement writes them.
        this.ApplicationElement = reader.DeserializeIfPresent<BriviNex.EasyOpc.UA.Discovery.UAApplicationElement>(
            "ApplicationElement", XmlNs);
        this.HostElement = reader.DeserializeIfPresent<BriviNex.BaseLib.Network.HostElement>(
            "HostElement", XmlNs);
        this.NodeElement = reader.DeserializeIfPresent<BriviNex.EasyOpc.UA.AddressSpace.UANodeElement>(
            "NodeElement", XmlNs);
    }

    // Writes the XML elements that ReadXmlElement reads back.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // The write order of application, host and node must match the read order in
        // ReadXmlElement; change both together.
        writer.SerializeIfNotNull("ApplicationElement", XmlNs, this.ApplicationElement);
        writer.SerializeIfNotNull("HostElement", XmlNs, this.HostElement);
        writer.SerializeIfNotNull("NodeElement", XmlNs, this.NodeElement);
    }

#endregion Protected Instance Methods

#region Private Instance Properties

    [NotNull]
    private string XmlNs
    {
        get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); }
    }

#endregion Private Instance Properties

#region Private Instance Methods

    // Clone calls this to get its result.
    [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private UABrowseNodeElement DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<UABrowseNodeElement>(); return default(UABrowseNodeElement);
    }

#endregion Private Instance Methods

#region Private COM-visible Instance Methods

    // This is an explicit implementation of the interface's GetType, which forwards to
    // Object.GetType so COM clients get the runtime type.
    Type BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes._UABrowseNodeElement.GetType()
    {
        return base.GetType();
    }

#endregion Private COM-visible Instance Methods
}

}
