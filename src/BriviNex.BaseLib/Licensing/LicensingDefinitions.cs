using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Licensing definitions.
/// </summary>

[ComVisible(false)]
public static class LicensingDefinitions
{
    /// <summary>
    /// License data field definition name: ID
    /// </summary>

    public const string LDF_ID = "ID";

    /// <summary>
    /// License data field definition name: SerialNumber
    /// </summary>
    public const string LDF_SERIAL_NUMBER = "SerialNumber";

    /// <summary>
    /// License data field definition name: SubjectName
    /// </summary>
    public const string LDF_SUBJECT_NAME = "SubjectName";

    /// <summary>
    /// License data field definition name: IssuerName
    /// </summary>
    public const string LDF_ISSUER_NAME = "IssuerName";

    /// <summary>
    /// License data field definition name: NotBefore
    /// </summary>
    public const string LDF_NOT_BEFORE = "NotBefore";

    /// <summary>
    /// License data field definition name: NotAfter
    /// </summary>
    public const string LDF_NOT_AFTER = "NotAfter";

    /// <summary>
    /// License data field definition name: RunTimeLimit (obsolete)
    /// </summary>
    public const string LDF_RUN_TIME_LIMIT = "RunTimeLimit";

    /// <summary>
    /// License data field definition name: RunOnServer
    /// </summary>
    public const string LDF_RUN_ON_SERVER = "RunOnServer";

    /// <summary>
    /// License data field definition name: AllPurposeStations
    /// </summary>
    public const string LDF_ALL_PURPOSE_STATIONS = "AllPurposeStations";

    /// <summary>
    /// License data field definition name: ExtraRuntimeStations
    /// </summary>
    public const string LDF_EXTRA_RUNTIME_STATIONS = "ExtraRuntimeStations";

    /// <summary>
    /// License data field definition name: CallerRestrictions (obsolete)
    /// </summary>
    public const string LDF_CALLER_RESTRICTIONS = "CallerRestrictions";

    /// <summary>
    /// License data field definition name: Type
    /// </summary>
    public const string LDF_TYPE = "Type";

    /// <summary>
    /// License data field definition name: Hidden (obsolete)
    /// </summary>
    public const string LDF_HIDDEN = "Hidden";

    /// <summary>
    /// License data field definition name: OptionRestrictions
    /// </summary>
    public const string LDF_OPTION_RESTRICTIONS = "OptionRestrictions";

    /// <summary>
    /// License data field definition name: PlatformRestrictions
    /// </summary>
    public const string LDF_PLATFORM_RESTRICTIONS = "PlatformRestrictions";

    /// <summary>
    /// License data field definition name: ReleaseDateCovered
    /// </summary>
    public const string LDF_RELEASE_DATE_COVERED = "ReleaseDateCovered";

    /// <summary>
    /// License data field definition name: VersionNumberCovered
    /// </summary>
    public const string LDF_VERSION_NUMBER_COVERED = "VersionNumberCovered";

    /// <summary>
    /// License data field definition name: DegradeDate
    /// </summary>
    public const string LDF_DEGRADE_DATE = "DegradeDate";

    /// <summary>
    /// License data field definition name: IsEvaluation
    /// </summary>
    public const string LDF_IS_EVALUATION = "IsEvaluation";

    /// <summary>
    /// License data field definition name: SecretBase
    /// </summary>
    public const string LDF_SECRET_BASE = "SecretBase";

    /// <summary>
    /// License data field definition name: MakeFields
    /// </summary>
    public const string LDF_MAKE_FIELDS = "MakeFields";

    /// <summary>
    /// License data field definition name: FieldValidators
    /// </summary>
    public const string LDF_FIELD_VALIDATORS = "FieldValidators";

    /// <summary>
    /// License data field definition name: MakeVersion
    /// </summary>
    public const string LDF_MAKE_VERSION = "MakeVersion";

    /// <summary>
    /// License data field definition name: ComponentName
    /// </summary>
    public const string LDF_COMPONENT_NAME = "ComponentName";

    /// <summary>
    /// License registry value name for Activation Key. This value name must not be changed.
    /// </summary>

    public const string LICENSE_REG_ACTIVATION_KEY = "ActivationKey";

    /// <summary>
    /// License registry value name for Data Field Definitions. This value name must not be changed.
    /// </summary>
    public const string LICENSE_REG_DATA_FIELD_DEFINITIONS = "DataFieldDefinitions";

    /// <summary>
    /// License registry value name for Version. This value name must not be changed.
    /// </summary>
    public const string LICENSE_REG_VERSION = "Version";

    /// <summary>
    /// License format: MFC hashing algorithm did not hash field order
    /// </summary>
    public const int LICENSE_VERSION_MFC_HASH_ORDER = 3;

    /// <summary>
    /// License format: hashing algorithm includes ordinal numbers
    /// </summary>
    public const int LICENSE_VERSION_ORDINAL_ORDER = 4;

    /// <summary>
    /// License type signifying a multi-purpose license.
    /// </summary>
    public const string MULTIPURPOSE_LICENSE = "Multipurpose";

    /// <summary>
    /// License type signifying a trial license.
    /// </summary>
    public const string TRIAL_LICENSE_TYPE = "Trial License";

}
