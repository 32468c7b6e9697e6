using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Network;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    #region ComVisible interface

    /// <summary>
    /// The interface and the class share one GUID.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Designable]
    [Guid("2BFC252D-7EE7-46D7-98C3-14F0690D48C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _UABrowseNodeElement
    {
        /// <summary>
        /// Dispatch id 201 is part of the COM contract; changing it breaks late-bound callers.
        /// </summary>
        [DispId(201)]
        string DisplayString { get; }

        Type GetType();
    }

    #endregion

    /// <summary>
    /// Contains an OPC-UA user browse element, i.a. all available information obtained about a node.
    /// </summary>
    /// <excludetoc/>
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseNodeElement))]
    [Serializable]
    [Guid("2BFC252D-7EE7-46D7-98C3-14F0690D48C8")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains an OPC-UA user browse element, i.a. all available information obtained about a node.")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Instances("BriviNex.AlleRoFactory.Forms.Browsing.UABrowseNodeElementInstances, BriviNex.AlleRoFactory")]
    [Instances(typeof(UABrowseNodeElement))]
    public class UABrowseNodeElement : Info, _UABrowseNodeElement, ICloneable
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <c>UABrowseNodeElement</c> class.
        /// </summary>
        public UABrowseNodeElement()
            : this((HostElement) null, (UAApplicationElement) null, (UANodeElement) null)
        {
            // Note:
            // This constructor must be public, so that the class can be serialized by XmlSerializer.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseNodeElement"/> class.
        /// </summary>
        /// <param name="hostElement">Host element</param>
        /// <param name="applicationElement">Application element</param>
        /// <param name="nodeElement">Node element.</param>
        public UABrowseNodeElement([CanBeNull] HostElement hostElement, [CanBeNull] UAApplicationElement applicationElement, [CanBeNull] UANodeElement nodeElement)
        {
            // Each member may be null; null means that level (host, server, or node) has not been
            // chosen yet.
            HostElement = hostElement;
            ApplicationElement = applicationElement;
            NodeElement= nodeElement;
        }

        /// <summary>
        /// Initializes a new instance of the <c>UABrowseNodeElement</c> class by copying an existing object.
        /// </summary>
        /// <param name="browseNodeElement">The object to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowseNodeElement([NotNull] UABrowseNodeElement browseNodeElement) :
            this(browseNodeElement.HostElement == null ? null : new HostElement(browseNodeElement.HostElement),
                browseNodeElement.ApplicationElement == null ? null : new UAApplicationElement(browseNodeElement.ApplicationElement),
                browseNodeElement.NodeElement == null ? null : new UANodeElement(browseNodeElement.NodeElement))
        {
            // The precondition runs only after the chained constructor has already read the
            // argument's members, so a null argument fails there with a NullReferenceException
            // before this check can report it.
            ContractUtils.RequiresNotNull(browseNodeElement, "browseNodeElement");
        }

        #region Deserialization

        /// <summary>
        /// Initializes a new instance of the <c>UABrowseNodeElement</c> class.
        /// </summary>
        /// <param name="info">
        /// The <c>SerializationInfo</c> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UABrowseNodeElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The members are read back under the names GetObjectData writes HostElement,
            // ApplicationElement and NodeElement with.
            ContractUtils.RequiresNotNull(info, "info");
            HostElement = (HostElement) info.GetValue("HostElement", typeof(HostElement));
            ApplicationElement = (UAApplicationElement) info.GetValue("ApplicationElement", typeof(UAApplicationElement));
            NodeElement = (UANodeElement) info.GetValue("NodeElement", typeof(UANodeElement));
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns the default value.
        /// </summary>
        [NotNull]
        public static UABrowseNodeElement Default
        {
            get
            {
                // A new instance on every access, so a caller that changes the result cannot
                // affect the next caller.
                ContractUtils.EnsuresNotNullResult<UABrowseNodeElement>();
                return new UABrowseNodeElement();
            }
        }

        #region Equality members

        /// <summary>
        ///  Determines whether the specified <see cref="UABrowseNodeElement"/> instance is equal to another instance.
        /// </summary>
        /// <param name="left">First object to compare.</param>
        /// <param name="right">Second object to compare.</param>
        /// <returns>
        /// <b>True</b> if the objects are considered to be equal;
        /// otherwise <b>false</b>.  If parameter <c>obj</c> is null, the method returns <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] UABrowseNodeElement left, [CanBeNull] UABrowseNodeElement right)
        {
            // The static object.Equals checks for two nulls or the same reference first and only
            // then calls the override. Null == null is therefore true and null == instance is
            // false, and the operator itself never throws.
            return Equals(left, right);
        }

        /// <summary>
        /// Not-equals operator.
        /// </summary>
        /// <param name="left">First object to compare.</param>
        /// <param name="right">Second object to compare.</param>
        /// <returns>
        /// <b>True</b> if the objects are considered to be different;
        /// otherwise <b>False</b>.  If parameter <c>obj</c> is null, the method returns <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] UABrowseNodeElement left, [CanBeNull] UABrowseNodeElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <b>True</b> if the specified object is equal to the current object;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type comparison, not "is", so a derived instance never equals a base
            // instance even when every member matches. This keeps Equals symmetric across the
            // hierarchy.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowseNodeElement) obj);
        }

        /// <summary>
        /// Computes a hash code for the value.
        /// </summary>
        /// <returns>
        /// A hash code for this object.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Starting from ApplicationElement and folding in the others with the multiplier
                // 397 makes the hash depend on field order, so swapped values usually hash
                // differently. A null member adds 0, so the default instance hashes to 0. Members
                // that are equal under Equals give equal hashes, provided each member type keeps
                // that rule too.
                int hashCode = ApplicationElement != null ? ApplicationElement.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (HostElement != null ? HostElement.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (NodeElement != null ? NodeElement.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion

        #region Cloning (copying) - methods and operators

        /// <summary>
        /// Creates and returns a copy (clone) of this object.
        /// </summary>
        /// <returns>
        /// The copy (clone) of this object.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region Object serialization

        /// <summary>
        /// Implements the ISerializable interface and returns the data needed to serialize the object.
        /// </summary>
        /// <param name="info">
        /// The <c>SerializationInfo</c> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base values are written first, then the three members under fixed names. A null
            // member is stored as null.
            base.GetObjectData(info, context);
            info.AddValue("HostElement", HostElement);
            info.AddValue("ApplicationElement", ApplicationElement);
            info.AddValue("NodeElement", NodeElement);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Information about the OPC-UA server selected in the dialog box.
        /// </summary>
        [ValidValues(typeof(UAApplicationElement))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [Description("Information about the OPC-UA server selected in the dialog box.")]
        [ValidValue(null)]
        [ValidValues("BriviNex.AlleRoFactory.Discovery.UAApplicationElementInstances, BriviNex.AlleRoFactory")]
        public UAApplicationElement ApplicationElement { get; set; }

        /// <summary>
        /// Contains information gathered about a host (computer).
        /// </summary>
        [ValidValues(typeof(HostElement))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [Description("Contains information gathered about a host (computer).")]
        [ValidValue(null)]
        [ValidValues("BriviNex.BaseLibFactory.Network.HostElementInstances, BriviNex.BaseLibFactory")]
        public HostElement HostElement { get; set; }

        /// <summary>
        /// Gets the information about the OPC-UA node selected in the dialog box.
        /// </summary>
        [ValidValues(typeof(UANodeElement))]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [Description("Gets the information about the OPC-UA node selected in the dialog box.")]
        [ValidValue(null)]
        [ValidValues("BriviNex.AlleRoFactory.AddressSpace.UANodeElementInstances, BriviNex.AlleRoFactory")]
        public UANodeElement NodeElement { get; set; }

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets the string to be displayed.
        /// </summary>
        string _UABrowseNodeElement.DisplayString
        {
            // Both COM clients and the dialog show the ToString result.
            get { return ToString(); }
        }

        #endregion

        #region Equality members - worker functions

        /// <summary>
        /// Indicates whether the current object is equal to another object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <b>true</b> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UABrowseNodeElement other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Compares members with the static object.Equals, so two null members count as equal
            // and the rest use the member types' own equality.
            return
                Equals(ApplicationElement, other.ApplicationElement) &&
                Equals(HostElement, other.HostElement) &&
                Equals(NodeElement, other.NodeElement);
        }

        #endregion

        #region Xml serialization - worker functions

        /// <summary>
        /// Reads from the specified XmlReader.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader"/> to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Elements are read in the order ApplicationElement, HostElement, NodeElement, the
            // same order WriteXmlElement uses. A missing element leaves the member null, matching
            // the writer, which leaves out null members.
            ApplicationElement = reader.DeserializeIfPresent<UAApplicationElement>("ApplicationElement", XmlNs);
            HostElement = reader.DeserializeIfPresent<HostElement>("HostElement", XmlNs);
            NodeElement = reader.DeserializeIfPresent<UANodeElement>("NodeElement", XmlNs);
        }

        /// <summary>
        /// Writes to the specified XmlWriter.
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter"/> to write to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Null members are not written. Change the order or names only together with
            // ReadXmlElement.
            writer.SerializeIfNotNull("ApplicationElement", XmlNs, ApplicationElement);
            writer.SerializeIfNotNull("HostElement", XmlNs, HostElement);
            writer.SerializeIfNotNull("NodeElement", XmlNs, NodeElement);
        }

        #endregion

        #region Private and Internal properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return AlleRoUtils.XmlNs;
            }
        }

        #endregion

        #region Cloning (copying) - worker functions

        /// <summary>
        /// Creates a copy (clone) of this object.
        /// </summary>
        /// <returns>
        /// A copy of the object.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UABrowseNodeElement Clone()
        {
            ContractUtils.EnsuresNotNullResult<UABrowseNodeElement>();
            // A deep copy through the copy constructor: each non-null member gets its own new
            // instance.
            return new UABrowseNodeElement(this);
        }

        #endregion

        #region IReflect members

        /// <summary>
        /// Returns the <see cref="System.Type">Type</see> object for this class.
        /// </summary>
        /// <returns>
        /// The <see cref="System.Type">Type</see> object for this class.
        /// </returns>
        Type _UABrowseNodeElement.GetType()
        {
            // Explicit interface method that returns the runtime type, so late-bound COM callers
            // can query it. base.GetType() is used because the unqualified GetType would bind to
            // object.GetType anyway.
            return base.GetType();
        }
        #endregion
    }
}
