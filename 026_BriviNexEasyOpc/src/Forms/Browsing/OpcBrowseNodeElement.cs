using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using ComDataMemberAttribute = System.Runtime.InteropServices.DispIdAttribute;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Interoperability;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Windows;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;


#pragma warning disable 618

namespace BriviNex.EasyOpc.Forms.Browsing
{
////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contains an OPC "Classic" user browse element,
/// i.a. all available information obtained about a node.
/// </summary>
////////////////////////////////////////////////////////////////////////
[Serializable]
[CLSCompliant(true)]
[DesignableAttribute]
[GeneratedTestCategory("OpcClassic")]
[Guid("5C0D47E7-60F9-4E2B-8714-9D1BC9E656D8")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_OpcBrowseNodeElement))]
[ComVisible(true)]
[Description("Contains an OPC \"Classic\" user browse element, i.a. all available information obtained about a node.")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[KnownType(typeof(AEAttributeElement))]
[KnownType(typeof(AECategoryElement))]
[KnownType(typeof(AEConditionElement))]
[KnownType(typeof(AENodeElement))]
[KnownType(typeof(AESubconditionElement))]
[KnownType(typeof(ComputerElement))]
[KnownType(typeof(DANodeElement))]
[KnownType(typeof(DAPropertyElement))]
[KnownType(typeof(ServerElement))]
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[InstancesAttribute(typeof(OpcBrowseNodeElement))]
[InstancesAttribute("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseNodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class OpcBrowseNodeElement : Info, _OpcBrowseNodeElement
{
    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="OpcBrowseNodeElement"/> class.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////
    public OpcBrowseNodeElement()
        : this(null, null, null, null, null, null, null, null, null)
    {
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="OpcBrowseNodeElement"/> class with
    /// specified information.
    /// </summary>
    /// <param name="computerElement">
    /// Computer on which the server or node is present, or <see langword="null"/>
    /// (Nothing in Visual Basic) if the browse node element does not relate directly
    /// to a specific server type. This is an output-only member that does not need
    /// to be initialized and should normally be left <see langword="null"/>.
    /// </param>
    /// <param name="serverElement">
    /// Server or node on the computer.
    /// Use <see langword="null"/> (Nothing in Visual Basic) if the browse node element
    /// does not relate to a specific server.
    /// </param>
    /// <param name="daNodeElement">
    /// Data access node element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Data Access server node.
    /// </param>
    /// <param name="daPropertyElement">
    /// Data access property element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Data Access server node property.
    /// </param>
    /// <param name="aeCategoryElement">
    /// Alarms and Events category element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event category.
    /// </param>
    /// <param name="aeAttributeElement">
    /// Alarms and Events attribute element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event attribute.
    /// </param>
    /// <param name="aeConditionElement">
    /// Alarms and Events condition element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event category condition.
    /// </param>
    /// <param name="aeSubconditionElement">
    /// Alarms and Events subcondition element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event category subcondition.
    /// </param>
    /// <param name="aeNodeElement">
    /// Alarms and Events node element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server node.
    /// </param>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "ae")]
    public OpcBrowseNodeElement([CanBeNull] ComputerElement computerElement, [CanBeNull] ServerElement serverElement,
        [CanBeNull] DANodeElement daNodeElement, [CanBeNull] DAPropertyElement daPropertyElement,
        [CanBeNull] AECategoryElement aeCategoryElement, [CanBeNull] AEAttributeElement aeAttributeElement,
        [CanBeNull] AEConditionElement aeConditionElement, [CanBeNull] AESubconditionElement aeSubconditionElement,
        [CanBeNull] AENodeElement aeNodeElement)
    {
        // Assignment goes through the setters, which store the value as given. No combination of
        // null and non-null members is rejected, so a DA member and an AE member may both be set.
        // The parameterless constructor passes null for all nine.
        ComputerElement = computerElement;
        ServerElement = serverElement;
        DANodeElement = daNodeElement;
        DAPropertyElement = daPropertyElement;
        AECategoryElement = aeCategoryElement;
        AEAttributeElement = aeAttributeElement;
        AEConditionElement = aeConditionElement;
        AESubconditionElement = aeSubconditionElement;
        AENodeElement = aeNodeElement;
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance (copy) of the <see cref="OpcBrowseNodeElement"/> with
    /// the same information as in another instance.
    /// </summary>
    /// <param name="browseNodeElement">
    /// <see cref="OpcBrowseNodeElement"/> instance to copy the information from.
    /// </param>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public OpcBrowseNodeElement([NotNull] OpcBrowseNodeElement browseNodeElement)
        : this(
            (browseNodeElement.ComputerElement == null) ? null : new ComputerElement(browseNodeElement.ComputerElement),
            (browseNodeElement.ServerElement == null) ? null : new ServerElement(browseNodeElement.ServerElement),
            (browseNodeElement.DANodeElement == null) ? null : new DANodeElement(browseNodeElement.DANodeElement),
            (browseNodeElement.DAPropertyElement == null) ? null : new DAPropertyElement(browseNodeElement.DAPropertyElement),
            (browseNodeElement.AECategoryElement == null) ? null : new AECategoryElement(browseNodeElement.AECategoryElement),
            (browseNodeElement.AEAttributeElement == null) ? null : new AEAttributeElement(browseNodeElement.AEAttributeElement),
            (browseNodeElement.AEConditionElement == null) ? null : new AEConditionElement(browseNodeElement.AEConditionElement),
            (browseNodeElement.AESubconditionElement == null) ? null : new AESubconditionElement(browseNodeElement.AESubconditionElement),
            (browseNodeElement.AENodeElement == null) ? null : new AENodeElement(browseNodeElement.AENodeElement)
            )
    {
        // Each present member was passed through its own type's copy constructor in the chained
        // call. The new instance therefore holds new element objects rather than the source's, and
        // null members stay null.
        ContractUtils.RequiresNotNull(browseNodeElement, "browseNodeElement");
    }



    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="OpcBrowseNodeElement"/> class
    /// from serialized data.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private OpcBrowseNodeElement([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The runtime calls this private constructor to rebuild an instance from a binary stream.
        // Nothing calls it directly, but its signature must stay (SerializationInfo,
        // StreamingContext).
        ContractUtils.RequiresNotNull(info, "info");

        ComputerElement = (ComputerElement)info.GetValue("ComputerElement", typeof(ComputerElement));
        ServerElement = (ServerElement)info.GetValue("ServerElement", typeof(ServerElement));
        DANodeElement = (DANodeElement)info.GetValue("DANodeElement", typeof(DANodeElement));
        DAPropertyElement = (DAPropertyElement)info.GetValue("DAPropertyElement", typeof(DAPropertyElement));
        AECategoryElement = (AECategoryElement)info.GetValue("AECategoryElement", typeof(AECategoryElement));
        AEAttributeElement = (AEAttributeElement)info.GetValue("AEAttributeElement", typeof(AEAttributeElement));
        AEConditionElement = (AEConditionElement)info.GetValue("AEConditionElement", typeof(AEConditionElement));
        AESubconditionElement = (AESubconditionElement)info.GetValue("AESubconditionElement", typeof(AESubconditionElement));
        AENodeElement = (AENodeElement)info.GetValue("AENodeElement", typeof(AENodeElement));
    }



    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the default value of the <see cref="OpcBrowseNodeElement"/> structure.
    /// <para><b>Name:</b> Default</para>
    /// <para><b>Type:</b> <see cref="OpcBrowseNodeElement"/></para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////
    [NotNull]
    public static OpcBrowseNodeElement Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
            return default(OpcBrowseNodeElement);
        }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns whether given <see cref="OpcBrowseNodeElement"/> instances are semantically equal.
    /// </summary>
    /// <param name="left">Left instance.</param>
    /// <param name="right">Right instance.</param>
    /// <returns><see langword="true"/> if instances are semantically equal; otherwise <see langword="false"/>.</returns>
    /// <remarks>
    /// Having <see langword="null"/>s is permitted.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    public static bool operator == ([CanBeNull] OpcBrowseNodeElement left, [CanBeNull] OpcBrowseNodeElement right)
    {
        // object.Equals returns true for two nulls and false when only one side is null. Otherwise
        // it calls the Equals(object) override, so the operator never dereferences a null operand.
        return object.Equals(left, right);
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns whether given <see cref="OpcBrowseNodeElement"/> instances are semantically different.
    /// </summary>
    /// <param name="left">Left instance.</param>
    /// <param name="right">Right instance.</param>
    /// <returns><see langword="true"/> if instances are semantically different; otherwise <see langword="false"/>.</returns>
    /// <remarks>
    /// Having <see langword="null"/>s is permitted.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    public static bool operator != ([CanBeNull] OpcBrowseNodeElement left, [CanBeNull] OpcBrowseNodeElement right)
    {
        // Kept as the exact negation of == so the two operators cannot disagree.
        return !object.Equals(left, right);
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the computer on which the server or node is present, or <see langword="null"/>
    /// (Nothing in Visual Basic) if the browse node element does not relate directly to a specific server type.
    /// This is an output-only member that does not need to be initialized and should normally be left <see langword="null"/>.
    /// <para><b>Name:</b> ComputerElement</para>
    /// <para><b>Type:</b> <see cref="ComputerElement"/></para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about a computer.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.BaseLibFactory.Network.ComputerElementInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(ComputerElement))]
    public ComputerElement ComputerElement
    {
        // ComputerElement is compared in Equals and mixed into GetHashCode like every other
        // member. Two elements that differ only in their computer are therefore not equal.
        get { return _computerElement; }
        set { _computerElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the server or node on the computer (specified by the
    /// <see cref="ComputerElement"/> property.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> ServerElement</para>
    /// <para><b>Type:</b> <see cref="ServerElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC server.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.ServerElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public ServerElement ServerElement
    {
        get { return _serverElement; }
        set { _serverElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the data access node element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Data Access server node.
    /// <para><b>Name:</b> DANodeElement</para>
    /// <para><b>Type:</b> <see cref="DANodeElement"/></para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(DANodeElement))]
    public DANodeElement DANodeElement
    {
        get { return _daNodeElement; }
        set { _daNodeElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Data access property element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Data Access server node property.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> DAPropertyElement</para>
    /// <para><b>Type:</b> <see cref="DAPropertyElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC property.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public DAPropertyElement DAPropertyElement
    {
        get { return _daPropertyElement; }
        set { _daPropertyElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the Alarms and Events category element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event category.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> AECategoryElement</para>
    /// <para><b>Type:</b> <see cref="AECategoryElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC event category.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public AECategoryElement AECategoryElement
    {
        get { return _aeCategoryElement; }
        set { _aeCategoryElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the Alarms and Events attribute element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event attribute.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> AEAttributeElement</para>
    /// <para><b>Type:</b> <see cref="AEAttributeElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC event attribute.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public AEAttributeElement AEAttributeElement
    {
        get { return _aeAttributeElement; }
        set { _aeAttributeElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the Alarms and Events condition element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event category condition.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> AEConditionElement</para>
    /// <para><b>Type:</b> <see cref="AEConditionElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC event condition.")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public AEConditionElement AEConditionElement
    {
        get { return _aeConditionElement; }
        set { _aeConditionElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the Alarms and Events subcondition element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server event category subcondition.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> AESubconditionElement</para>
    /// <para><b>Type:</b> <see cref="AESubconditionElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information about an OPC event subcondition.")]
    [RefreshProperties(RefreshProperties.All)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public AESubconditionElement AESubconditionElement
    {
        get { return _aeSubconditionElement; }
        set { _aeSubconditionElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the Alarms and Events node element information, or <see langword="null"/> (Nothing in Visual Basic)
    /// if the browse node element does not relate directly to an OPC Alarms and Events server node.
    /// </summary>
    /// <remarks>
    /// <para><b>Name:</b> AENodeElement</para>
    /// <para><b>Type:</b> <see cref="AENodeElement"/></para>
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [DataMember]
    [PropertyBehavior(true)]
    [DefaultValue(null)]
    [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AENodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues(typeof(AENodeElement))]
    public AENodeElement AENodeElement
    {
        get { return _aeNodeElement; }
        set { _aeNodeElement = value; }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified <see cref="Object"/> is semantically equal to the
    /// current <see cref="OpcBrowseNodeElement"/>.
    /// </summary>
    /// <param name="obj">
    /// Object to compare.
    /// </param>
    /// <returns><see langword="true"/> if instances are semantically equal; otherwise <see langword="false"/>.</returns>
    ////////////////////////////////////////////////////////////////////////
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        // The same instance is equal without comparing members.
        if (ReferenceEquals(this, obj))
            return true;

        // An exact type match is required. Since the class is sealed, this accepts the same
        // objects as an "is" test would.
        if (obj.GetType() != typeof(OpcBrowseNodeElement))
            return false;

        // Hands off to the typed overload, which compares the nine members.
        return Equals((OpcBrowseNodeElement)obj);
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified <see cref="OpcBrowseNodeElement"/>
    /// is semantically equal to the current <see cref="OpcBrowseNodeElement"/>.
    /// </summary>
    /// <param name="other"><see cref="OpcBrowseNodeElement"/> to compare.</param>
    /// <returns><see langword="true"/> if instances are semantically equal; otherwise <see langword="false"/>.</returns>
    /// <remarks>
    /// Having <see langword="null"/> is permitted.
    /// </remarks>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] OpcBrowseNodeElement other)
    {
        // A null argument is unequal. The same-instance shortcut exists only in the object
        // overload, so this overload compares members even when passed this instance.
        if (ReferenceEquals(other, null))
            return false;

        // Each member is compared with object.Equals. Two nulls match, a null against a non-null
        // does not, and otherwise the member type's own Equals decides. This list, GetHashCode,
        // GetObjectData, ReadXmlElement, WriteXmlElement and the copy constructor all name the
        // same nine members. A member added to one of them must be added to all of them.
        return
            object.Equals(ComputerElement, other.ComputerElement) &&
            object.Equals(ServerElement, other.ServerElement) &&
            object.Equals(DANodeElement, other.DANodeElement) &&
            object.Equals(DAPropertyElement, other.DAPropertyElement) &&
            object.Equals(AECategoryElement, other.AECategoryElement) &&
            object.Equals(AEAttributeElement, other.AEAttributeElement) &&
            object.Equals(AEConditionElement, other.AEConditionElement) &&
            object.Equals(AESubconditionElement, other.AESubconditionElement) &&
            object.Equals(AENodeElement, other.AENodeElement)
            ;
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serves as a hash function for a particular <see cref="OpcBrowseNodeElement"/>.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="OpcBrowseNodeElement"/>.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////
    public override int GetHashCode()
    {
        // Each step is (result * 397) ^ memberHash, because * binds tighter than ^, and a null
        // member contributes 0. With ComputerElement hashing to 1, ServerElement to 2 and the rest
        // null, the first two steps give 1 and then 397 ^ 2 = 399. Every later step multiplies by
        // 397 again. In the default unchecked context the products wrap around instead of
        // throwing.
        int result = ((ComputerElement != null) ? ComputerElement.GetHashCode() : 0);
        result = result * 397 ^ ((ServerElement != null) ? ServerElement.GetHashCode() : 0);
        result = result * 397 ^ ((DANodeElement != null) ? DANodeElement.GetHashCode() : 0);
        result = result * 397 ^ ((DAPropertyElement != null) ? DAPropertyElement.GetHashCode() : 0);
        result = result * 397 ^ ((AECategoryElement != null) ? AECategoryElement.GetHashCode() : 0);
        result = result * 397 ^ ((AEAttributeElement != null) ? AEAttributeElement.GetHashCode() : 0);
        result = result * 397 ^ ((AEConditionElement != null) ? AEConditionElement.GetHashCode() : 0);
        result = result * 397 ^ ((AESubconditionElement != null) ? AESubconditionElement.GetHashCode() : 0);
        // Members are mixed in a fixed order, so reordering these lines changes every hash. The
        // nine members are the same ones compared in Equals, which keeps equal instances at equal
        // hash codes. An instance with all members null hashes to 0. The members are settable, so
        // an instance changed while used as a hash key is no longer found under its old hash.
        result = result * 397 ^ ((AENodeElement != null) ? AENodeElement.GetHashCode() : 0);

        return result;
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns another instance of this class that represents a semantically equal value.
    /// </summary>
    /// <returns>
    /// Returns another instance of this class that represents a semantically equal value.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////
    public override object Clone()
    {
        // Goes through the copy constructor, so the clone holds new element objects rather than
        // sharing this instance's.
        return DeepClone();
    }



    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the current instance.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <exception cref="ArgumentNullException">
    /// <para>info is a null reference (Nothing in Visual Basic).</para>
    /// </exception>
    /// <exception cref="SerializationException">A problem occurred during serialization.</exception>
    /// <exception cref="SecurityException">
    ///   The caller does not hold the required permission.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        // The base class part is written before this class's nine values.
        base.GetObjectData(info, context);
        // Each value is stored under its property name, null or not. A stream written with these
        // keys can only be read back by code that uses the same names, so renaming a property must
        // keep its key.
        info.AddValue("ComputerElement", ComputerElement);
        info.AddValue("ServerElement", ServerElement);
        info.AddValue("DANodeElement", DANodeElement);
        info.AddValue("DAPropertyElement", DAPropertyElement);
        info.AddValue("AECategoryElement", AECategoryElement);
        info.AddValue("AEAttributeElement", AEAttributeElement);
        info.AddValue("AEConditionElement", AEConditionElement);
        info.AddValue("AESubconditionElement", AESubconditionElement);
        info.AddValue("AENodeElement", AENodeElement);
    }



    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A string giving a nice displayable representation of the object.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////
    string _OpcBrowseNodeElement.DisplayString
    {
        // COM clients reach the display text through this explicit member. It returns the same
        // string as ToString on the managed side.
        get { return ToString(); }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Reads the contents of the current XML element, using given XML reader.
    /// </summary>
    /// <param name="reader">
    /// The XML reader whose current state is an element node.
    /// </param>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        // The base part is read first, matching the order used in WriteXmlElement.
        base.ReadXmlElement(reader);

        // Every member is assigned here whether or not its element is present, so a value set
        // before the read is replaced by what DeserializeIfPresent returns. Element names and
        // order match the write side below, and the two lists must change together.
        ComputerElement = reader.DeserializeIfPresent<ComputerElement>("ComputerElement", XmlNs);
        ServerElement = reader.DeserializeIfPresent<ServerElement>("ServerElement", XmlNs);
        DANodeElement = reader.DeserializeIfPresent<DANodeElement>("DANodeElement", XmlNs);
        DAPropertyElement = reader.DeserializeIfPresent<DAPropertyElement>("DAPropertyElement", XmlNs);
        AECategoryElement = reader.DeserializeIfPresent<AECategoryElement>("AECategoryElement", XmlNs);
        AEAttributeElement = reader.DeserializeIfPresent<AEAttributeElement>("AEAttributeElement", XmlNs);
        AEConditionElement = reader.DeserializeIfPresent<AEConditionElement>("AEConditionElement", XmlNs);
        AESubconditionElement = reader.DeserializeIfPresent<AESubconditionElement>("AESubconditionElement", XmlNs);
        AENodeElement = reader.DeserializeIfPresent<AENodeElement>("AENodeElement", XmlNs);
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Writes the contents of the current XML element, using given XML writer.
    /// </summary>
    /// <param name="writer">
    /// The XML writer.
    /// </param>
    ////////////////////////////////////////////////////////////////////////
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        // Base content is written first, matching ReadXmlElement, which also handles the base part
        // before the members.
        base.WriteXmlElement(writer);

        // Element names are the property names. ReadXmlElement looks each one up by the same name
        // in the same namespace.
        writer.SerializeIfNotNull("ComputerElement", XmlNs, ComputerElement);
        writer.SerializeIfNotNull("ServerElement", XmlNs, ServerElement);
        writer.SerializeIfNotNull("DANodeElement", XmlNs, DANodeElement);
        writer.SerializeIfNotNull("DAPropertyElement", XmlNs, DAPropertyElement);
        writer.SerializeIfNotNull("AECategoryElement", XmlNs, AECategoryElement);
        writer.SerializeIfNotNull("AEAttributeElement", XmlNs, AEAttributeElement);
        writer.SerializeIfNotNull("AEConditionElement", XmlNs, AEConditionElement);
        writer.SerializeIfNotNull("AESubconditionElement", XmlNs, AESubconditionElement);
        writer.SerializeIfNotNull("AENodeElement", XmlNs, AENodeElement);
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Default XML namespace.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns another instance of this class that represents a semantically equal value.
    /// </summary>
    /// <returns>
    /// Returns another instance of this class that represents a semantically equal value.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////
    [NotNull]
    private OpcBrowseNodeElement DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
        // Uses the same path as the copy constructor, so a member added there is picked up by
        // cloning too.
        return new OpcBrowseNodeElement(this);
    }


    ////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the class <see cref="System.Type" /> of the instance.
    /// </summary>
    /// <returns>
    /// The exact runtime type of the current instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////
    Type _OpcBrowseNodeElement.GetType()
    {
        // Exposes the runtime type through the COM interface. Because the class is sealed, this is
        // always OpcBrowseNodeElement.
        return base.GetType();
    }


    #region Instance Fields

    // Debuggers show the public properties only, and these backing fields are hidden from the
    // variable views.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private ComputerElement _computerElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private ServerElement _serverElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private DANodeElement _daNodeElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private DAPropertyElement _daPropertyElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private AECategoryElement _aeCategoryElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private AEAttributeElement _aeAttributeElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private AEConditionElement _aeConditionElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private AESubconditionElement _aeSubconditionElement;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private AENodeElement _aeNodeElement;
    #endregion
}

} // namespace BriviNex.EasyOpc.Forms.Browsing
