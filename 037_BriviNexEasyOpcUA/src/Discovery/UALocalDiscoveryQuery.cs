using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Resources;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using System.Xml;
using System.Runtime.CompilerServices;
using Annotations = BriviNex.BaseLib.Annotations;
using Testing = BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.Discovery
{

/// <summary>
/// An OPC UA discovery query for applications local to a specified host.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Foreign references are in standard Input/Output .NET")]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Guid("6781B124-1A54-441A-AE14-10B47555A327")]
[Annotations.Designable]
[Testing.Instances("BriviNex.EasyOpcFactory.UA.Discovery.UALocalDiscoveryQueryInstances, BriviNex.EasyOpcFactory, Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Testing.Instances(typeof(UALocalDiscoveryQuery))]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(true)]
[ComDefaultInterface(typeof(ComTypes._UALocalDiscoveryQuery))]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
[Description("An OPC UA discovery query for applications local to a specified host.")]
public sealed class UALocalDiscoveryQuery :
    UAFindServersDiscoveryQuery,
    ComTypes._UALocalDiscoveryQuery
{
    /// <summary>
    /// The default value for <see cref="DiscoveryHost"/> property.
    /// </summary>
    /// <remarks>The value can be converted to a constant by the compiler.</remarks>
    public const string DefaultDiscoveryHost = "localhost";
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public UALocalDiscoveryQuery()
        : this(UALocalDiscoveryQuery.DefaultDiscoveryHost)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="discoveryHost">See <see cref="UALocalDiscoveryQuery.DiscoveryHost" /> property.
    /// For more details, see <see cref="Constructors">here</see>.
    /// </param>
    public UALocalDiscoveryQuery([NotNull] string discoveryHost)
        : this(UAApplicationTypes.All, Always.PassThroughNonNull(discoveryHost, "discoveryHost"))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="applicationTypes">See <see cref="UADiscoveryQuery.ApplicationTypes" /> property.
    /// For more details, see <see cref="Constructors">here</see>.
    /// </param>
    public UALocalDiscoveryQuery(UAApplicationTypes applicationTypes)
        : this(applicationTypes, UALocalDiscoveryQuery.DefaultDiscoveryHost)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="applicationTypes">See <see cref="UADiscoveryQuery.ApplicationTypes" /> property.
    /// For more details, see <see cref="Constructors">here</see>.
    /// </param>
    /// <param name="discoveryHost">See <see cref="UALocalDiscoveryQuery.DiscoveryHost" /> property.
    /// For more details, see <see cref="Constructors">here</see>.
    /// </param>
    public UALocalDiscoveryQuery(UAApplicationTypes applicationTypes, [NotNull] string discoveryHost)
        : base(applicationTypes)
    {
        Always.RequiresNotNull(discoveryHost, "discoveryHost");

        this._discoveryHost = discoveryHost;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="endpointDiscoveryQuery">The other object of the same type to copy data from.</param>
    /// <remarks>Subroutine of the royal copy constructor pattern.</remarks>
    public UALocalDiscoveryQuery([NotNull] UALocalDiscoveryQuery endpointDiscoveryQuery)
        : base(Always.PassThroughNonNull(endpointDiscoveryQuery, "endpointDiscoveryQuery"))
    {
        // Strings are immutable, so the copy can share the same string instance.
        this._discoveryHost = endpointDiscoveryQuery.DiscoveryHost;
    }
    #endregion // Construction

    #region Serialization
    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <remarks>Used by deserializer/cloner that uses serialization engine (<see cref="BinaryFormatter"/>).</remarks>
    private UALocalDiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // Reads the key written by GetObjectData. The base constructor has already restored the
        // base class's state.
        this._discoveryHost = info.GetStringNotNull("DiscoveryHost");
    }
    #endregion // Serialization

    #region Operators Overloads
    /// <summary>
    /// Overloaded. Determines whether two specified instances of <see cref="UALocalDiscoveryQuery"/> are equal.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns><c>true</c> if the value of left is the same as the value of right. plus c:See cref="M:Object.Equals" /&gt;;
    /// otherwise,<c>false</c>.</returns>
    public static bool operator ==([CanBeNull] UALocalDiscoveryQuery left, [CanBeNull] UALocalDiscoveryQuery right)
    {
        // Object.Equals returns true when both are null and false when only one is null. Otherwise
        // it calls the virtual Equals(object).
        return Equals(left, right);
    }

    /// <summary>
    /// Overloaded. Determines whether two specified instances of <see cref="UALocalDiscoveryQuery"/> are not equal.
    /// </summary>
    /// <param name="left">The first object to compare.</param>
    /// <param name="right">The second object to compare.</param>
    /// <returns><c>true</c> if the value of left is not the same as the value of right. plus c:See cref="M:Object.Equals" /&gt;;
    /// otherwise,<c>false</c>.</returns>
    public static bool operator !=([CanBeNull] UALocalDiscoveryQuery left, [CanBeNull] UALocalDiscoveryQuery right)
    {
        return !Equals(left, right);
    }
    #endregion // Operator Overloads

    #region Public Properties

    /// <summary>
    /// Every assignment path rejects null or maps it to an empty string, so this field is never
    /// null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _discoveryHost;
    /// <summary>
    /// The name of the machine that runs the discovery server that will be used for performing the discovery.
    /// </summary>
    [System.ComponentModel.DefaultValue("localhost")]
    [Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
    [System.ComponentModel.DisplayName("Discovery Host")]
    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Testing.ValidValues(typeof(string))]
    [Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.52.184.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.PropertyBehavior(true)]
    public string DiscoveryHost
    {
        get { return this._discoveryHost; }
        set
        {
            // Null throws, but an empty string is accepted.
            Always.RequiresNotNull(value, "value");

            this._discoveryHost = value;
        }
    }
    #endregion // Public Properties


    #region Object Model

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Only an object of exactly this type can be equal, so an instance of the base query with
        // the same values is not.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UALocalDiscoveryQuery)obj);
    }

    /// <summary>
    /// Determines whether this <see cref="UALocalDiscoveryQuery"/> and a specified <see cref="UALocalDiscoveryQuery"/> have the same value.
    /// </summary>
    /// <param name="other">A <see cref="UALocalDiscoveryQuery"/> to compare to this instance (can be <see langword="null"/>).</param>
    /// <returns><c>true</c> if the value of the other parameter is the same as and the value of this <see cref="UALocalDiscoveryQuery"/>; otherwise, <c>false</c>.</returns>
    public bool Equals([CanBeNull] UALocalDiscoveryQuery other)
    {
        if (ReferenceEquals(null, other))
            return false;

        // String.Equals on two strings compares ordinally and is case-sensitive, so "LOCALHOST"
        // and "localhost" are different queries.
        return
            base.Equals(other) &&
            String.Equals(DiscoveryHost, other.DiscoveryHost);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures such as a hash table.</returns>
    public override int GetHashCode()
    {
        // Combines the base hash with the host hash and uses only values that Equals compares, so
        // equal queries hash alike. For example, a base hash of 2 gives 2 * 397 = 794, which is
        // then XORed with the host's hash. Overflow wraps in an unchecked context. DiscoveryHost
        // is never null, so the call cannot throw here.
        return base.GetHashCode() * 397 ^ DiscoveryHost.GetHashCode();
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        // Returns only the host, which is also the COM DisplayString, so two queries that differ
        // only in application types print the same.
        return DiscoveryHost;
    }


    /// <summary>
    /// Clones this object.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // Cloning goes through the copy constructor, not through the serialization engine.
        return DeepClone();
    }
    #endregion // Standard object model


    #region Serialization
    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.
    /// </param>
    /// <param name="context">The destination (<see cref="StreamingContext"/>) for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">info is a null reference (Nothing in Visual Basic).</exception>
    /// <exception cref="SecurityException">The caller does not have the required permission.</exception>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before the base call so a null info fails with this parameter name.
        Always.RequiresNotNull(info, "info");

        // The base data is stored first. The serialization constructor relies on the base
        // constructor to read it back.
        base.GetObjectData(info, context);

        // The key "DiscoveryHost" must match the key read by the serialization constructor.
        info.AddValue("DiscoveryHost", DiscoveryHost);
    }
    #endregion // Serialization


    #region COM-Specific
    string ComTypes._UALocalDiscoveryQuery.DisplayString
    {
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        get
        {
            return this.ToString();
        }
    }
    string ComTypes._UALocalDiscoveryQuery.DiscoveryHost
    {
        get { return this.DiscoveryHost; }
        // COM clients can pass a null string, so null is stored as an empty string here rather
        // than reaching the public setter, which throws on null.
        set { this.DiscoveryHost = value ?? ""; }
    }
    Type ComTypes._UALocalDiscoveryQuery.GetType()
    {
        return GetType();
    }
    #endregion // COM-Specific

    #region XML serialization support
    /// <summary>
    /// XML deserialization (from <see cref="XmlElement"/>).
    /// Called from the "reader" version of the royal XML serialization/deserialization routines.
    /// </summary>
    /// <param name="reader">The reader to read the XML element's content from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // The reader is forward-only, so this element is read after the base class's elements, in
        // the same order WriteXmlElement writes them. A missing element yields an empty string,
        // not DefaultDiscoveryHost, so the default passed here must stay the same as the one
        // passed when writing.
        this.DiscoveryHost = reader.ReadElementContentAsStringWithDefault("DiscoveryHost", this.XmlNs, "");
    }

    /// <summary>
    /// XML serialization (into <see cref="XmlElement"/>).
    /// Called from the "writer" version of the royal XML serialization/deserialization routines.
    /// </summary>
    /// <param name="writer">The writer to write the XML element's content to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // Written after the base elements to match the read order. The default value "" must match
        // the one used in ReadXmlElement, or the host will not round-trip.
        writer.WriteElementStringWithDefault("DiscoveryHost", this.XmlNs, this.DiscoveryHost, "");
    }

    /// <summary>
    /// The namespace comes from this type's data contract, and reading and writing must use the
    /// same one.
    /// </summary>
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #region Royal copy constructor pattern
    /// <summary>
    /// Deep clone -- used by the "royal copy constructor" pattern.
    /// It is weakly typed for architectural reasons.
    /// </summary>
    /// <returns>Deep clone.</returns>
    [NotNull]
    private UALocalDiscoveryQuery DeepClone()
    {
        return new UALocalDiscoveryQuery(this);
    }
    #endregion // Royal copy constructor pattern

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion // Invariant

    #endregion // XML serialization support
}
}
