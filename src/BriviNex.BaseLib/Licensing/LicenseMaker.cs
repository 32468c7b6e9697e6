/*
 * Builds new licenses from a verified grant license, lets callers read and set their fields under
 * the grant's validation rules, and serializes the signed result to bytes. A session starts with
 * CreateLicense(grantId, secretBase), which requests two LicenseHandler instances, fetches the
 * grant through the first one from the registered stores, and builds the new license from the
 * grant's MakeFields, MakeVersion and FieldValidators. While LicenseCreated is set,
 * GetLicenseField, SetLicenseField and MakeLicenseBinary work on it, and SetLicenseField checks
 * values against validator strings cached when the grant is assigned. MakeLicenseBinary signs with
 * a licensor from the second handler and the grant's SecretBase. AbandonLicense ends the session
 * by clearing both licenses and releasing the handlers, after which CreateLicense may be called
 * again.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Object = BriviNex.BaseLib.Object2;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// License Maker (Version 2.0).
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class LicenseMaker : ILicenseMaker
    {
        /// <summary>Component name for License Maker 2.0.</summary>
        public const string LICENSE_MAKER_20_COMPONENT_NAME = "License Maker 2.0";

        /// <summary>Component name for License Maker 2.1.</summary>
        public const string LICENSE_MAKER_21_COMPONENT_NAME = "License Maker 2.1";

        /// <summary>
        /// License Maker version.
        /// </summary>
        public const int LICENSE_MAKER_MAKE_VERSION = 3;

        /// <summary>
        /// Indicates whether the LicenseMaker should store its data within the license in a way that allows
        /// reading it by the corresponding unmanaged APIs e.g. Unmanaged ATL LicenseMaker and
        /// LicenseManager classes, the BriviNex_lcmkr.obj and BriviNex_lcmgr.obj files and others.
        /// </summary>
        public bool CppBinaryCompatible { get; set; } = true;

        /// <summary>
        /// Handler that looks up the grant in the registered stores; set by CreateLicense, and
        /// released and nulled by AbandonLicense or when CreateLicense fails.
        /// </summary>
        [CanBeNull]
        private LicenseHandler? _licenseGrantedHandler;

        /// <summary>
        /// Handler whose licensor signs the new license in MakeLicenseBinary; it has the same
        /// lifetime as the grant handler.
        /// </summary>
        [CanBeNull]
        private LicenseHandler? _licenseCreatedHandler;

        /// <summary>
        /// Maps each validator's NAME to its full validator string from the grant, so
        /// SetLicenseField can find a field's limits; rebuilt whenever LicenseGranted changes and
        /// empty while no grant is set.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<string, string?> _fieldValidatorStringDictionary = new();

        /// <summary>
        /// Stores kept in registration order; they are copied into the grant handler at each
        /// CreateLicense call, so a store registered later only takes part in the next session.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly List<LicenseStore> _licenseStoreList = new();

        /// <summary>
        /// The license being prepared; non-null marks an active session, which every public method
        /// that reads or edits the license requires and CreateLicense forbids.
        /// </summary>
        [CanBeNull]
        private ILicense? LicenseCreated { get; set; }

        [CanBeNull]
        private ILicense? LicenseGranted
        {
            [Pure]
            get => _licenseGranted;
            set
            {
                // Assigning the same reference again is skipped, so the validator cache is not
                // parsed a second time.
                if (value == _licenseGranted)
                    return;
                _licenseGranted = value;
                // Cleared first so that validators of a previous grant never remain, including
                // when the grant is set to null.
                _fieldValidatorStringDictionary.Clear();
                if (_licenseGranted is not null)
                {
                    foreach (string fieldValidatorString in _licenseGranted.GetMultiStringField("FieldValidators"))
                    {
                        // Validator strings that fail to parse or have no NAME entry are left out;
                        // when two validators share a NAME, the later one wins.
                        if (ParameterStrings.ParseParameterString(fieldValidatorString, out Dictionary<string, string> dictionary) &&
                            dictionary.TryGetValue("NAME", out string name))
                        {
                            _fieldValidatorStringDictionary[name] = fieldValidatorString;
                        }
                    }
                }
            }
        }
        [CanBeNull]
        private ILicense? _licenseGranted;

        /// <summary>
        /// Builds an empty license shaped by the grant: its field definitions come from the grant's
        /// MakeFields entries, its version from MakeVersion, and its initial values from DEFAULT
        /// entries of the validators. Requires LicenseGranted to be set; InternalCreateLicense
        /// assigns it just before calling this.
        /// </summary>
        [NotNull]
        private ILicense CreateLicense()
        {
            // Create a license of the proper type, set its definitions.

            ILicense license = new License { StoreCppBinaryCompatible = CppBinaryCompatible };
            string[] makeFields = LicenseGranted!.GetMultiStringField("MakeFields");
            license.SetDefinitionStrings(makeFields);
            // Falls back to LICENSE_MAKER_MAKE_VERSION (3) when the grant has no MakeVersion
            // field; a grant with MakeVersion 2 gives a version 2 license.
            int makeVersion = LICENSE_MAKER_MAKE_VERSION;
            if (LicenseGranted.HasField("MakeVersion"))
            {
                makeVersion = (int)LicenseGranted.GetDWordField("MakeVersion");
            }
            license.Version = makeVersion;

            // Initialize the license fields with default values, if any.

            foreach (string fieldValidator in LicenseGranted.GetMultiStringField("FieldValidators"))
            {
                ParameterStrings.ParseParameterString(fieldValidator, out Dictionary<string, string> validator);

                // A validator supplies a default only if it has a NAME, that name is one of the
                // license's defined fields, and it has a DEFAULT entry; anything else is skipped
                // without error.
                if (!validator.TryGetValue("NAME", out string? fieldName))
                    continue;
                if (!license.FindDefinition(fieldName, out LicenseDataFieldDefinition def))
                    continue;
                if (!validator.TryGetValue("DEFAULT", out string? defaultValue))
                    continue;

                // Only DWORD (4), string (1) and multi-string (7) definitions receive defaults
                // here; fields of other types are left unset.
                switch (def.Type)
                {
                    case 4: // DWORD
                        {
                            // INFINITE, in any letter case, stands for UInt32.MaxValue; any other
                            // text must parse as a UInt32, otherwise the parse exception leaves
                            // this method and InternalCreateLicense resets the grant.
                            if (defaultValue.ToUpperInvariant() == "INFINITE")
                            {
                                license.SetDWordField(fieldName, UInt32.MaxValue);
                            }
                            else
                            {
                                license.SetDWordField(fieldName, UInt32.Parse(defaultValue, CultureInfo.InvariantCulture));
                            }
                            break;
                        }
                    case 1: // string
                        license.SetStringField(fieldName, defaultValue);
                        break;
                    case 7: // multi-string
                        {
                            // Splits on single spaces, so the DEFAULT text "A B" becomes two
                            // entries, while two spaces in a row add an empty entry.
                            string[] strings = defaultValue.Split(' ');
                            license.SetMultiStringField(fieldName, strings);
                            break;
                        }
                }
            }

            return license;
        }

        // ReSharper disable once SuggestBaseTypeForParameter
        [NotNull]
        private LicenseHandler CreateLicenseHandler([NotNull] string secretBase)
        {
            return new LicenseHandler("", secretBase.PassThroughNonNull(nameof(secretBase)));
        }

        /// <summary>
        /// Fetches the verified grant with the given ID through the grant handler and builds the
        /// new license from it. If the grant is not found, nothing is changed and a CustomException
        /// is thrown; if building fails, LicenseGranted is reset so that no grant remains without a
        /// created license.
        /// </summary>
        private void InternalCreateLicense([NotNull] string grantId)
        {
            if (!_licenseGrantedHandler!.ObtainVerifiedLicense(grantId, null, out _, out ILicense license))
            {
                throw new CustomException("Verified grant \"" + grantId + "\" not found.")
                    .SetErrorId("BriviNex.{34FDAFC8}");
            }
            LicenseGranted = license!;

            try
            {
                // LicenseCreated is assigned only after the build completes, so a failed build
                // never leaves a half-filled license or an active session behind.
                ILicense licenseCreated = CreateLicense();
                LicenseCreated = licenseCreated;
            }
            catch (Exception)
            {
                LicenseGranted = null;
                throw;
            }
        }


        /// <summary>
        /// Registers a license store. The application can store licenses in multiple stores. Licenses retrieved
        /// later from the application are taken from the registered stores.
        /// </summary>
        // ReSharper disable once SuggestBaseTypeForParameter
        public void RegisterLicenseStore([NotNull] LicenseStore licenseStore)
        {
            Always.RequiresNotNull(licenseStore, nameof(licenseStore));

            // Duplicates are not filtered; registering the same store twice adds it to the grant
            // handler twice.
            _licenseStoreList.Add(licenseStore);
        }

        /// <summary>
        /// A list of license IDs assigned to the individual grants.
        /// The property makes sense only if multiple licenses were retrieved.
        /// </summary>
        public IEnumerable<string> GrantIds
        {
            get
            {
                throw new NotImplementedException("get_GrantIds is not yet implemented.")
                    .SetErrorId("BriviNex.{1478588A}");
            }
        }

        /// <summary>
        /// Abandons the license being prepared by the License Maker.
        /// </summary>
        public void AbandonLicense()
        {
            // Ends a session; calling it without an active one throws rather than doing nothing.
            if (LicenseCreated is null)
            {
                throw new CustomException("License not yet created.")
                    .SetErrorId("BriviNex.{75CE518E}");
            }

            LicenseCreated = null;
            // Clearing the grant also empties the validator cache through the LicenseGranted
            // setter.
            LicenseGranted = null;
            // Both handlers are non-null here because a session exists only after CreateLicense
            // has set both.
            _licenseGrantedHandler!.Release();
            _licenseCreatedHandler!.Release();
            _licenseGrantedHandler = null;
            _licenseCreatedHandler = null;
        }

        /// <summary>
        /// Creates a license from a specified grant, with a specified secret base.
        /// </summary>
        public void CreateLicense(string grantId, string secretBase)
        {
            Always.RequiresNotNull(grantId, nameof(grantId));
            Always.RequiresNotNull(secretBase, nameof(secretBase));

            // Only one session may exist at a time; a second call throws before the try block, so
            // the running session's handlers are left intact.
            if (LicenseCreated is not null)
            {
                throw new CustomException("License already created.")
                    .SetErrorId("BriviNex.{53AAFD43}");
            }

            try
            {
                // License granted
                _licenseGrantedHandler = CreateLicenseHandler(secretBase);
                // Only the grant handler receives the registered stores; in this class the created
                // handler is otherwise used only to create the licensor in MakeLicenseBinary.
                _licenseStoreList.ForEach(store => {
                    _licenseGrantedHandler.AddLicenseStore(store);
                });
                if (!_licenseGrantedHandler.Request())
                {
                    throw new CustomException("Requesting license granted handler failed.")
                        .SetErrorId("BriviNex.{A0B3C5AF}");
                }

                // License created
                _licenseCreatedHandler = CreateLicenseHandler(secretBase);
                if (!_licenseCreatedHandler.Request())
                {
                    throw new CustomException("Requesting license created handler failed.")
                        .SetErrorId("BriviNex.{58D6090D}");
                }

                InternalCreateLicense(grantId);
            }
            catch (Exception)
            {
                // On any failure, whichever handlers were created are released and nulled, leaving
                // the maker ready for another CreateLicense call; the exception is rethrown
                // unchanged.
                _licenseGrantedHandler?.Release();
                _licenseCreatedHandler?.Release();
                _licenseGrantedHandler = null;
                _licenseCreatedHandler = null;
                throw;
            }
        }

        /// <summary>
        /// Gets a license field definition.
        /// </summary>
        /// <returns>
        /// Null if the definition of the field does not exist.
        /// </returns>
        public LicenseDataFieldDefinition GetFieldDefinition(string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            throw new NotImplementedException("GetFieldDefinition is not yet implemented.")
                .SetErrorId("BriviNex.{6B64DB6C}");
        }

        /// <summary>
        /// Gets a license field validator.
        /// </summary>
        /// <returns>
        /// Null if the validator does not exist.
        /// </returns>
        public string? GetFieldValidator(string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            throw new NotImplementedException("GetFieldValidator is not yet implemented.")
                .SetErrorId("BriviNex.{F631D54D}");
        }

        /// <summary>
        /// Returns a specified license field value.
        /// </summary>
        // ReSharper disable once SuspiciousTypeConversion.Global
        public object GetLicenseField(string name)
        {
            Always.RequiresNotNull(name, nameof(name));

            if (LicenseCreated is null)
            {
                throw new CustomException("License not yet created.")
                    .SetErrorId("BriviNex.{59B65747}");
            }
            string fieldName = name;

            // Names not among the license's definitions throw instead of returning null.
            if (!LicenseCreated.FindDefinition(fieldName, out LicenseDataFieldDefinition definition))
            {
                throw new CustomException("Field not defined.")
                    .SetErrorId("BriviNex.{EE2EEAA6}");
            }
            // The boxed result depends on the definition type: uint for DWORD, ulong for QWORD,
            // string for string and string[] for multi-string; any other type code returns null.
            switch (definition.Type)
            {
                case 4: // DWORD
                    return LicenseCreated.GetDWordField(fieldName);
                case 11: // QWORD
                    return LicenseCreated.GetQWordField(fieldName);
                case 1: // string
                    return LicenseCreated.GetStringField(fieldName);
                case 7: // multi-string
                    return LicenseCreated.GetMultiStringField(fieldName);
                default:
                    return null!;
            }
        }

        /// <summary>
        /// Makes a license from the license being prepared by the License Maker.
        /// </summary>
        /// <returns>
        /// The license binary data.
        /// </returns>
        // ReSharper disable once ObjectCreationAsStatement
        public byte[] MakeLicenseBinary()
        {
            // Signs, checks and serializes the prepared license. The session stays open, so this
            // can be called again after further SetLicenseField calls.
            if (LicenseCreated is null)
            {
                throw new CustomException("License not yet created.")
                    .SetErrorId("BriviNex.{61BBA706}");
            }

            // Create a proper licensor
            ILicensor licensor = _licenseCreatedHandler!.CreateLicensor();

            // Need to pass the secret base to the licensor explicitly
            string secretBase = LicenseGranted!.GetStringField("SecretBase");
            // The secret base used for signing is the grant's SecretBase field, not the secretBase
            // argument given to CreateLicense, which only went to the handlers.
            licensor.SecretBase = secretBase;

            // Create a license
            if (!licensor.MakeLicense(Array.Empty<byte>(), LicenseCreated))
            {
                throw new CustomException("Error making the license.")
                    .SetErrorId("BriviNex.{0782C4FC}");
            }

            // Verification runs right after making, so a license that its own licensor cannot
            // verify is never returned.
            if (!licensor.VerifyLicense(LicenseCreated, out byte[] signatureData))
            {
                throw new CustomException("License verification failed.")
                    .SetErrorId("BriviNex.{9FC9C5AD}");
            }

            // Recreate the license, add signature to it.
            using (var stream = new MemoryStream())
            {
                // The bytes returned are the serialized license, written in the C++-compatible
                // layout when CppBinaryCompatible is true at this call; the data produced by
                // VerifyLicense is replaced here.
                LicenseCreated.WriteToBinFile(stream, CppBinaryCompatible);
                signatureData = stream.ToArray();
            }

            return signatureData;
        }

        /// <summary>
        /// Sets a specified license field value.
        /// </summary>
        public void SetLicenseField(string name, object value)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(value, nameof(value));

            if (LicenseCreated is null)
            {
                throw new CustomException("License not yet created.")
                    .SetErrorId("BriviNex.{611FD773}");
            }

            string fieldName = name;

            if (!LicenseCreated.FindDefinition(fieldName, out LicenseDataFieldDefinition definition))
            {
                throw new CustomException("Field not defined.")
                    .SetErrorId("BriviNex.{4A745F7E}");
            }
            // Fields without a validator in the grant are parsed from an empty string.
            ParameterStrings.ParseParameterString(
                _fieldValidatorStringDictionary.GetValueOrDefault2(fieldName, string.Empty),
                out Dictionary<string, string>? dictionary);
            // FLAGS is matched as a case-insensitive substring, so a FLAGS value containing FIXED
            // anywhere blocks every change to the field, whatever its type.
            if (dictionary.GetValueOrDefault2("FLAGS", string.Empty).ToUpperInvariant().Contains("FIXED"))
            {
                throw new CustomException("The field is fixed.")
                    .SetErrorId("BriviNex.{063BD070}");
            }

            switch (definition.Type)
            {
                case 4: // DWORD
                {
                    // The cast needs value boxed as exactly uint; an int or long box throws
                    // InvalidCastException. MINVALUE defaults to 0 and MAXVALUE to
                    // UInt32.MaxValue, and MAXVALUE may be INFINITE. Both bounds are inclusive:
                    // with MINVALUE 1 and MAXVALUE 10, 10 is stored and 11 throws.
                    uint valueDWord = (uint)value!;
                    string minValueDWord = dictionary.GetValueOrDefault2("MINVALUE", 0U.ToString(CultureInfo.InvariantCulture));
                    string maxValueDWord = dictionary.GetValueOrDefault2("MAXVALUE", UInt32.MaxValue.ToString(CultureInfo.InvariantCulture));
                    uint minVal = UInt32.Parse(minValueDWord, CultureInfo.InvariantCulture);
                    uint maxVal = maxValueDWord.ToUpperInvariant() == "INFINITE"
                        ? UInt32.MaxValue
                        : UInt32.Parse(maxValueDWord, CultureInfo.InvariantCulture);

                    if (valueDWord < minVal || valueDWord > maxVal)
                    {
                        throw new CustomException("The value for field '" + name + "' failed field validation checks.")
                            .SetErrorId("BriviNex.{E68E35FF}");
                    }

                    LicenseCreated.SetDWordField(fieldName, valueDWord);
                }
                    break;
                case 11: // QWORD
                {
                    // Same inclusive range check as for DWORD, with ulong bounds defaulting to 0
                    // and UInt64.MaxValue; value must be boxed as ulong.
                    ulong valueQWord = (ulong)value!;
                    string minValueQWord = dictionary.GetValueOrDefault2("MINVALUE", 0UL.ToString(CultureInfo.InvariantCulture));
                    string? maxValueQWord = dictionary.GetValueOrDefault2("MAXVALUE", UInt64.MaxValue.ToString(CultureInfo.InvariantCulture));
                    ulong minVal = UInt64.Parse(minValueQWord, CultureInfo.InvariantCulture);
                    ulong maxVal = UInt64.Parse(maxValueQWord, CultureInfo.InvariantCulture);
                    if (valueQWord < minVal || valueQWord > maxVal)
                    {
                        throw new CustomException("The value failed field validation checks.")
                            .SetErrorId("BriviNex.{C2491D95}");
                    }

                    LicenseCreated.SetQWordField(fieldName, valueQWord);
                }
                    break;
                case 1: // string
                {
                    // Limits apply to Length, the count of UTF-16 code units: with MINCHARS 2 and
                    // MAXCHARS 5, "abc" (3) is stored and "abcdef" (6) throws.
                    string valueString = (string)value!;
                    string minCharsString = dictionary.GetValueOrDefault2("MINCHARS", 0.ToString(CultureInfo.InvariantCulture));
                    string? maxCharsString = dictionary.GetValueOrDefault2("MAXCHARS", Int32.MaxValue.ToString(CultureInfo.InvariantCulture));
                    int minChars = Int32.Parse(minCharsString, CultureInfo.InvariantCulture);
                    int maxChars = Int32.Parse(maxCharsString, CultureInfo.InvariantCulture);
                    int actualChars = valueString.Length;
                    if (actualChars < minChars || actualChars > maxChars)
                    {
                        throw new CustomException("The value failed field validation checks.")
                            .SetErrorId("BriviNex.{BB2DC3F2}");
                    }

                    LicenseCreated.SetStringField(fieldName, valueString);
                }
                    break;
                case 7: // multi-string
                    {
                        // Multi-string values are stored with no validator check beyond FIXED.
                        string[] valueMultiString = (string[])value!;
                        LicenseCreated.SetMultiStringField(fieldName, valueMultiString);
                    }
                    break;
            }
        }
    }
}
