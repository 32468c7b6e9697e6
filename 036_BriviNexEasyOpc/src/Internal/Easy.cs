/*
 * Caches one licensing object per combination of license IDs and option expression, creating it
 * through EasyOpcLicensing on first request while holding a lock on the shared dictionary. It also
 * holds the license field definitions and the constants used to build the trial license. The
 * shorter GetLicensing overload forwards with an empty option expression, so both overloads can
 * share one cache entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// Access to basic & generic BriviNex EasyOPC engine interfaces.
	/// </summary>
	/// <exclude/>
	[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
	internal static class Easy
	{
		[NotNull]
		public static CommonLicensing GetLicensing([ItemNotNull, NotNull] IEnumerable<string> licenseIds, [NotNull] IServiceProvider serviceProvider)
		{
			return GetLicensing(licenseIds, string.Empty, serviceProvider);
		}

		[NotNull]
		public static CommonLicensing GetLicensing([ItemNotNull, NotNull] IEnumerable<string> licenseIds, [NotNull] string optionExpression, [NotNull] IServiceProvider serviceProvider)
		{
			// The IDs are enumerated once into a list, which then serves both as part of the cache
			// key and as the argument for creation.
			var licenseIdsAsList = licenseIds.ToList();
			// Holding the lock across lookup and creation means concurrent first calls for the
			// same key create only one instance.
			lock(CommonLicensingDictionary)
			{
				var key = new Tuple<List<string>, string>(licenseIdsAsList, optionExpression);
				CommonLicensing result;
				// The service provider is used only on a miss, so a later call with the same key
				// but a different provider gets the instance built with the first one.
				if(!CommonLicensingDictionary.TryGetValue(key, out result))
				{
					result = CreateLicensing(licenseIdsAsList, optionExpression, serviceProvider);
					CommonLicensingDictionary.AddNew(key, result);
				}
				return result;
			}
		}

		[ItemNotNull, NotNull]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		internal static string[] EASYOPC_LICENSE_DEFINITION_STRINGS
		{
			// Each read builds a new array, so a caller that changes its copy does not affect
			// other callers.
			get
			{
				return new[]
				{
					"Name: ID; Type: 1",
					"Name: SerialNumber; Type: 4",
					"Name: SubjectName; Type: 1",
					"Name: IssuerName; Type: 1",
					"Name: NotBefore; Type: 11; Kind: time/filetime",
					"Name: NotAfter; Type: 11; Kind: time/filetime",
					"Name: RunTimeLimit; Type: 4; Kind: timespan/ms",
					"Name: RunOnServer; Type: 4",
					"Name: AllPurposeStations; Type: 4",
					"Name: ExtraRuntimeStations; Type: 4",
					"Name: Type; Type: 1",
					"Name: CallerRestrictions; Type: 7",
					"Name: Hidden; Type: 4",
					"Name: OptionRestrictions; Type: 7",
					"Name: PlatformRestrictions; Type: 7",
					"Name: ReleaseDateCovered; Type: 11; Kind: time/filetime",
					"Name: VersionNumberCovered; Type: 4",
					"Name: DegradeDate; Type: 11; Kind: time/filetime",
					"Name: IsEvaluation; Type: 4",
				};
			}
		}

		[UsedImplicitly]
		private static void ClassInvariant()
		{
			BriviNex.BaseLib.Diagnostics.Contract.Invariant(true);
		}

		[NotNull]
		private static CommonLicensing CreateLicensing([ItemNotNull, NotNull] IEnumerable<string> licenseIds, [NotNull] string optionExpression, [NotNull] IServiceProvider serviceProvider)
		{
			var licensing = new EasyOpcLicensing(licenseIds, optionExpression, serviceProvider);

			return licensing;
		}

		/// <summary>
		/// Keys are equal when their ID lists match element by element in order and their option
		/// expressions are equal, so {"A","B"} and {"B","A"} are separate entries. The hash is
		/// taken from the IDs alone, so keys that differ only in option expression share a hash but
		/// are still kept apart by the equality test.
		/// </summary>
		[ItemNotNull, NotNull]
		private static readonly Dictionary<Tuple<List<string>, string>, CommonLicensing> CommonLicensingDictionary =
			new Dictionary<Tuple<List<string>, string>, CommonLicensing>(
				new FunctionDefinedEqualityComparer<Tuple<List<string>, string>>(
					(tuple1, tuple2) =>
					{
						return Enumerable.SequenceEqual(tuple1.Item1, tuple2.Item1) && tuple1.Item2 == tuple2.Item2;
					},
					tuple =>
					{
						return tuple.Item1.HashCodeOfElements();
					}
				)
			);

		public const string EASYOPC_COMPANY_NAME = "BriviNex";
		public const string EASYOPC_SECRET_BASE = "SECRET_BASE_PLACEHOLDER";
		public const string EASYOPC_LICENSING_COMPONENT_NAME = "QuickOPC";
		public const uint EASYOPC_VERSION_NUMBER = 572;
		public const int EASY_RELEASE_DATE_YEAR = 2023;
		public const int EASY_RELEASE_DATE_MONTH = 11;
		public const int EASY_RELEASE_DATE_DAY = 21;

		// ReSharper disable once IdentifierTypo
		public const int EASYOPC_TRIAL_VALIDITY = 397;

		public const uint EASYOPC_DEFAULT_SERIAL_NUMBER = 1111111120;
		/// <summary>
		/// 1000 * 60 * 30 = 1,800,000 ms, written into the RunTimeLimit field of the trial license.
		/// </summary>
		public const uint EASYOPC_DEMO_RUN_TIME_LIMIT = 1000*60*30; // 30 minutes (in milliseconds);

		public const string PRODUCT_OPTION_EXCEL = "ExcelOption";
	}
}
