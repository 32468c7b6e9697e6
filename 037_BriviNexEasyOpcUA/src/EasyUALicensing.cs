/*
 * Specializes the base licensing for the UA client. It passes the version number and release date
 * to the base class, adds a built-in trial license and adds a registry license store. Each
 * override calls its base method first and then adds its own entry. MakeTrialLicense fills the
 * trial from the constants in EasyUA.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.QuickActions;
using System.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Licensing
	/// </summary>
	class EasyUALicensing : Licensing
	{
		public EasyUALicensing([NotNull] string secretBase, [NotNull] string componentName, [NotNull] string licenseId, uint versionNumber,
			long releaseDate)
			: base(secretBase, componentName, licenseId, new LicensedEntityInformation {VersionNumber = versionNumber, ReleaseDate = releaseDate})
		{
		}

		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		protected override void DefineBuiltInLicenses([NotNull] BuiltInStore builtInStore)
		{
			Contract.Requires<ArgumentNullException>(builtInStore != null, "builtInStore");

			base.DefineBuiltInLicenses(builtInStore);

			// Trial license.
			long degradeDate = (new DateTime(EasyUA.EASY_RELEASE_DATE_YEAR, EasyUA.EASY_RELEASE_DATE_MONTH, EasyUA.EASY_RELEASE_DATE_DAY) +
								TimeSpan.FromDays(EasyUA.ALLERO_TRIAL_VALIDITY)).ToFileTimeUtc();
			// DegradeDate is the release date plus ALLERO_TRIAL_VALIDITY (210) days, expressed as
			// a UTC file time.
			License trialLicense = MakeTrialLicense(builtInStore, degradeDate);
			bool b = builtInStore.PutLicense(trialLicense);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void DefineLicenseStores([NotNull] LicenseHandler licenseHandler)
		{
			Contract.Requires<ArgumentNullException>(licenseHandler != null, "licenseHandler");

			// Base stores are added before the registry store, which is keyed by ComponentName.
			base.DefineLicenseStores(licenseHandler);

			// Registry store.
			licenseHandler.AddLicenseStore(new RegistryStore(ComponentName));
		}

		[NotNull]
		private License MakeTrialLicense([NotNull] LicenseStore builtInStore, long degradeDate)
		{
			License license = builtInStore.CreateLicense();

			// Per LicenseDefinition.
			license.SetDefinitionStrings(EasyUA.ALLERO_LICENSE_DEFINITION_STRINGS);

			// Per License.
			license.SetStringField("ID", LicenseId);
			// Definition strings are applied before any field is set, so each name set below must
			// appear in ALLERO_LICENSE_DEFINITION_STRINGS.
			license.SetDWordField("SerialNumber", EasyUA.ALLERO_DEFAULT_SERIAL_NUMBER);
			license.SetStringField("SubjectName", "*");
			license.SetStringField("IssuerName", EasyUA.ALLERO_COMPANY_NAME);
			license.SetDWordField("RunTimeLimit", EasyUA.ALLERO_DEMO_RUN_TIME_LIMIT);
			// Convert.ToUInt32(true) is 1; flags are stored as DWords here.
			license.SetDWordField("RunOnServer", Convert.ToUInt32(true));
			license.SetDWordField("AllPurposeStations", 1);
			license.SetDWordField("ExtraRuntimeStations", 0);
			license.SetStringField("Type", "Trial License");
			license.SetMultiStringField("CallerRestrictions");
			license.SetDWordField("Hidden", Convert.ToUInt32(true));
			license.SetMultiStringField("OptionRestrictions", "+StreamInsight");
			license.SetDWordField("VersionNumberCovered", EasyUA.ALLERO_VERSION_NUMBER);
			// NotBefore, NotAfter, PlatformRestrictions and ReleaseDateCovered are defined but
			// left unset in the trial.
			license.SetFileTimeField("DegradeDate", degradeDate);
			license.SetDWordField("IsEvaluation", 1);
			return license;
		}
	}
}
