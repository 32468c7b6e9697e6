/*
 * Holds the constants that configure licensing in EasyUAEngineBase and EasyUALicensing: component
 * identity, version, release date, trial length and demo run time. It also supplies the field
 * definitions that every trial license is built from. The release date is the base for both the
 * licensed entity's release date and the trial's degrade date.
 */
using System;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Implements QuickOPC-specific aspects of licensing.
	/// </summary>
	static class EasyUA
	{
		public const string ALLERO_COMPANY_NAME = "Sample Vendor";
		public const uint ALLERO_DEFAULT_SERIAL_NUMBER = 1111111120;
		/// <summary>
		/// Days added to the release date in EasyUALicensing to get the trial license's
		/// DegradeDate.
		/// </summary>
		public const int ALLERO_TRIAL_VALIDITY = 210;
		public const string ALLERO_LICENSING_COMPONENT_NAME = "QuickOPC 5.2";
		public const string ALLERO_SECRET_BASE = "SECRET_BASE_PLACEHOLDER";

		public const uint ALLERO_VERSION_NUMBER = 523;
		public const int EASY_RELEASE_DATE_YEAR = 2013;
		public const int EASY_RELEASE_DATE_MONTH = 11;
		public const int EASY_RELEASE_DATE_DAY = 1;
		/// <summary>
		/// Thirty minutes in milliseconds, matching the timespan/ms kind declared for RunTimeLimit.
		/// </summary>
		public const uint ALLERO_DEMO_RUN_TIME_LIMIT = 30*60*1000; // == 1800000

		[NotNull]
		public static string[] ALLERO_LICENSE_DEFINITION_STRINGS
		{
			get
			{
				// A new array is built on each get, so a caller that changes it can't alter later
				// definitions. The names here must match the fields that EasyUALicensing sets and
				// EasyUAEngineBase reads.
				return new string[]
					{
						"Name: ID; Type: 1", 
						"Name: SerialNumber; Type: 4", 

						"Name: SubjectName; Type: 1", 
						"Name: IssuerName; Type: 1", 

						"Name: NotBefore; Type: 11; Kind: time/filetime",
						"Name: NotAfter; Type: 11; Kind: time/filetime",

						"Name: RunTimeLimit; Type: 4; Kind: timespan/ms",
						"Name: RunOnServer; Type: 4", // bool doesn't seem to work, does not support GetDWordField 
						"Name: AllPurposeStations; Type: 4", 
						"Name: ExtraRuntimeStations; Type: 4", 

						"Name: Type; Type: 1", 

						"Name: CallerRestrictions; Type: 7",
						"Name: Hidden; Type: 4", // bool doesn't seem to work, does not support GetDWordField 
						"Name: OptionRestrictions; Type: 7", 
						"Name: PlatformRestrictions; Type: 7", 
						"Name: ReleaseDateCovered; Type: 11; Kind: time/filetime",
						"Name: VersionNumberCovered; Type: 4", 
						"Name: DegradeDate; Type: 11; Kind: time/filetime",
						"Name: IsEvaluation; Type: 4", // bool doesn't seem to work, does not support GetDWordField 
					};
			}
		}
	}
}
