/*
 * Holds what was learned about one selected node in a browse of OPC Classic address spaces, as
 * nine independent, nullable parts: computer, server, OPC-DA node and property, and OPC-A&E
 * category, attribute, condition, subcondition and node. Nothing ties the parts to each other, so
 * any mix may be set. The class only stores, compares, copies, prints and serializes these parts.
 * Equality and hashing compare all nine parts by value. The copy constructor, which Clone uses,
 * rebuilds each present part with that part's own copy constructor. Binary, XML and COM access
 * each handle the same nine parts under their property names, so every member after the conversion
 * marker must change together when a part is added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Contains an OPC "Classic" user browse element, i.a. all available information obtained about a node.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._OpcBrowseNodeElement))]
    [ComVisible(true)]
    [Guid("5C0D47E7-60F9-4E2B-8714-9D1BC9E656D8")]
    [KnownType(typeof(ComputerElement))]
    [KnownType(typeof(ServerElement))]
    [KnownType(typeof(DANodeElement))]
    [KnownType(typeof(DAPropertyElement))]
    [KnownType(typeof(AECategoryElement))]
    [KnownType(typeof(AEAttributeElement))]
    [KnownType(typeof(AEConditionElement))]
    [KnownType(typeof(AESubconditionElement))]
    [KnownType(typeof(AENodeElement))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(OpcBrowseNodeElement))]
    [Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseNodeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("OPC Browse Node Element")]
    [Description("Contains an OPC \"Classic\" user browse element, i.a. all available information obtained about a node.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    public sealed class OpcBrowseNodeElement : Info, ComTypes._OpcBrowseNodeElement
    {
        // Builds a fresh instance with all nine parts null on every read, so a caller that changes
        // the returned object never alters what the next read of Default yields.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static OpcBrowseNodeElement Default
        {
            get { return new OpcBrowseNodeElement(); }
        }

        // Backing field for ComputerElement, where null means no computer information is held.
        // Each of the nine fields follows the same rule and is read and written only through its
        // property.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ComputerElement _computerElement;

        // Backing field for ServerElement; null when no server information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerElement _serverElement;

        // Backing field for DANodeElement; null when no OPC-DA node information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DANodeElement _daNodeElement;

        // Backing field for DAPropertyElement; null when no OPC-DA property information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyElement _daPropertyElement;

        // Backing field for AECategoryElement; null when no event category information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AECategoryElement _aeCategoryElement;

        // Backing field for AEAttributeElement; null when no event attribute information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEAttributeElement _aeAttributeElement;

        // Backing field for AEConditionElement; null when no event condition information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEConditionElement _aeConditionElement;

        // Backing field for AESubconditionElement; null when no event subcondition information is
        // held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AESubconditionElement _aeSubconditionElement;

        // Backing field for AENodeElement; null when no OPC-A&E node information is held.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AENodeElement _aeNodeElement;


        // ----- Construction -----

        public OpcBrowseNodeElement()
            : this(null, null, null, null, null, null, null, null, null)
        {
        }


        // Stores each argument as given, with no validation, and any or all of them may be null.
        // The parameterless constructor above passes nine nulls to get an empty element.
        public OpcBrowseNodeElement([CanBeNull] ComputerElement computerElement,
            [CanBeNull] ServerElement serverElement,
            [CanBeNull] DANodeElement daNodeElement,
            [CanBeNull] DAPropertyElement daPropertyElement,
            [CanBeNull] AECategoryElement aeCategoryElement,
            [CanBeNull] AEAttributeElement aeAttributeElement,
            [CanBeNull] AEConditionElement aeConditionElement,
            [CanBeNull] AESubconditionElement aeSubconditionElement,
            [CanBeNull] AENodeElement aeNodeElement)
        {
            // Assignment goes through the properties, which write straight to the backing fields.
            // The parameter order here is the order the copy constructor passes its rebuilt parts
            // in.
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


        // Copies another element part by part. A null part stays null, and a present part is
        // rebuilt with its type's copy constructor, so the new element does not share those part
        // objects with the source. The null check on browseNodeElement sits inside the first
        // argument. Because C# evaluates arguments left to right, that check runs before the other
        // eight arguments read from browseNodeElement.
        public OpcBrowseNodeElement([NotNull] OpcBrowseNodeElement browseNodeElement)
            : this((Always.PassThroughNonNull(browseNodeElement, nameof(browseNodeElement)).ComputerElement == null)
                ? null
                : new ComputerElement(browseNodeElement.ComputerElement),
                  (browseNodeElement.ServerElement == null)
                      ? null
                      : new ServerElement(browseNodeElement.ServerElement),
                  (browseNodeElement.DANodeElement == null)
                      ? null
                      : new DANodeElement(browseNodeElement.DANodeElement),
                  (browseNodeElement.DAPropertyElement == null)
                      ? null
                      : new DAPropertyElement(browseNodeElement.DAPropertyElement),
                  (browseNodeElement.AECategoryElement == null)
                      ? null
                      : new AECategoryElement(browseNodeElement.AECategoryElement),
                  (browseNodeElement.AEAttributeElement == null)
                      ? null
                      : new AEAttributeElement(browseNodeElement.AEAttributeElement),
                  (browseNodeElement.AEConditionElement == null)
                      ? null
                      : new AEConditionElement(browseNodeElement.AEConditionElement),
                  (browseNodeElement.AESubconditionElement == null)
                      ? null
                      : new AESubconditionElement(browseNodeElement.AESubconditionElement),
                  (browseNodeElement.AENodeElement == null)
                      ? null
                      : new AENodeElement(browseNodeElement.AENodeElement))
        {
        }


        // Serialization constructor
        private OpcBrowseNodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each key is the property name taken through nameof, the same key GetObjectData
            // writes. The two methods stay paired as long as both use nameof on the same property.
            ComputerElement = info.GetObject<ComputerElement>(nameof(ComputerElement));
            ServerElement = info.GetObject<ServerElement>(nameof(ServerElement));
            DANodeElement = info.GetObject<DANodeElement>(nameof(DANodeElement));
            DAPropertyElement = info.GetObject<DAPropertyElement>(nameof(DAPropertyElement));
            AECategoryElement = info.GetObject<AECategoryElement>(nameof(AECategoryElement));
            AEAttributeElement = info.GetObject<AEAttributeElement>(nameof(AEAttributeElement));
            AEConditionElement = info.GetObject<AEConditionElement>(nameof(AEConditionElement));
            AESubconditionElement = info.GetObject<AESubconditionElement>(nameof(AESubconditionElement));
            AENodeElement = info.GetObject<AENodeElement>(nameof(AENodeElement));
        }


        // --- Equality ---

        public static bool operator ==([CanBeNull] OpcBrowseNodeElement left, [CanBeNull] OpcBrowseNodeElement right)
        {
            // object.Equals(left, right) returns true for two nulls and false when only one side
            // is null. Otherwise it calls the overridden Equals(object), so the operator applies
            // the part-by-part comparison without throwing on null operands.
            return Equals(left, right);
        }


        public static bool operator !=([CanBeNull] OpcBrowseNodeElement left, [CanBeNull] OpcBrowseNodeElement right)
        {
            // Negates the same static Equals, so == and != never disagree for any pair of
            // operands.
            return (!Equals(left, right));
        }


        // ----- Properties -----

        /// <summary>
        /// Contains information gathered about a computer.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about a computer.")]
        [DisplayName("Computer Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.Network.ComputerElementInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(ComputerElement))]
        public ComputerElement ComputerElement
        {
            // Plain field access with no validation, copying or change notification. The other
            // eight properties behave the same way, so a setter accepts any instance or null.
            get => _computerElement;
            set => _computerElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC server.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC server.")]
        [DisplayName("Server Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.ServerElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public ServerElement ServerElement
        {
            get => _serverElement;
            set => _serverElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC node (branch or leaf in OPC server's address space).
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
        [DisplayName("OPC-DA Node Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DANodeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DANodeElement))]
        public DANodeElement DANodeElement
        {
            get => _daNodeElement;
            set => _daNodeElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC property.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC property.")]
        [DisplayName("OPC-DA Property Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.AddressSpace.DAPropertyElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public DAPropertyElement DAPropertyElement
        {
            get => _daPropertyElement;
            set => _daPropertyElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC event category.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC event category.")]
        [DisplayName("OPC-A&E Category Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public AECategoryElement AECategoryElement
        {
            get => _aeCategoryElement;
            set => _aeCategoryElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC event attribute.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC event attribute.")]
        [DisplayName("OPC-A&E Attribute Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public AEAttributeElement AEAttributeElement
        {
            get => _aeAttributeElement;
            set => _aeAttributeElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC event condition.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC event condition.")]
        [DisplayName("OPC-A&E Condition Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public AEConditionElement AEConditionElement
        {
            get => _aeConditionElement;
            set => _aeConditionElement = value;
        }


        /// <summary>
        /// Contains information about an OPC event subcondition.
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information about an OPC event subcondition.")]
        [DisplayName("OPC-A&E Subcondition Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public AESubconditionElement AESubconditionElement
        {
            get => _aeSubconditionElement;
            set => _aeSubconditionElement = value;
        }


        /// <summary>
        /// Contains information gathered about an OPC node (area or source in OPC event server's area space).
        /// </summary>
        [DefaultValue(null)]
        [DataMember]
        [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
        [DisplayName("OPC-A&E Node Element")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AENodeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(AENodeElement))]
        public AENodeElement AENodeElement
        {
            get => _aeNodeElement;
            set => _aeNodeElement = value;
        }


        // ----- Conversion -----
        // IMPORTANT: Basically all methods below need to be updated if the properties of the class change.

        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance, and the same reference is equal
            // without comparing any parts.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact same runtime type. Since the class is sealed, only
            // OpcBrowseNodeElement instances get past this check, so the cast below cannot fail.
            if (obj.GetType() != GetType())
                return false;
            return Equals((OpcBrowseNodeElement)obj);
        }


        // Compares the nine parts in declaration order with the static object.Equals. Two null
        // parts count as equal, a null and a present part as unequal, and two present parts are
        // judged by their own Equals. The result is true only when every part matches, and the
        // final true leaves that chain's result unchanged.
        public bool Equals([CanBeNull] OpcBrowseNodeElement other)
        {
            if (ReferenceEquals(other, null))
                return false;

            return
                Equals(ComputerElement, other.ComputerElement) &&
                    Equals(ServerElement, other.ServerElement) &&
                    Equals(DANodeElement, other.DANodeElement) &&
                    Equals(DAPropertyElement, other.DAPropertyElement) &&
                    Equals(AECategoryElement, other.AECategoryElement) &&
                    Equals(AEAttributeElement, other.AEAttributeElement) &&
                    Equals(AEConditionElement, other.AEConditionElement) &&
                    Equals(AESubconditionElement, other.AESubconditionElement) &&
                    Equals(AENodeElement, other.AENodeElement) &&
                    true;
        }


        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication by 397 wrap around instead of raising
            // OverflowException when overflow checking is on for the build.
            unchecked
            {
                // Combines part hashes in the same order that Equals compares them, with a null
                // part contributing 0, so equal elements give equal hashes. Each later step
                // multiplies the running value by 397 and XORs in the next part. For example, with
                // only ComputerElement set and hashing to h, the eight later steps each multiply
                // by 397 and XOR 0, giving h times 397 to the eighth power, wrapped to 32 bits.
                int hashCode = (ComputerElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ServerElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (DANodeElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (DAPropertyElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (AECategoryElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (AEAttributeElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (AEConditionElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (AESubconditionElement?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (AENodeElement?.GetHashCode() ?? 0);
                return hashCode;
            }
        }


        public override string ToString()
        {
            // Gathers a short tag for each non-null part in declaration order. For example, with
            // only the computer and server parts set, the result is the base string followed by ":
            // Computer, Server".
            var stringExpressions = new List<string>();
            if (ComputerElement != null)
            {
                stringExpressions.Add("Computer");
            }
            if (ServerElement != null)
            {
                stringExpressions.Add("Server");
            }
            if (DANodeElement != null)
            {
                stringExpressions.Add("DANode");
            }
            if (DAPropertyElement != null)
            {
                stringExpressions.Add("DAProperty");
            }
            if (AECategoryElement != null)
            {
                stringExpressions.Add("AECategory");
            }
            if (AEAttributeElement != null)
            {
                stringExpressions.Add("AEAttribute");
            }
            if (AEConditionElement != null)
            {
                stringExpressions.Add("AECondition");
            }
            if (AESubconditionElement != null)
            {
                stringExpressions.Add("AESubcondition");
            }
            if (AENodeElement != null)
            {
                stringExpressions.Add("AENode");
            }
            // string.Join of an empty list yields an empty string, so with no parts set the result
            // still ends in the colon and space with nothing after them.
            return base.ToString() + @": " + string.Join(@", ", stringExpressions);
        }


        // Returns a new element built by the copy constructor, so the clone holds its own instance
        // of each present part rather than the source's objects.
        public override object Clone()
        {
            return DeepClone();
        }


        // Writes the base state first, then the nine parts under their property names with null
        // parts included. These are the keys the private serialization constructor reads back.
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // info is checked before the base call and the nine AddValue calls use it.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(ComputerElement), ComputerElement);
            info.AddValue(nameof(ServerElement), ServerElement);
            info.AddValue(nameof(DANodeElement), DANodeElement);
            info.AddValue(nameof(DAPropertyElement), DAPropertyElement);
            info.AddValue(nameof(AECategoryElement), AECategoryElement);
            info.AddValue(nameof(AEAttributeElement), AEAttributeElement);
            info.AddValue(nameof(AEConditionElement), AEConditionElement);
            info.AddValue(nameof(AESubconditionElement), AESubconditionElement);
            info.AddValue(nameof(AENodeElement), AENodeElement);
        }

        // Gives COM clients a text form of the element, which is exactly the string ToString
        // builds.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._OpcBrowseNodeElement.DisplayString
        {
            get { return ToString(); }
        }

        // Explicit interface member that lets COM clients ask for the runtime type. Inside it, the
        // unqualified GetType() binds to object.GetType rather than to this explicit member, so
        // the call does not recurse.
        Type ComTypes._OpcBrowseNodeElement.GetType()
        {
            return GetType();
        }

        #region XML serialization assistance methods

        // Reads the base content first, then each part by its property name in the namespace from
        // XmlNs, in the same order WriteXmlElement writes them. Each part is assigned whatever the
        // read call returns, so names and order here must stay matched with the writer.
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            base.ReadXmlElement(reader);
            ComputerElement = reader.DeserializeIfPresent<ComputerElement>(nameof(ComputerElement), XmlNs);
            ServerElement = reader.DeserializeIfPresent<ServerElement>(nameof(ServerElement), XmlNs);
            DANodeElement = reader.DeserializeIfPresent<DANodeElement>(nameof(DANodeElement), XmlNs);
            DAPropertyElement = reader.DeserializeIfPresent<DAPropertyElement>(nameof(DAPropertyElement), XmlNs);
            AECategoryElement = reader.DeserializeIfPresent<AECategoryElement>(nameof(AECategoryElement), XmlNs);
            AEAttributeElement = reader.DeserializeIfPresent<AEAttributeElement>(nameof(AEAttributeElement), XmlNs);
            AEConditionElement = reader.DeserializeIfPresent<AEConditionElement>(nameof(AEConditionElement), XmlNs);
            AESubconditionElement = reader.DeserializeIfPresent<AESubconditionElement>(nameof(AESubconditionElement), XmlNs);
            AENodeElement = reader.DeserializeIfPresent<AENodeElement>(nameof(AENodeElement), XmlNs);
        }


        // Writes the base content first, then the nine parts in the order and under the names
        // ReadXmlElement expects, each in the namespace from XmlNs.
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.SerializeIfNotNull(nameof(ComputerElement), XmlNs, ComputerElement);
            writer.SerializeIfNotNull(nameof(ServerElement), XmlNs, ServerElement);
            writer.SerializeIfNotNull(nameof(DANodeElement), XmlNs, DANodeElement);
            writer.SerializeIfNotNull(nameof(DAPropertyElement), XmlNs, DAPropertyElement);
            writer.SerializeIfNotNull(nameof(AECategoryElement), XmlNs, AECategoryElement);
            writer.SerializeIfNotNull(nameof(AEAttributeElement), XmlNs, AEAttributeElement);
            writer.SerializeIfNotNull(nameof(AEConditionElement), XmlNs, AEConditionElement);
            writer.SerializeIfNotNull(nameof(AESubconditionElement), XmlNs, AESubconditionElement);
            writer.SerializeIfNotNull(nameof(AENodeElement), XmlNs, AENodeElement);
        }


        // Recomputed on every access from this instance through
        // ObjectUtilities.DataContractStaticNamespace. Reader and writer both use it, so they
        // agree on the namespace of the part elements.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion


        #region Private utility methods

        // Backs Clone by running the copy constructor on this instance. How deep each part is
        // copied depends on that part's own copy constructor.
        [NotNull]
        private OpcBrowseNodeElement DeepClone()
        {
            return new OpcBrowseNodeElement(this);
        }


        #endregion // Private utility methods
    }
}
