using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Gds.Internal;

/// <summary>
/// OPC-UA Trust List Data Type.
/// </summary>
[ComVisible(false)]
[Serializable]
[DisplayName("OPC-UA Trust List Data Type")]
public class UATrustListDataType : Info
{
	[ItemNotNull]
	[NotNull]
	private PkiCertificateCollection _issuerCertificates;

	[ItemNotNull]
	[NotNull]
	private Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> _issuerCrls;

	[ItemNotNull]
	[NotNull]
	private PkiCertificateCollection _trustedCertificates;

	[ItemNotNull]
	[NotNull]
	private Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> _trustedCrls;


	/// <summary>
	/// Initializes a new instance of the <see cref="UATrustListDataType"/> class.
	/// </summary>
	/// <remarks>
	///   This is the default constructor.
	/// </remarks>
	public UATrustListDataType() : this(UATrustListMasks.None, Array.Empty<IPkiCertificate>(),
		Array.Empty<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>(), Array.Empty<IPkiCertificate>(),
		Enumerable.Empty<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>())
	{
	}

	/// <summary>
	/// Initializes  a new instance of the <see cref="UATrustListDataType"/> class.
	/// </summary>
	/// <remarks>
	///   This is the copy constructor.
	/// </remarks>
	/// <param name="trustList">The trust list to copy.</param>
	public UATrustListDataType([NotNull] UATrustListDataType trustList) : this(
		trustList.PassThroughNonNull(nameof(trustList)).SpecifiedLists,
		new PkiCertificateCollection(trustList.PassThroughNonNull(nameof(trustList)).TrustedCertificates),
		new Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>(trustList
			.PassThroughNonNull(nameof(trustList)).TrustedCrls.ToList()),
		new PkiCertificateCollection(trustList.PassThroughNonNull(nameof(trustList)).IssuerCertificates),
		new Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>(
			trustList.PassThroughNonNull(nameof(trustList)).IssuerCrls.ToList()))
	{
	}

	/// <summary>
	/// Initializes  a new instance of the <see cref="UATrustListDataType"/> class.
	/// </summary>
	/// <param name="specifiedLists">Determines which lists will be used.</param>
	/// <param name="trustedCertificates">The trusted certificates.</param>
	/// <param name="trustedCrls">The CRLs for the trusted certificates.</param>
	/// <param name="issuerCertificates">The issuer certificates.</param>
	/// <param name="issuerCrls">The CRLs for the issuer certificates.</param>
	public UATrustListDataType(UATrustListMasks specifiedLists, [NotNull]
										   IEnumerable<IPkiCertificate> trustedCertificates,
										   [NotNull] IEnumerable<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> trustedCrls, [NotNull]
										   IEnumerable<IPkiCertificate> issuerCertificates,
										   [NotNull] IEnumerable<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> issuerCrls) : this(
		specifiedLists,
		new PkiCertificateCollection(
			trustedCertificates.PassThroughNonNull(nameof(trustedCertificates)).ToArray()),
		new Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>(trustedCrls.PassThroughNonNull(nameof(trustedCrls))
			.ToList()),
		new PkiCertificateCollection(
			issuerCertificates.PassThroughNonNull(nameof(issuerCertificates)).ToArray()),
		new Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>(issuerCrls.PassThroughNonNull(nameof(issuerCrls)).ToList()))
	{
	}


	/// <summary>
	/// Initializes  a new instance of the <see cref="UATrustListDataType"/> class.
	/// </summary>
	/// <param name="specifiedLists">Determines which lists will be used.</param>
	/// <param name="trustedCertificates">The trusted certificates.</param>
	/// <param name="trustedCrls">The CRLs for the trusted certificates.</param>
	/// <param name="issuerCertificates">The issuer certificates.</param>
	/// <param name="issuerCrls">The CRLs for the issuer certificates.</param>
	public UATrustListDataType(UATrustListMasks specifiedLists,
												   [ItemNotNull] [NotNull] PkiCertificateCollection trustedCertificates, [ItemNotNull] [NotNull]
										   Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> trustedCrls, [ItemNotNull]
										   [NotNull] PkiCertificateCollection issuerCertificates, [ItemNotNull] [NotNull]
										   Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> issuerCrls)
	{
		// Only the elements are checked here, and the collections are stored as they are, not
		// copied. Every public constructor above builds fresh collections, so they never share
		// storage with the caller. Callers of this overload do share storage with the new
		// instance.
		trustedCertificates.RequiresAllNotNull(nameof(trustedCertificates));
		trustedCrls.RequiresAllNotNull(nameof(trustedCrls));

		issuerCertificates.RequiresAllNotNull(nameof(issuerCertificates));
		issuerCrls.RequiresAllNotNull(nameof(issuerCrls));


		SpecifiedLists = specifiedLists;
		_issuerCertificates = issuerCertificates;
		_issuerCrls = issuerCrls;
		_trustedCertificates = trustedCertificates;
		_trustedCrls = trustedCrls;
	}

	/// <summary>
	/// Initializes  a new instance of the <see cref="UATrustListDataType"/> class,
	/// using serialized data contained in the specified <see cref="SerializationInfo"/> instance.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
	/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
	protected UATrustListDataType([NotNull] SerializationInfo info, StreamingContext context) :
		base(info.PassThroughNonNull(nameof(info)), context)
	{
		// This check is redundant, because the base call already passed info through the null
		// check. It is kept in front of the reads that follow.
		info.RequiresNotNull(nameof(info));

		// The CRL collections are read as BaseLib X509Crl instances. These keys must stay the same
		// as the ones written in GetObjectData.
		SpecifiedLists = info.GetObject<UATrustListMasks>(nameof(SpecifiedLists));
		_issuerCertificates = info.GetObjectNotNull<PkiCertificateCollection>(nameof(IssuerCertificates));
		_issuerCrls = info.GetObjectNotNull<Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>>(
			nameof(IssuerCrls));
		_trustedCertificates =
			info.GetObjectNotNull<PkiCertificateCollection>(nameof(TrustedCertificates));
		_trustedCrls =
			info.GetObjectNotNull<Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>>(
				nameof(TrustedCrls));
	}

	/// <summary>
	/// Determines whether the specified instances are equal.
	/// </summary>
	/// <param name="left">The first instance to compare.</param>
	/// <param name="right">The second instance to compare.</param>
	/// <returns>
	/// <c>True</c>, if the specified instances are equal; otherwise <c>false</c>.
	/// </returns>
	/// <remarks>
	/// <b>Note to callers:</b> This is the counterpart of the <see cref="Equals(object)"/> method, and should be equivalent.
	/// </remarks>
	public static bool operator ==([CanBeNull] UATrustListDataType left, [CanBeNull] UATrustListDataType right)
	{
		return Equals(left, right);
	}

	/// <summary>
	/// Determines whether the specified instances are not equal.
	/// </summary>
	/// <param name="left">The first instance to compare.</param>
	/// <param name="right">The second instance to compare.</param>
	/// <returns>
	/// <c>True</c>, if the specified instances are not equal; otherwise <c>false</c>.
	/// </returns>
	/// <remarks>
	/// <b>Note to callers:</b> This is the negation of the <see cref="op_Equality(UATrustListDataType,UATrustListDataType)"/> operator; for details on how the comparison is done, see there.
	/// </remarks>
	public static bool operator !=([CanBeNull] UATrustListDataType left, [CanBeNull] UATrustListDataType right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// The certificates of the trusted CAs.
	/// </summary>
	[Description("The list of CA certificates which are necessary to validate application certificates.")]
	[DisplayName("Issuer Certificates")]
	[ItemNotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public PkiCertificateCollection IssuerCertificates
	{
		get => _issuerCertificates;

		set
		{
			// A setter stores the given collection by reference after rejecting null elements.
			// Later changes made through that reference are not checked again.
			value.RequiresAllNotNull(nameof(value));
			_issuerCertificates = value;
		}
	}


	/// <summary>
	/// The CRLs of the issuer certificates.
	/// </summary>
	[Description("The CRLs for the CA certificates in the issuer certificates list.")]
	[DisplayName("Issuer CRLs")]
	[ItemNotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[TypeConverter(typeof(CollectionConverter))]
	public Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> IssuerCrls
	{
		get => _issuerCrls;

		set
		{
			value.RequiresAllNotNull(nameof(value));
			_issuerCrls = value;
		}
	}

	/// <summary>
	/// Determines which lists will be used.
	/// </summary>
	[Description("A bit mask which indicates which lists contain information.")]
	[DefaultValue(UATrustListMasks.None)]
	[DisplayName("Specified Lists")]
	[PropertyBehavior(true)]
	public UATrustListMasks SpecifiedLists { get; set; }

	/// <summary>
	/// The certificates of the trusted certificates.
	/// </summary>
	[Description("The list of application and CA certificates which are trusted.")]
	[DisplayName("Trusted Certificates")]
	[ItemNotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	public PkiCertificateCollection TrustedCertificates
	{
		get => _trustedCertificates;

		set
		{
			value.RequiresAllNotNull(nameof(value));
			_trustedCertificates = value;
		}
	}

	/// <summary>
	/// The CRLs of the trusted certificates.
	/// </summary>
	[Description("The CRLs for the certificates in the trusted certificates list.")]
	[DisplayName("Trusted CRLs")]
	[ItemNotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[TypeConverter(typeof(CollectionConverter))]
	public Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl> TrustedCrls
	{
		get => _trustedCrls;

		set
		{
			value.RequiresAllNotNull(nameof(value));
			_trustedCrls = value;
		}
	}

	#region Overrides of Object

	/// <summary>
	/// Determines whether the specified instance is equal to the current instance.
	/// </summary>
	/// <param name="obj">The instance to compare with the current instance.</param>
	/// <returns>
	/// <c>true</c>, if the specified instance is equal to the current instance; otherwise, <c>false</c>.
	/// </returns>
	public override bool Equals(object obj)
	{
		// An exact type match is required, so a derived instance never equals a base instance,
		// even with identical lists.
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((UATrustListDataType) obj);
	}

	#endregion

	/// <summary>
	/// Determines whether the specified instance is equal to the current instance.
	/// </summary>
	/// <param name="other">The other instance to compare with the current instance.</param>
	/// <returns>
	/// <c>true</c>, if the specified instance is equal to the current instance; otherwise, <c>false</c>.
	/// </returns>
	public bool Equals([CanBeNull] UATrustListDataType other)
	{
		if (other is null)
			return false;
		// Every list is compared in order, and SequenceEqual on the elements decides equality.
		// Reordering the certificates makes two trust lists unequal.
		return base.Equals(other) && IssuerCertificates.SequenceEqual(other.IssuerCertificates) &&
		       IssuerCrls.SequenceEqual(other.IssuerCrls) && (SpecifiedLists == other.SpecifiedLists) &&
		       TrustedCertificates.SequenceEqual(other.TrustedCertificates) &&
		       TrustedCrls.SequenceEqual(other.TrustedCrls);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	/// <returns>
	/// A hash code for the current instance.
	/// </returns>
	public override int GetHashCode()
	{
		// Multiplying by 397 and XOR-ing may overflow; unchecked makes it wrap instead of
		// throwing.
		unchecked
		{
			// Only SpecifiedLists and TrustedCertificates feed the hash. Any pair that is equal by
			// Equals therefore still gets the same hash, because both fields are part of equality.
			// For example, two lists that differ only in their CRLs collide.
			var hashCode = base.GetHashCode();
			hashCode = (hashCode * 397) ^ SpecifiedLists.GetHashCode();
			hashCode = (hashCode * 397) ^ TrustedCertificates.HashCodeOfElements();
			return hashCode;
		}
	}

	/// <summary>
	/// Creates a new instance containing the same data.
	/// </summary>
	/// <returns>
	/// The newly created instance.
	/// </returns>
	/// <remarks>
	/// From <see cref="ICloneable"/>.
	/// </remarks>
	public override object Clone()
	{
		return DeepClone();
	}

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
	/// </summary>
	/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param> 
	/// <param name="context">The destination for this serialization.</param>
	/// <remarks>From <see cref="ISerializable"/>.</remarks>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.RequiresNotNull(nameof(info));

		base.GetObjectData(info, context);

		info.AddValue(nameof(SpecifiedLists), SpecifiedLists);
		// The backing fields are written directly; they hold the same references the properties
		// return.
		info.AddValue(nameof(IssuerCertificates), _issuerCertificates);
		info.AddValue(nameof(IssuerCrls), _issuerCrls);
		info.AddValue(nameof(TrustedCertificates), _trustedCertificates);
		info.AddValue(nameof(TrustedCrls), _trustedCrls);
	}

	[NotNull]
	private UATrustListDataType DeepClone()
	{
		// The copy constructor creates new collections that hold the same certificate and CRL
		// element references. Adding to or removing from the copy does not affect the original.
		return new UATrustListDataType(this);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// These Reset and ShouldSerialize pairs are found by name through reflection. An empty list
	/// counts as the default and is not written.
	/// </summary>
	private void ResetIssuerCertificates()
	{
		IssuerCertificates = new PkiCertificateCollection();
	}

	private bool ShouldSerializeIssuerCertificates()
	{
		return IssuerCertificates.Count != 0;
	}

	private void ResetIssuerCrls()
	{
		IssuerCrls = new Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>();
	}

	private bool ShouldSerializeIssuerCrls()
	{
		return IssuerCrls.Count != 0;
	}

	private void ResetTrustedCertificates()
	{
		TrustedCertificates = new PkiCertificateCollection();
	}

	private bool ShouldSerializeTrustedCertificates()
	{
		return TrustedCertificates.Count != 0;
	}

	private void ResetTrustedCrls()
	{
		TrustedCrls = new Collection<BriviNex.BaseLib.Security.Cryptography.X509Certificates.X509Crl>();
	}

	private bool ShouldSerializeTrustedCrls()
	{
		return TrustedCrls.Count != 0;
	}
}
