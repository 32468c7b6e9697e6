using System;
using System.Diagnostics.Contracts;
using System.Net;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Net
{
	/// <summary>
	/// Surrogate type for NetworkCredential.
	///  </summary>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class NetworkCredentialSurrogate
	{
		/// <summary>
		/// Default constructor.
		///  </summary>
		public NetworkCredentialSurrogate()
			: this(new NetworkCredential())
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="networkCredential">Network credential object to be used for setting and getting the values.</param>
		public NetworkCredentialSurrogate([NotNull] NetworkCredential networkCredential)
		{
			// The surrogate always wraps a credential, so every property accessor depends on this
			// precondition. The default constructor meets it by passing a new, empty
			// NetworkCredential.
			Contract.Requires<ArgumentNullException>(networkCredential != null, "networkCredential");
			// The instance is stored as given, not copied, so changes made through the surrogate
			// appear on the caller's credential.
			NetworkCredential = networkCredential;
		}

		/// <summary>
		/// The domain or computer name that verifies the credentials.
		/// </summary>
		[CanBeNull]
		public string Domain
		{
			// Domain, Password and UserName keep no fields of their own. XML serialization reads
			// and writes these three properties, while the wrapped credential object is excluded
			// by XmlIgnore.
			get => NetworkCredential.Domain;
			set => NetworkCredential.Domain = value;
		}

		/// <summary>
		/// The password for the user name associated with the credentials.
		/// </summary>
		[CanBeNull]
		public string Password
		{
			get => NetworkCredential.Password;
			// The password is passed straight through, so it is serialized as plain text with the
			// other properties.
			set => NetworkCredential.Password = value;
		}

		/// <summary>
		/// The user name associated with the credentials.
		/// </summary>
		[CanBeNull]
		public string UserName
		{
			get => NetworkCredential.UserName;
			set => NetworkCredential.UserName = value;
		}

		/// <summary>
		/// Network credential object to be used for setting and getting the values.
		///  </summary>
		[XmlIgnore]
		[NotNull]
		public NetworkCredential NetworkCredential { get; private set; }
	}
}
