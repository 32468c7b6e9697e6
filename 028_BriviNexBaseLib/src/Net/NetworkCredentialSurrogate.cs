using System.Diagnostics.Contracts;
using System.Net;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Net
{
/// <summary>
/// XML-serializable version of <see cref="NetworkCredential"/> (several of its properties are defined as Object,
/// which makes it impossible to use with XmlSerializer).
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class NetworkCredentialSurrogate
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NetworkCredentialSurrogate" /> class.
    /// </summary>
    public NetworkCredentialSurrogate()
        : this(new NetworkCredential())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NetworkCredentialSurrogate" /> class.
    /// </summary>
    /// <param name="networkCredential">Network credential to work with.</param>
    public NetworkCredentialSurrogate([NotNull] NetworkCredential networkCredential)
    {
        // Validated here because every property below dereferences NetworkCredential without a
        // null check.
        ContractUtils.RequiresNotNull(networkCredential, "networkCredential");

        // The given instance is stored, not copied. Later changes made through this wrapper are
        // visible to the caller's NetworkCredential, and the reverse also holds.
        NetworkCredential = networkCredential;
    }

    /// <summary>
    /// An <see cref="NetworkCredential"/> object.
    /// </summary>
    [NotNull]
    [XmlIgnore]
    public NetworkCredential NetworkCredential { get; private set; }

    /// <summary>
    /// The domain or computer name that verifies the credentials.
    /// </summary>
    [CanBeNull]
    public string Domain
    {
        // XmlSerializer reads and writes these string properties, while NetworkCredential itself
        // is XmlIgnore. These three properties are therefore the only state that goes to XML and
        // comes back; other NetworkCredential data, such as SecurePassword set separately, is not
        // persisted.
        get { return NetworkCredential.Domain; }
        set { NetworkCredential.Domain = value; }
    }

    /// <summary>
    /// The password for the user name associated with the credentials.
    /// </summary>
    [CanBeNull]
    public string Password
    {
        get { return NetworkCredential.Password; }
        // A password set here is written to XML as readable text when serialized.
        set { NetworkCredential.Password = value; }
    }

    /// <summary>
    /// The user name associated with the credentials.
    /// </summary>
    [CanBeNull]
    public string UserName
    {
        get { return NetworkCredential.UserName; }
        set { NetworkCredential.UserName = value; }
    }

    // ReSharper disable once UnusedMember.Local -- It is checked internally
    [UsedImplicitly]
    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // Holds because both constructors set the property and its setter is private. The
        // parameterless constructor that XmlSerializer needs passes a fresh NetworkCredential.
        Contract.Invariant(NetworkCredential != null);
    }
}
}
