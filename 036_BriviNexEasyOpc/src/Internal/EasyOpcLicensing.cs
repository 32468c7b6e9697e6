/*
 * Specializes the common licensing with fixed base arguments, a built-in trial license and an
 * option check that lets some options through for certain calling types. MakeTrialLicense fills a
 * license from the built-in store using the definitions and constants in Easy. ValidateOptionName
 * accepts four options for matching context types and passes every other case to the base check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// Overridden version of <see cref="CommonLicensing"/> for BriviNex EasyOPC.
	/// </summary>
	/// <exclude/>
	internal sealed class EasyOpcLicensing : CommonLicensing
	{
		/// <summary>
		/// The component name, version number, release date and trial days are literals here, so
		/// changing the matching constants in Easy does not change them.
		/// </summary>
		public EasyOpcLicensing([NotNull] IEnumerable<string> licenseIds, [NotNull] string optionExpression, [NotNull] IServiceProvider serviceProvider)
			: base(
			"SECRET_BASE_PLACEHOLDER",
			"QuickOPC",
			Check.PassThroughNonNull(licenseIds, nameof(licenseIds)),
			572,
			new DateTime(2023, 11, 21),
			TimeSpan.FromDays(397),
			Check.PassThroughNonNull(optionExpression, nameof(optionExpression)),
			Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider))
			)
		{
		}

		protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
		{
			var license = builtInStore.CreateLicense();

			// Declares the field names and types used by the setters below, such as DWord for type
			// 4 and file time for type 11.
			license.SetDefinitionStrings(Easy.EASYOPC_LICENSE_DEFINITION_STRINGS);

			license.SetStringField("ID", "Multipurpose");
			license.SetDWordField("SerialNumber", Easy.EASYOPC_DEFAULT_SERIAL_NUMBER);
			license.SetStringField("SubjectName", "*");
			license.SetStringField("IssuerName", Easy.EASYOPC_COMPANY_NAME);
			license.SetDWordField("RunTimeLimit", Easy.EASYOPC_DEMO_RUN_TIME_LIMIT);
			// Convert.ToUInt32(true) yields 1.
			license.SetDWordField("RunOnServer", Convert.ToUInt32(true));
			license.SetDWordField("AllPurposeStations", 1);
			license.SetDWordField("ExtraRuntimeStations", 0);
			license.SetStringField("Type", "Trial License");
			license.SetMultiStringField("CallerRestrictions", new string[] { });
			license.SetDWordField("Hidden", Convert.ToUInt32(true));
			license.SetMultiStringField("OptionRestrictions", new string[] { });
			license.SetDWordField("VersionNumberCovered", Easy.EASYOPC_VERSION_NUMBER);
			// degradeDate arrives as a file-time long, which matches the time/filetime kind
			// declared for DegradeDate.
			license.SetFileTimeField("DegradeDate", degradeDate);
			license.SetDWordField("IsEvaluation", 1);

			return license;
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		protected override bool ValidateOptionName(ILicense license, LicensingContext licensingContext, string optionName)
		{
			// For the four options below, true is returned without checking the license if any
			// context type has an ancestor named CommonUITypeEditor, or is itself named
			// ConnectivityRtdServerBase or ConnectivityExplorer. These are simple-name comparisons
			// that ignore the namespace.
			switch(optionName)
			{
				case EasyOpcCapabilities.BrowsingDialogsLicenseOption:
				case EasyOpcCapabilities.EasyAEClientLicenseOption:
				case EasyOpcCapabilities.EasyDAClientLicenseOption:
				case EasyOpcCapabilities.EasyUAClientLicenseOption:
					{
						if(licensingContext.ContextTypes.Any(
							type => type.GetAncestorTypes().Any(
								ancestor => ancestor.Name == "CommonUITypeEditor"
								)
							))
							return true;

						if(licensingContext.ContextTypes.Any(
							type => type.Name == "ConnectivityRtdServerBase"
						))
							return true;

						if(licensingContext.ContextTypes.Any(
							type => type.Name == "ConnectivityExplorer"
						))
							return true;

						// With no matching context type, control leaves the switch and falls
						// through to the base validation, as do all other option names.
						break;
					}
			}
			return base.ValidateOptionName(license, licensingContext, optionName);
		}
	}
}
