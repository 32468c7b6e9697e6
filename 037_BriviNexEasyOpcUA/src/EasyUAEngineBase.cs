/*
 * Base engine that sets up and checks licensing for the UA client. Its constructor hooks
 * app-domain unload and process exit to Dispose, starts the licensing, activates the license and
 * logs its serial number, issuer and subject. It then begins the external connection.
 * CheckLicenseValidity tests the license in a fixed order: platform, then option, then the
 * licensing's own field checks. It returns a LicenseException instead of throwing, and it logs
 * only when validity changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit;
using License = BriviNex.BaseLib.Licensing.License;
using Resource = BriviNex.EasyOpc.UA.Resource1;


namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// An implementation base class (designed to be used non-publicly 
	/// by internal stuff, which is a little bit confusing to the users of the
	/// base library).
	/// </summary>
	class EasyUAEngineBase : UASmartEngine
	{
		protected const string OptionName = "EasyUAClient";

		/// <summary>
		/// Holds 1 when the last check found the license valid and 0 otherwise. It starts at 0 and
		/// is swapped atomically in CheckLicenseValidity.
		/// </summary>
		private int _licenseValid;

		/// <summary>
		/// Licensing
		/// </summary>
		[NotNull]
		protected readonly ILicensing Licensing =
			new EasyUALicensing(EasyUA.ALLERO_SECRET_BASE, EasyUA.ALLERO_LICENSING_COMPONENT_NAME, "Multipurpose", EasyUA.ALLERO_VERSION_NUMBER,
				new DateTime(EasyUA.EASY_RELEASE_DATE_YEAR, EasyUA.EASY_RELEASE_DATE_MONTH, EasyUA.EASY_RELEASE_DATE_DAY).ToFileTimeUtc());

		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "b")]
		protected EasyUAEngineBase()
		{
			AppDomain.CurrentDomain.DomainUnload += DomainUnloadHandler;

			// Avoid deadlock in Dispose when called by IExcRtdServer.CompleteData RPC call (inside ProcessExit event).
			// http://msdn.microsoft.com/en-us/library/system.appdomain.processexit.aspx
			AppDomain.CurrentDomain.ProcessExit += ProcessExitHandler;

			// Licensing
			Licensing.Start();
			bool b = Licensing.ActivateLicense();
			// The license is read only after Start and ActivateLicense, so the logged fields come
			// from the activated license.
			License license = Licensing.License;
			EasyUAClientEventSource.Log.LicensingStarted(license.GetDWordField("SerialNumber"), license.GetStringField("IssuerName"),
				license.GetStringField("SubjectName"));

			// Open the external connection.
			BeginExternalConnect(null, null);
		}

		[NotNull]
		private static LicenseException CreateLicenseException([NotNull, LocalizationRequired(true)] string message)
		{
			// Ties the exception to the EasyUAClient type with no instance, carrying one of the
			// localized resource messages.
			return new LicenseException(typeof(EasyUAClient), null, message);
		}

		[NotNull]
		public EasyUAEngineParameters EasyEngineParameters
		{
			get
			{
				// Throws InvalidCastException if the parameter set is not an
				// EasyUAEngineParameters; CreateClientEngineParameters is the override that
				// creates that type.
				return (EasyUAEngineParameters) SmartEngineParameters;
			}
		}

		/// <summary>
		/// Factory method to create base engine parameter set.
		/// </summary>
		[NotNull]
		protected override UAClientEngineParameters CreateClientEngineParameters()
		{
			return new EasyUAEngineParameters();
		}

		/// <summary>
		/// Checks the validity of the license.
		/// </summary>
		[CanBeNull]
		protected LicenseException CheckLicenseValidity([CanBeNull] string caller = null)
		{
			if (!string.IsNullOrEmpty(caller))
				throw new NotImplementedException();

			// Reads the license current at call time; a null result from the check means it is
			// valid.
			License license = Licensing.License;
			LicenseException licenseException = CheckLicenseValidity(license, caller);
			bool newValid = licenseException == null;
			// Exchange stores the new state and returns the previous one in a single atomic step,
			// so only one caller observes each transition. Because the field starts at 0, a first
			// valid check logs LicensingCheckValid, while a first invalid check logs nothing.
			bool oldValid = Interlocked.Exchange(ref _licenseValid, (newValid ? 1 : 0)) != 0;
			if (newValid != oldValid)
			{
				if (newValid)
				{
					EasyUAClientEventSource.Log.LicensingCheckValid();
				}
				else
				{
					EasyUAClientEventSource.Log.LicensingCheckInvalid(licenseException.Message);
				}
			}

			return licenseException;
		}

		/// <summary>
		/// Checks the validity of the license.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private LicenseException CheckLicenseValidity([NotNull] License license, [CanBeNull] string caller)
		{
			// Validate current platform.
			if (!ValidateCurrentPlatform(license))
			{
				return CreateLicenseException(Resource.EasyUAEngineBase_PlatformNotAllowed);
			}

			// Validate option.
			if (!ValidateOptionName(license))
			{
				return CreateLicenseException(Resource.EasyUAEngineBase_OptionNotAllowed);
			}

			// Validate license regular fields.
			string field;
			// Platform and option failures are reported before any field failure. IsInvalidLicense
			// returning false means every regular field passed; otherwise field names the failing
			// one.
			if (!Licensing.IsInvalidLicense(license, out field))
				return null;
			// DegradeDate, RunTimeLimit and NotAfter each get their own message; any other failing
			// field falls through to the generic LicenseNotValid message.
			switch (field)
			{
				case "DegradeDate":
					return CreateLicenseException(Resource.EasyUAEngineBase_NotAllowedToRun);
				case "RunTimeLimit":
					return CreateLicenseException(Resource.EasyUAEngineBase_RunTimeIsOverLimit);
				case "NotAfter":
					return CreateLicenseException(Resource.EasyUAEngineBase_LicenseNoLongerValid);
			}
			return CreateLicenseException(Resource.EasyUAEngineBase_LicenseNotValid);
		}

		/// <summary>
		/// Both handlers dispose the engine, so it shuts down when its app domain unloads or the
		/// process exits.
		/// </summary>
		private void DomainUnloadHandler([NotNull] object sender, [NotNull] EventArgs e)
		{
			Dispose();
		}

		private void ProcessExitHandler([NotNull] object sender, [NotNull] EventArgs e)
		{
			Dispose();
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private bool ValidateCurrentPlatform([NotNull] License license)
		{
			string[] platformRestrictions = license.GetMultiStringField("PlatformRestrictions");
			// Allowed only if the token "NET" passes the license's PlatformRestrictions list.
			return TokenStrings.IsTokenAllowed("NET", platformRestrictions);
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private bool ValidateOptionName([NotNull] License license)
		{
			string[] optionRestrictions = license.GetMultiStringField("OptionRestrictions");
			// Same test as the platform check, using OptionName against OptionRestrictions.
			return TokenStrings.IsTokenAllowed(OptionName, optionRestrictions);
		}
	}
}
