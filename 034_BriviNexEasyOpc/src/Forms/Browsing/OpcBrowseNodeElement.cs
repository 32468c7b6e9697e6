/*
 * Holds up to nine optional pieces of browse information about one node (computer, server, DA
 * node, DA property, AE category, AE attribute, AE condition, AE subcondition and AE node), each
 * kept in its own nullable field behind a plain get/set property. The constructors fill all nine
 * at once, and the copy constructor builds each non-null part anew through that part type's own
 * copy constructor, which the ICloneable path also uses. Equality and the hash code both walk the
 * same nine parts in the same order. Binary serialization (GetObjectData and the protected
 * serialization constructor) and XML serialization (WriteXmlElement and ReadXmlElement) both let
 * the base class handle its data first and then handle the nine values under names equal to the
 * property names. The writing and reading sides must therefore be kept in step whenever a part is
 * added or renamed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Contains an OPC "Classic" user browse element, i.a. all available information obtained about a node.
    /// </summary>
    [Serializable]
    [ComVisible(true), Guid("5C0D47E7-60F9-4E2B-8714-9D1BC9E656D8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OpcBrowseNodeElement))]
    [CLSCompliant(true)]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains an OPC \"Classic\" user browse element, i.a. all available information obtained about a node.")]
    [Instances(typeof(OpcBrowseNodeElement))]
    [Instances("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseNodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(ComputerElement))]
    [KnownType(typeof(DANodeElement))]
    [KnownType(typeof(DAPropertyElement))]
    [KnownType(typeof(AECategoryElement))]
    [KnownType(typeof(AEAttributeElement))]
    [KnownType(typeof(AEConditionElement))]
    [KnownType(typeof(AESubconditionElement))]
    [KnownType(typeof(AENodeElement))]
    [KnownType(typeof(ServerElement))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class OpcBrowseNodeElement : Info,
        _OpcBrowseNodeElement, ICloneable
    {
        // Backing fields for the nine parts. Each may be null, and the properties store whatever
        // they are given without checks. The serialization constructor writes these fields
        // directly, while every other path goes through the properties.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ComputerElement _computerElement;

        // Server part. Like the other eight, it is compared in Equals, mixed into GetHashCode and
        // written under the key "ServerElement".
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerElement _serverElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DANodeElement _daNodeElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyElement _daPropertyElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AECategoryElement _aeCategoryElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEAttributeElement _aeAttributeElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEConditionElement _aeConditionElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AESubconditionElement _aeSubconditionElement;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AENodeElement _aeNodeElement;


        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseNodeElement"/> class.
        /// </summary>
        public OpcBrowseNodeElement()
            :
            this(null, null, null, null, null, null, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseNodeElement"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "ae")]
        public OpcBrowseNodeElement([CanBeNull] ComputerElement computerElement, [CanBeNull] ServerElement serverElement,
            [CanBeNull] DANodeElement daNodeElement, [CanBeNull] DAPropertyElement daPropertyElement,
            [CanBeNull] AECategoryElement aeCategoryElement, [CanBeNull] AEAttributeElement aeAttributeElement,
            [CanBeNull] AEConditionElement aeConditionElement, [CanBeNull] AESubconditionElement aeSubconditionElement,
            [CanBeNull] AENodeElement aeNodeElement)
        {
            // Each argument is stored through its property, and any or all may be null. The
            // parameterless constructor passes nine nulls, so a default instance has no parts at
            // all. The nine parameters all have different types, so passing arguments in the wrong
            // order fails at compile time rather than silently mixing parts up.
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

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseNodeElement"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseNodeElement([NotNull] OpcBrowseNodeElement browseNodeElement)
            :
            this(
                browseNodeElement.ComputerElement == null ? null : new ComputerElement(browseNodeElement.ComputerElement),
                browseNodeElement.ServerElement == null ? null : new ServerElement(browseNodeElement.ServerElement),
                browseNodeElement.DANodeElement == null ? null : new DANodeElement(browseNodeElement.DANodeElement),
                browseNodeElement.DAPropertyElement == null ? null : new DAPropertyElement(browseNodeElement.DAPropertyElement),
                browseNodeElement.AECategoryElement == null ? null : new AECategoryElement(browseNodeElement.AECategoryElement),
                browseNodeElement.AEAttributeElement == null ? null : new AEAttributeElement(browseNodeElement.AEAttributeElement),
                browseNodeElement.AEConditionElement == null ? null : new AEConditionElement(browseNodeElement.AEConditionElement),
                browseNodeElement.AESubconditionElement == null ? null : new AESubconditionElement(browseNodeElement.AESubconditionElement),
                browseNodeElement.AENodeElement == null ? null : new AENodeElement(browseNodeElement.AENodeElement))
        {
            // The chained call above has already built the copy. Each non-null part of the source
            // is replaced by a new object made with that part type's copy constructor, and null
            // parts stay null, so the new element does not hold the source's part objects.
            ContractUtils.RequiresNotNull(browseNodeElement, "browseNodeElement");
        }

#pragma warning disable 1591
        // ReSharper disable once MemberCanBePrivate.Global
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected OpcBrowseNodeElement([NotNull] SerializationInfo info, StreamingContext context)
            :
            base(info, context)
        {
            // The base class reads its own data from info first. This constructor then takes the
            // nine element values out of it, under the keys written by GetObjectData.
            ContractUtils.RequiresNotNull(info, "info");
            // The keys here must match the ones GetObjectData adds. SerializationInfo.GetValue
            // throws a SerializationException when a key is missing, so renaming a key on one side
            // only breaks deserialization of every stored instance.
            _computerElement = (ComputerElement)info.GetValue("ComputerElement", typeof(ComputerElement));
            _serverElement = (ServerElement)info.GetValue("ServerElement", typeof(ServerElement));
            _daNodeElement = (DANodeElement)info.GetValue("DANodeElement", typeof(DANodeElement));
            _daPropertyElement = (DAPropertyElement)info.GetValue("DAPropertyElement", typeof(DAPropertyElement));
            _aeCategoryElement = (AECategoryElement)info.GetValue("AECategoryElement", typeof(AECategoryElement));
            _aeAttributeElement = (AEAttributeElement)info.GetValue("AEAttributeElement", typeof(AEAttributeElement));
            _aeConditionElement = (AEConditionElement)info.GetValue("AEConditionElement", typeof(AEConditionElement));
            _aeSubconditionElement = (AESubconditionElement)info.GetValue("AESubconditionElement", typeof(AESubconditionElement));
            // The value for a part that was null when written comes back as null, so the instance
            // round-trips with the same set of present and absent parts.
            _aeNodeElement = (AENodeElement)info.GetValue("AENodeElement", typeof(AENodeElement));
        }

        #region Overloaded operators

        /// <summary>
        /// Determines whether two instances of <see cref="OpcBrowseNodeElement"/> class are equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        ///   <b>true</b> if instances are equal; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Instances are considered equal if they are both <c>null</c> or if they are considered
        /// equal by the <see cref="Equals(System.Object)"/> method.
        /// </remarks>
        public static bool operator ==([CanBeNull] OpcBrowseNodeElement left, [CanBeNull] OpcBrowseNodeElement right)
        {
            // This resolves to the static object.Equals(object, object). It returns true for the
            // same reference or two nulls and false when exactly one side is null. Otherwise it
            // calls the virtual Equals override below, so the operator and Equals always agree.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances of <see cref="OpcBrowseNodeElement"/> are not equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        ///   <b>true</b> if instances are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] OpcBrowseNodeElement left, [CanBeNull] OpcBrowseNodeElement right)
        {
            // Exact negation of the == operator above, using the same null handling.
            return !Equals(left, right);
        }

        #endregion        

        [NotNull]
        public static OpcBrowseNodeElement Default
        {
            get
            {
                // The contract call only declares that the getter never returns null.
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
                // A new instance is created on every read rather than a shared one being cached. A
                // caller can therefore change the parts of the returned object without affecting
                // anyone else who reads Default.
                return new OpcBrowseNodeElement();
            }
        }

        #region Properties

        // ComputerElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.Network.ComputerElementInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(ComputerElement))]
        [Description("Contains information gathered about a computer.")]
        public ComputerElement ComputerElement
        {
            // Plain storage with no validation or change notification. The attributes above only
            // inform designers, tests and data-contract serialization, and the getter and setter
            // do not depend on them.
            get { return _computerElement; }
            set { _computerElement = value; }
        }

        // ServerElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.ServerElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Contains information gathered about an OPC server.")]
        public ServerElement ServerElement
        {
            get { return _serverElement; }
            set { _serverElement = value; }
        }

        // DANodeElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DANodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DANodeElement))]
        [Description("Contains information gathered about an OPC node (branch or leaf in OPC server's address space).")]
        public DANodeElement DANodeElement
        {
            // The DA node part. In GetHashCode it is the third value mixed in, so changing the
            // order of these steps changes every stored hash value.
            get { return _daNodeElement; }
            set { _daNodeElement = value; }
        }

        // DAPropertyElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.AddressSpace.DAPropertyElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Contains information gathered about an OPC property.")]
        public DAPropertyElement DAPropertyElement
        {
            get { return _daPropertyElement; }
            set { _daPropertyElement = value; }
        }

        // AECategoryElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Contains information gathered about an OPC event category.")]
        public AECategoryElement AECategoryElement
        {
            get { return _aeCategoryElement; }
            set { _aeCategoryElement = value; }
        }

        // AEAttributeElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Contains information gathered about an OPC event attribute.")]
        public AEAttributeElement AEAttributeElement
        {
            get { return _aeAttributeElement; }
            set { _aeAttributeElement = value; }
        }

        // AEConditionElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Contains information gathered about an OPC event condition.")]
        public AEConditionElement AEConditionElement
        {
            get { return _aeConditionElement; }
            set { _aeConditionElement = value; }
        }

        // AESubconditionElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Contains information about an OPC event subcondition.")]
        public AESubconditionElement AESubconditionElement
        {
            get { return _aeSubconditionElement; }
            set { _aeSubconditionElement = value; }
        }

        // AENodeElement
        [PropertyBehavior(true)]
        [CanBeNull]
        [DataMember]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AENodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(AENodeElement))]
        [Description("Contains information gathered about an OPC node (area or source in OPC event server's area space).")]
        public AENodeElement AENodeElement
        {
            // The last of the nine parts. Equals, GetHashCode, GetObjectData and both XML methods
            // each handle it last.
            get { return _aeNodeElement; }
            set { _aeNodeElement = value; }
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <b>true</b> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal, even though the == operator treats two nulls as
            // equal. That case is handled before this method is reached.
            if (ReferenceEquals(null, obj)) return false;
            // Taking the reference shortcut first avoids comparing nine parts when an instance is
            // compared with itself.
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a plain OpcBrowseNodeElement even when all nine parts match. This also keeps Equals
            // symmetric across the hierarchy.
            if (obj.GetType() != GetType()) return false;
            // The protected overload compares only the nine parts, so no state held by the base
            // class takes part in equality.
            return Equals((OpcBrowseNodeElement) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-by-397 wrap around on overflow instead of
            // throwing when the project is built with overflow checking.
            unchecked
            {
                var result = ComputerElement != null ? ComputerElement.GetHashCode() : 0;
                result = (result*397) ^ (ServerElement != null ? ServerElement.GetHashCode() : 0);
                result = (result*397) ^ (DANodeElement != null ? DANodeElement.GetHashCode() : 0);
                result = (result*397) ^ (DAPropertyElement != null ? DAPropertyElement.GetHashCode() : 0);
                result = (result*397) ^ (AECategoryElement != null ? AECategoryElement.GetHashCode() : 0);
                result = (result*397) ^ (AEAttributeElement != null ? AEAttributeElement.GetHashCode() : 0);
                result = (result*397) ^ (AEConditionElement != null ? AEConditionElement.GetHashCode() : 0);
                result = (result*397) ^ (AESubconditionElement != null ? AESubconditionElement.GetHashCode() : 0);
                result = (result*397) ^ (AENodeElement != null ? AENodeElement.GetHashCode() : 0);
                // Equal instances have the same nine parts in the same order, so they produce the
                // same value, which keeps this method consistent with Equals.
                return result;
            }
        }

        // Explicit ICloneable implementation that returns the result typed as object. Inside the
        // class, the unqualified call below binds to the private Clone method, not back to this
        // one, so there is no recursion.
        object ICloneable. Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The target <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The <see cref="StreamingContext"/>
        /// destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // NoContract marks the check for analysis tooling. A null info would fail at the first
            // AddValue call or inside the base call anyway.
            NoContract.RequiresNotNull(info, "info");

            // The base writes its own entries first. The serialization constructor reads them in
            // the same order by calling base(info, context) before taking the nine keys.
            base.GetObjectData(info, context);
            // Null parts are added as null values, so all nine keys are always present in the
            // stream. This is what lets the serialization constructor call GetValue for each key
            // without checking first.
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
        #endregion

        #region _OpcBrowseNodeElement Members

        string _OpcBrowseNodeElement.DisplayString
        {
            // The COM-visible display text is whatever ToString returns for this instance.
            get { return ToString(); }
        }

        #endregion

        #region Protected methods

#pragma warning restore 1591

        /// <summary>
        /// Determines whether the specified <see cref="OpcBrowseNodeElement" />
        /// is equal to the current instance.
        /// </summary>
        /// <param name="other">The value to compare with the current
        /// instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="OpcBrowseNodeElement"/>
        /// is equal to the current instance; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] OpcBrowseNodeElement other)
        {
            // Callers in this class reach this method only after ruling out null, so the check
            // guards other callers, such as derived classes.
            ContractUtils.RequiresNotNull(other, "other");
            // Each pair goes through the static object.Equals, so two null parts count as equal
            // and a null part never equals a present one. The && chain stops at the first
            // mismatch.
            return
                Equals(ComputerElement, other.ComputerElement) &&
                Equals(ServerElement, other.ServerElement) &&
                Equals(DANodeElement, other.DANodeElement) &&
                Equals(DAPropertyElement, other.DAPropertyElement) &&
                Equals(AECategoryElement, other.AECategoryElement) &&
                Equals(AEAttributeElement, other.AEAttributeElement) &&
                Equals(AEConditionElement, other.AEConditionElement) &&
                Equals(AESubconditionElement, other.AESubconditionElement) &&
                Equals(AENodeElement, other.AENodeElement);
        }

        /// <summary>
        /// Called from <see cref="System.Xml.Serialization.IXmlSerializable.ReadXml"/> to deserialize element's contents.
        /// </summary>
        /// <param name="reader">The <see cref="System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
#pragma warning disable 1591
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
#pragma warning restore 1591
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The attributes above suppress the argument analyzer warnings. This call only marks
            // the precondition and does not add a runtime guard of its own.
            NoContract.RequiresNotNull(reader, "reader");

            // The base reads its own XML content first, because it also wrote its content first in
            // WriteXmlElement. The parts are then read after it.
            base.ReadXmlElement(reader);
            // The nine reads run in the same order as the nine writes in WriteXmlElement.
            // XmlReader moves forward only, so reordering one list without the other can leave
            // parts unread.
            ComputerElement =
                reader.DeserializeIfPresent<ComputerElement>("ComputerElement", XmlNs);
            ServerElement =
                reader.DeserializeIfPresent<ServerElement>("ServerElement", XmlNs);
            DANodeElement =
                reader.DeserializeIfPresent<DANodeElement>("DANodeElement", XmlNs);
            DAPropertyElement =
                reader.DeserializeIfPresent<DAPropertyElement>("DAPropertyElement", XmlNs);
            AECategoryElement =
                reader.DeserializeIfPresent<AECategoryElement>("AECategoryElement", XmlNs);
            AEAttributeElement =
                reader.DeserializeIfPresent<AEAttributeElement>("AEAttributeElement", XmlNs);
            AEConditionElement =
                reader.DeserializeIfPresent<AEConditionElement>("AEConditionElement", XmlNs);
            AESubconditionElement =
                reader.DeserializeIfPresent<AESubconditionElement>("AESubconditionElement", XmlNs);
            // Every property is assigned here, so whatever values the instance held before
            // ReadXmlElement are replaced by the values taken from the reader.
            AENodeElement =
                reader.DeserializeIfPresent<AENodeElement>("AENodeElement", XmlNs);
        }

        /// <summary>
        /// Called from <see cref="System.Xml.Serialization.IXmlSerializable.WriteXml"/> to serialize element's contents.
        /// </summary>
        /// <param name="writer">The <see cref="System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
#pragma warning disable 1591
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
#pragma warning restore 1591
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Marks the precondition for analysis, the same as in ReadXmlElement.
            NoContract.RequiresNotNull(writer, "writer");

            // Base content is written first, which is the order ReadXmlElement expects when it
            // reads.
            base.WriteXmlElement(writer);
            // Each part is written under its property name in the XmlNs namespace. ReadXmlElement
            // looks up the same name and namespace, so any rename must be made on both sides.
            writer.SerializeIfNotNull<ComputerElement>("ComputerElement", XmlNs, ComputerElement);
            writer.SerializeIfNotNull<ServerElement>("ServerElement", XmlNs, ServerElement);
            writer.SerializeIfNotNull<DANodeElement>("DANodeElement", XmlNs, DANodeElement);
            writer.SerializeIfNotNull<DAPropertyElement>("DAPropertyElement", XmlNs, DAPropertyElement);
            writer.SerializeIfNotNull<AECategoryElement>("AECategoryElement", XmlNs, AECategoryElement);
            writer.SerializeIfNotNull<AEAttributeElement>("AEAttributeElement", XmlNs, AEAttributeElement);
            writer.SerializeIfNotNull<AEConditionElement>("AEConditionElement", XmlNs, AEConditionElement);
            writer.SerializeIfNotNull<AESubconditionElement>("AESubconditionElement", XmlNs, AESubconditionElement);
            // The last element written. It must also stay last in ReadXmlElement.
            writer.SerializeIfNotNull<AENodeElement>("AENodeElement", XmlNs, AENodeElement);
        }
        #endregion

        #region Private methods

        #region Privates

        // The same namespace is used for every part element, both when writing and when reading.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Comes from a shared assembly constant, so changing it changes the namespace for
                // all XML written and read by this class.
                return EasyOpcClassic.AssemblyConstants.ContractsXmlNs;
            }
        }

        #endregion

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>Copy of the instance.</returns>
        [NotNull]
        private OpcBrowseNodeElement Clone()
        {
            // The contract call only declares that the result is never null.
            ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
            // Cloning is just the copy constructor, so the clone gets new part objects made by
            // each part type's copy constructor, and null parts stay null.
            return new OpcBrowseNodeElement(this);
        }

        // Explicit interface member that exposes the runtime type to COM clients of the interface.
        Type _OpcBrowseNodeElement.GetType()
        {
            // object.GetType is not virtual and always returns the actual runtime type, so an
            // instance of a derived class reports the derived type here.
            return base.GetType();
        }

        #endregion
    }
}
