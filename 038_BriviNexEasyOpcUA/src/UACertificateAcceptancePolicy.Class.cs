using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ArgumentChecking;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA
{

/// <summary>
/// Contains parameters that determine which certificates are accepted.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UACertificateAcceptancePolicy))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[ComVisible(true)]
[Description("Contains parameters that determine which certificates are accepted.")]
[Designable]
[Instances(typeof(UACertificateAcceptancePolicy))]
[Instances(
    "BriviNex.AlleRoFactory.UACertificateAcceptancePolicyInstances, BriviNex.AlleRoFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Guid("2CBA7587-F230-4655-88A8-D14C05F3E470")]
[KnownType(typeof(StringSet))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public partial class UACertificateAcceptancePolicy : Parameters, _UACertificateAcceptancePolicy, ICloneable
{
    [NotNull]
    public static UACertificateAcceptancePolicy Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
            return new UACertificateAcceptancePolicy();
        }
    }

    /// <summary>
    /// Specifies the default value for the
    /// <see cref="AcceptAnyCertificate">UACertificateAcceptancePolicy.AcceptAnyCertificate Property</see>.
    /// </summary>
    public const bool DefaultAcceptAnyCertificate = false;

    /// <summary>
    /// Specifies the default value for the
    /// <see cref="AllowUserAcceptCertificate">UACertificateAcceptancePolicy.AllowUserAcceptCertificate Property</see>.
    /// </summary>
    public const bool DefaultAllowUserAcceptCertificate = true;

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UACertificateAcceptancePolicy()
    {
        this.AcceptAnyCertificate = DefaultAcceptAnyCertificate;
        this.AllowUserAcceptCertificate = DefaultAllowUserAcceptCertificate;
        this.TrustedEndpointUrlStrings = DefaultTrustedEndpointUrlStrings;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="policy">The instance of this class to copy.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public UACertificateAcceptancePolicy([NotNull] UACertificateAcceptancePolicy policy)
    {
        policy.RequiresNotNull("policy");
        this.AcceptAnyCertificate = policy.AcceptAnyCertificate;
        this.AllowUserAcceptCertificate = policy.AllowUserAcceptCertificate;
        this.TrustedEndpointUrlStrings = new StringSet(policy.TrustedEndpointUrlStrings);
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Serialization context.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected UACertificateAcceptancePolicy([NotNull] SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        info.RequiresNotNull("info");
        this.AcceptAnyCertificate = info.GetBoolean("AcceptAnyCertificate");
        this.AllowUserAcceptCertificate = info.GetBoolean("AllowUserAcceptCertificate");
        this.TrustedEndpointUrlStrings = (StringSet)info.GetValue("TrustedEndpointUrlStrings", typeof(StringSet));
    }

    #region Helper Object Cloning

    object ICloneable.Clone()
    {
        return this.Clone();
    }

    #endregion

    #region Equality

    /// <summary>
    /// Determines whether two <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see>
    /// instances are equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns>true if the instances are equal; otherwise, false.</returns>
    public static bool operator ==([CanBeNull] UACertificateAcceptancePolicy left, [CanBeNull] UACertificateAcceptancePolicy right)
    {
        return object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether two <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see>
    /// instances are not equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns>true if the instances are not equal; otherwise, false.</returns>
    public static bool operator !=([CanBeNull] UACertificateAcceptancePolicy left, [CanBeNull] UACertificateAcceptancePolicy right)
    {
        return !object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Object">object</see> to compare with this instance.</param>
    /// <returns>true if the specified <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see> is equal to this instance; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj.GetType() != this.GetType())
            return false;

        return this.Equals((UACertificateAcceptancePolicy) obj);
    }

    /// <summary>
    /// Determines whether the specified <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see>
    /// is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see>
    /// to compare with this instance.</param>
    /// <returns>true if the specified <see cref="UACertificateAcceptancePolicy">UACertificateAcceptancePolicy</see>
    /// is equal to this instance; otherwise, false.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] UACertificateAcceptancePolicy other)
    {
        other.RequiresNotNull("other");

        return
            (this.AcceptAnyCertificate == other.AcceptAnyCertificate) &&
            (this.AllowUserAcceptCertificate == other.AllowUserAcceptCertificate) &&
            this.TrustedEndpointUrlStrings.SetEquals(other.TrustedEndpointUrlStrings);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like
    /// a hash table.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            return (this.AcceptAnyCertificate.GetHashCode() * 397) ^
                (this.AllowUserAcceptCertificate.GetHashCode() * 397) ^
                this.TrustedEndpointUrlStrings.Aggregate(0, (current, s) => current ^ s.GetHashCode());
        }
    }

    #endregion

    #region Public Instance Properties - Taken From UACertificateAcceptancePolicy

    /// <summary>
    /// Determines whether the client accepts any server certificate, even if a certificate validation error occurs.
    /// </summary>
    [DefaultValue(DefaultAcceptAnyCertificate)]
    [Description("Determines whether the client accepts any server certificate, " +
        "even if a certificate validation error occurs.")]
    [PropertyBehavior(true)]
    [DataMember]
    [ValidValue(true), ValidValue(false)]
    public bool AcceptAnyCertificate { get; set; }

    /// <summary>
    /// Determines whether the interactive user can be prompted to and accept a server certificate
    /// that has failed other validation checks.
    /// </summary>
    [DefaultValue(DefaultAllowUserAcceptCertificate)]
    [Description(@"Determines whether the interactive user can be prompted to and accept a server certificate " +
        @"that has failed other validation checks.")]
    [PropertyBehavior(true)]
    [DataMember]
    [ValidValue(true), ValidValue(false)]
    public bool AllowUserAcceptCertificate { get; set; }

    /// <summary>
    /// An array of endpoint URLs that are always trusted, without regard for the certificate provided.
    /// </summary>
    [Description(@"An array of endpoint URLs that are always trusted, without regard for the certificate provided.")]
    [PropertyBehavior(true)]
    [Editor("BriviNex.BaseLib.Design.StringSetEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [RefreshProperties(RefreshProperties.All)]
    [DataMember]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public StringSet TrustedEndpointUrlStrings { get; set; }

    /// <summary>
    /// Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard
    /// for the certificate provided.
    /// </summary>
    /// <param name="endpointUrlString">The endpoint URL to trust.</param>
    [Description(@"Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, " +
        @"without regard for the certificate provided.")]
    [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public void TrustEndpointUrlString([NotNull] string endpointUrlString)
    {
        endpointUrlString.RequiresNotNull("endpointUrlString");

        this.TrustedEndpointUrlStrings.Add(endpointUrlString);
    }

    /// <summary>
    /// Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard
    /// for the certificate provided.
    /// </summary>
    /// <param name="endpointUrlString">The endpoint URL to no longer trust.</param>
    [Description(@"Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, " +
        @"without regard for the certificate provided.")]
    [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Untrust")]
    public void DistrustEndpointUrlString([NotNull] string endpointUrlString)
    {
        endpointUrlString.RequiresNotNull("endpointUrlString");

        this.TrustedEndpointUrlStrings.Remove(endpointUrlString);
    }

    /// <summary>
    /// Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.
    /// </summary>
    /// <param name="endpointUrlString">The endpoint URL to evaluate.</param>
    /// <returns>True if the endpoint URL string is a member of the collection. False otherwise.</returns>
    [Description(@"Determines whether a given endpoint URL is always trusted, without regard " +
        @"for the certificate provided.")]
    [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    public bool IsEndpointUrlStringTrusted([NotNull] string endpointUrlString)
    {
        endpointUrlString.RequiresNotNull("endpointUrlString");

        return this.TrustedEndpointUrlStrings.Contains(endpointUrlString);
    }

    void _UACertificateAcceptancePolicy.DistrustEndpointUrlString(string endpointUrlString)
    {
        this.DistrustEndpointUrlString(endpointUrlString ?? "");
    }

    bool _UACertificateAcceptancePolicy.IsEndpointUrlStringTrusted(string endpointUrlString)
    {
        return this.IsEndpointUrlStringTrusted(endpointUrlString ?? "");
    }

    void _UACertificateAcceptancePolicy.TrustEndpointUrlString(string endpointUrlString)
    {
        this.TrustEndpointUrlString(endpointUrlString ?? "");
    }

    #endregion

    #region Serialization

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the information needed to serialize the target object.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Serialization context.</param>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        info.AddValue("AcceptAnyCertificate", this.AcceptAnyCertificate);
        info.AddValue("AllowUserAcceptCertificate", this.AllowUserAcceptCertificate);
        info.AddValue("TrustedEndpointUrlStrings", this.TrustedEndpointUrlStrings);
    }

    /// <summary>
    /// Reads the element of the XML serialization of this instance.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    /// <remarks>
    /// Descendant classes should override both <b>ReadXmlElement</b> and
    /// <see cref="WriteXmlElement">WriteXmlElement</see>.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // Documents written when any certificate was accepted by default leave the element out
        // for true, so a missing element still reads as true.
        this.AcceptAnyCertificate = reader.ReadElementContentAsBooleanWithDefault(
            "AcceptAnyCertificate", this.XmlNs, true);
        this.AllowUserAcceptCertificate = reader.ReadElementContentAsBooleanWithDefault(
            "AllowUserAcceptCertificate", this.XmlNs, DefaultAllowUserAcceptCertificate);

        if (reader.IsStartElement("TrustedEndpointUrlStrings", this.XmlNs))
        {
            this.TrustedEndpointUrlStrings = reader.DeserializeNotNull<StringSet>("TrustedEndpointUrlStrings", this.XmlNs);
        }
        else
        {
            this.TrustedEndpointUrlStrings.Clear();
        }
    }

    /// <summary>
    /// Writes the element of the XML serialization of this instance.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    /// <remarks>
    /// Descendant classes should override both <see cref="ReadXmlElement">ReadXmlElement</see> and
    /// <b>WriteXmlElement</b>.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        writer.WriteElementStringAsBooleanWithDefault(
            "AcceptAnyCertificate", this.XmlNs, this.AcceptAnyCertificate, true);
        writer.WriteElementStringAsBooleanWithDefault(
            "AllowUserAcceptCertificate", this.XmlNs, this.AllowUserAcceptCertificate,
            DefaultAllowUserAcceptCertificate);

        if (this.ShouldSerializeTrustedEndpointUrlStrings())
        {
            writer.Serialize("TrustedEndpointUrlStrings", this.XmlNs, this.TrustedEndpointUrlStrings);
        }
    }

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "http://brivinex.com/schemas/BriviNex/EasyOpc/UA";
        }
    }

    protected void ResetTrustedEndpointUrlStrings()
    {
        this.TrustedEndpointUrlStrings = DefaultTrustedEndpointUrlStrings;
    }

    protected bool ShouldSerializeTrustedEndpointUrlStrings()
    {
        return !this.TrustedEndpointUrlStrings.SetEquals(DefaultTrustedEndpointUrlStrings);
    }

    #endregion

    #region Private Methods

    [NotNull]
    private UACertificateAcceptancePolicy Clone()
    {
        ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
        return new UACertificateAcceptancePolicy(this);
    }

    #endregion

    System.Type _UACertificateAcceptancePolicy.GetType()
    {
        return base.GetType();
    }

    string _UACertificateAcceptancePolicy.DisplayString
    {
        get
        {
            return this.ToString();
        }
    }

    string _UACertificateAcceptancePolicy.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return ((_Parameters)this).StandardName;
        }
        set
        {
            ((_Parameters)this).StandardName = value;
        }
    }
}

}
