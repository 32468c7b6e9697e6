// ReSharper disable StringLiteralTypo - OK for this file. :-)
// ReSharper disable UseStringInterpolation - OK for this file. :-)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Runtime.ArchiveSerialization;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Runtime.Registry;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Win32;
using BriviNex.BaseLib.Win32.Extensions;

namespace BriviNex.BaseLib.Licensing
{
/// <summary>
/// General implementation of <see cref="ILicense"/>.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class License : ILicense, IMfcArchiveSerialization, IRegistrySerializable
{
    #region Private fields

    /// <summary>
    /// True to imitate a C++ bug resulting in storing an incorrect size of licence definitions.
    /// </summary>
    /// <remarks>
    /// The True value should be applied only to version 4.0 and newer licenses.
    /// </remarks>
    public bool StoreCppBinaryCompatible { get; set; } = true;

    [ItemNotNull]
    [NotNull]
    private readonly LicenseDataFieldDefinitionCollection _definitionCollection =
        new LicenseDataFieldDefinitionCollection();

    /// <summary>
    /// Values keyed by the same names as the definitions; the boxed value type must match the
    /// definition type (uint, ulong, string, string[]), because the getters and serializers cast
    /// without checking.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    private readonly StringObjectDictionary _valueDictionary = new StringObjectDictionary();
    /// <summary>
    /// Nesting depth of Lock/Unlock; while above zero, setters skip rebuilding the activation data
    /// so a batch of changes rebuilds it once at the final Unlock.
    /// </summary>
    private int _lockCount;

    /// <summary>
    /// Guards the definitions, the values and the activation data; the copy constructor,
    /// RemoveAllDataFields and Lock/Unlock do not take it.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    [CanBeNull]
    private byte[]? _activationData;

    [NotNull]
    private readonly ITiming _timing = SystemTiming.Instance;

    /// <summary>
    /// Tick count taken at Startup; RunTimeLimit is measured from this point.
    /// </summary>
    private long _startupTick;

    #endregion


    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public License()
    {
        // A new licence starts at version 4 so UpdateActivationData is allowed; versions 3 and
        // below cannot rebuild activation data.
        Version = 4;
    }

    /// <summary>
    /// A constructor initializing the object to a copy of another object.
    /// </summary>
    /// <param name="license">The object to copy from.</param>
    public License([NotNull] ILicense license)
        : this()
    {
        Always.RequiresNotNull(license);

        if (license.ActivationKey is not null)
        {
            // Clones the key so later changes to either licence's array do not affect the other.
            ActivationKey = (byte[]) license.ActivationKey.Clone();
        }

        foreach (var licenseDataFieldDefinition in license.DataFieldDefinitions)
        {
            // Definitions are cloned because setters change definition.Size in place; sharing them
            // would resize the source licence's fields too.
            var initialLicenseDataFieldDefinition = licenseDataFieldDefinition.TypedClone();
            _definitionCollection.AddNew(initialLicenseDataFieldDefinition);
        }

        var byteArray = license.ActivationData;
        _activationData = (byte[]?) byteArray?.Clone();

        // Values come from the source's ValueDictionary getter, so no activation data rebuild runs
        // here; the cloned activation data above is kept as is.
        foreach (var keyValuePair in license.ValueDictionary)
        {
            var key = keyValuePair.Key;
            _valueDictionary[key] = keyValuePair.Value;
        }

        Verified = license.Verified;
        Version = license.Version;
    }

    #endregion


    #region Utility functions

    /// <summary>
    /// Encodes a string as UTF-16 code units in BitConverter byte order followed by a two-byte zero
    /// terminator, e.g. "AB" gives 6 bytes.
    /// </summary>
    [NotNull]
    private static byte[] GetBytes([NotNull] string value)
    {
        var len = value.Length;
        // Two bytes per char plus two for the terminator.
        var result = new byte[2 * (len + 1)];
        for (var i = 0; i < len; i++)
        {
            var tmp = BitConverter.GetBytes(value[i]);
            result[2 * i] = tmp[0];
            result[2 * i + 1] = tmp[1];
        }
        result[2 * len] = 0;
        result[2 * len + 1] = 0;
        return result;
    }

    /// <summary>
    /// Concatenates each string's terminated encoding; no extra closing terminator is added, so an
    /// empty array gives zero bytes, unlike GetMultiStringSize.
    /// </summary>
    [NotNull]
    private static byte[] GetBytes([NotNull] IEnumerable<string> values)
    {
        var result = Array.Empty<byte>();
        foreach (var value in values)
        {
            var tmp = GetBytes(value);
            var index = result.Length;
            Array.Resize(ref result, index + tmp.Length);
            for (var i = 0; i < tmp.Length; i++)
            {
                result[index + i] = tmp[i];
            }
        }
        return result;
    }

    /// <summary>
    /// Byte size of a double-terminated multi-string, e.g. {"A","BC"} gives 4 + 6 + 2 = 12; an
    /// empty array gives 2.
    /// </summary>
    private static uint GetMultiStringSize([NotNull, ItemNotNull] string[] value)
    {
        uint size = 0;
        foreach (var s in value)
        {
            size += (uint) ((s.Length + 1) * 2);
        }
        size += 2;
        return size;
    }

    private static bool IsThisAServerSystem()
    {
        // The registry check only runs on Windows; other platforms are never treated as servers.
        return (RuntimeInformationUtilities.OSPlatformIsWindows) && IsThisWindowsServerSystem();
    }

    [SupportedOSPlatform("windows")]
    private static bool IsThisWindowsServerSystem()
    {
        var type = "WINNT";
        // ReSharper disable once ExceptionNotDocumented
        type = Microsoft.Win32.Registry.LocalMachine.GetValueAsString(
            @"System\CurrentControlSet\Control\ProductOptions", type);
        // Any ProductOptions type other than WINNT counts as a server; a missing value falls back
        // to WINNT, so it does not.
        return (type.ToUpperInvariant() != "WINNT");
    }

    [CanBeNull]
    private static object? ReadValue([NotNull] MfcArchive ar, [NotNull] LicenseDataFieldDefinition definition)
    {
        // Always reads exactly Size bytes so the archive position stays aligned for the next
        // field, whatever the content.
        var size = definition.Size;
        ar.Read(out byte[] data, (int) size);
        object? value = null;
        switch (definition.Type)
        {
            // ReSharper disable BadChildStatementIndent BadIndent
            case LicenseDataFieldDefinitionTypes.DWord:
                value = BitConverter.ToUInt32(data, 0);
                break;
            case LicenseDataFieldDefinitionTypes.QWord:
                value = BitConverter.ToUInt64(data, 0);
                break;
            case LicenseDataFieldDefinitionTypes.String:
                var sb = new StringBuilder((int) size / 2);
                // Stops at the first zero char; any bytes after the terminator within Size are
                // ignored.
                for (var i = 0; i < (int) size; i += 2)
                {
                    var ch = BitConverter.ToUInt16(data, i);
                    if (ch == 0)
                    {
                        break;
                    }
                    sb.Append((char) ch);
                }
                value = sb.ToString();
                break;
            case LicenseDataFieldDefinitionTypes.MultiString:
                var list = new List<string>();
                var index = 0;
                // Reads zero-terminated strings until Size is used up or an empty string, i.e. the
                // double terminator, is met.
                while (index < size)
                {
                    var sbi = new StringBuilder();
                    for (; index < size; index += 2)
                    {
                        var ch = BitConverter.ToUInt16(data, index);
                        if (ch == 0)
                        {
                            index += 2;
                            break;
                        }
                        sbi.Append((char) ch);
                    }
                    // An empty string ends the list, so empty entries in the middle of a
                    // multi-string are not kept.
                    if (sbi.Length == 0)
                    {
                        break;
                    }
                    list.Add(sbi.ToString());
                }
                value = list.ToArray();
                break;
                // ReSharper enable BadChildStatementIndent BadIndent
        }
        return value;
    }

    private static void WriteValue([NotNull] MfcArchive ar, [NotNull] LicenseDataFieldDefinition definition, [CanBeNull] object? value)
    {
        // For String and MultiString exactly Size bytes are written, padding with zeros or cutting
        // off characters, to match what ReadValue consumes.
        var size = definition.Size;
        byte[]? data = null;

        switch (definition.Type)
        {
            // ReSharper disable BadChildStatementIndent BadIndent
            // ReSharper disable PossibleNullReferenceException
            case LicenseDataFieldDefinitionTypes.DWord:
                // The value must already be boxed as uint (or ulong below); a null or differently
                // typed value throws here.
                data = BitConverter.GetBytes((uint) value!);
                break;
            case LicenseDataFieldDefinitionTypes.QWord:
                data = BitConverter.GetBytes((ulong) value!);
                break;
            // ReSharper restore PossibleNullReferenceException
            case LicenseDataFieldDefinitionTypes.String:
                var strValue = (string) value!;
                data = new byte[size];
                var index = 0;
                foreach (var ch in strValue)
                {
                    // Characters that do not fit in Size are dropped; if Size is odd, the last
                    // copy can overrun and throw.
                    if (index >= size)
                    {
                        break;
                    }
                    Array.Copy(BitConverter.GetBytes(ch), 0, data, index, 2);
                    index += 2;
                }
                break;
            case LicenseDataFieldDefinitionTypes.MultiString:
                var arrValue = (string[]) value!;
                data = new byte[size];
                var index2 = 0;
                foreach (var s in arrValue)
                {
                    foreach (var ch in s)
                    {
                        if (index2 >= size)
                        {
                            break;
                        }
                        Array.Copy(BitConverter.GetBytes(ch), 0, data, index2, 2);
                        index2 += 2;
                    }

                    // Stops once the buffer is full so no terminator is written past Size.
                    if (index2 >= size)
                    {
                        break;
                    }
                    // ReSharper disable once InvertIf
                    Array.Copy(new byte[2], 0, data, index2, 2);
                    index2 += 2;
                    if (index2 >= size)
                    {
                        break;
                    }
                }
                break;
                // ReSharper restore BadChildStatementIndent BadIndent
        }

        // Unknown field types write nothing, which ReadValue still reads as Size bytes.
        if (data is not null)
        {
            ar.Write(data);
        }
    }

    #endregion


    #region ILicense Members

    /// <summary>
    /// Adds the specified data field.
    /// </summary>
    public void AddDefinition(LicenseDataFieldDefinition licenseDataFieldDefinition)
    {
        Always.RequiresNotNull(licenseDataFieldDefinition);
        // Names must be unique; a duplicate fails the precondition before anything is changed.
        Always.Requires(!this.ContainsDefinition(licenseDataFieldDefinition.Name));

        lock (_serialize)
        {
            var name = licenseDataFieldDefinition.Name;

            // Add to the collection
            _definitionCollection.AddNew(licenseDataFieldDefinition);

            // Set default value
            object? value = null;
            // Gives each new field a default of the right boxed type so the typed getters and
            // UpdateActivationData can cast it; an unknown type stores null.
            switch (licenseDataFieldDefinition.Type)
            {
                case LicenseDataFieldDefinitionTypes.DWord:
                    value = 0U;
                    break;
                case LicenseDataFieldDefinitionTypes.QWord:
                    value = 0UL;
                    break;
                case LicenseDataFieldDefinitionTypes.String:
                    value = "";
                    break;
                case LicenseDataFieldDefinitionTypes.MultiString:
                    value = Array.Empty<string>();
                    break;
            }
            // Adding a definition does not rebuild the activation data; that happens on the next
            // setter or Unlock.
            _valueDictionary[name] = value;
        }
    }

    /// <summary>
    /// Finds the definition of a data field, using its name.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    public bool FindDefinition(string name, out LicenseDataFieldDefinition? licenseDataFieldDefinition)
    {
        Always.RequiresNotNull(name);

        lock (_serialize)
        {
            return _definitionCollection.TryGetValue(name, out licenseDataFieldDefinition);
        }
    }

    /// <summary>
    /// Gets the definition of a data field, using its name.
    /// </summary>
    public LicenseDataFieldDefinition GetDefinition(string name)
    {
        Always.RequiresNotNull(name);

        lock (_serialize)
        {
            return _definitionCollection[name];
        }
    }

    /// <summary>
    /// Retrieves the value of a particular field.
    /// </summary>
    public uint GetDWordField(string name)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        // Throws if the field is unknown to the dictionary or holds a value of another type.
        return (uint) GetFieldValue(name);
    }

    /// <summary>
    /// Retrieves the value of a particular field.
    /// </summary>
    public long GetFileTimeField(string name)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        // Stored as a QWord; the unsigned value is reinterpreted as a signed FILETIME.
        return (long) (ulong) GetFieldValue(name);
    }

    /// <summary>
    /// Retrieves the value of a particular field.
    /// </summary>
    public string[] GetMultiStringField(string name)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        return (string[]) GetFieldValue(name);
    }

    /// <summary>
    /// Retrieves the value of a particular field.
    /// </summary>
    public ulong GetQWordField(string name)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        return (ulong) GetFieldValue(name);
    }

    /// <summary>
    /// Retrieves the value of a particular field.
    /// </summary>
    public string GetStringField(string name)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        return (string) GetFieldValue(name);
    }

    /// <summary>
    /// Returns true if the field is defined.
    /// </summary>
    public bool HasField(string name)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");

        lock (_serialize)
        {
            return _definitionCollection.Contains(name);
        }
    }

    /// <summary>
    /// Invokes the license, i.e. causes it to start operating - in effect, to start the "licensed checking".
    /// </summary>
    /// <returns>
    /// True if successful, false if failed or cannot be invoked for other reasons.
    /// </returns>
    public virtual bool Invoke()
    {
        // Write trace
        TraceSources.Licensing.Invoke.SafeTraceInformation("License {0} being invoked", this);

        // Already started?
        if (Started)
        {
            // Well, just tell it's OK to the caller
            return true;
        }

        // Not started, start now.
        Startup();

        // OK
        return true;
    }

    /// <summary>
    /// Returns true if the license is invalid, usually because it is not yet valid or it is already not valid.
    /// </summary>
    public virtual bool IsInvalid(LicensedEntityInformation? licensedEntityInformation, out string? offendingDataField)
    {
        // Dates are compared as UTC FILETIME values, matching fields stored via SetFileTimeField.
        var now = DateTime.UtcNow.ToFileTimeUtc();

        // Check for "NotBefore" field
        if (HasField("NotBefore"))
        {
            var time = GetFileTimeField("NotBefore");
            // NotBefore has no zero exemption, so a zero value never blocks.
            if (now < time)
            {
                offendingDataField = "NotBefore";
                return true;
            }
        }

        // Check for "NotAfter" field
        if (HasField("NotAfter"))
        {
            var time = GetFileTimeField("NotAfter");
            // A NotAfter of zero means no expiry date.
            if ((time != 0) && (now >= time))
            {
                offendingDataField = "NotAfter";
                return true;
            }
        }

        // Note: Following conditions are only checked if the license is "started".
        if (Started)
        {
            // Check for "DegradeDate" field
            if (HasField("DegradeDate"))
            {
                var time = GetFileTimeField("DegradeDate");
                if ((time != 0) && (now >= time))
                {
                    offendingDataField = "DegradeDate";
                    return true;
                }
            }

            // Check for "RunOnServer" field
            //  ReSharper disable once InvertIf
            if (!this.RunOnServer() && IsThisAServerSystem())
            {
                offendingDataField = "RunOnServer";
                return true;
            }

            // Check for "RunTimeLimit" field
            if (IsRunTimeOver())
            {
                offendingDataField = "RunTimeLimit";
                return true;
            }

            // Check for "SubjectName" field that can be used to prevent using a licence by an unauthorized external CLR application
            var subjectName = GetStringField("SubjectName");
            // Only the form "[assembly name]..." is checked; any other SubjectName text is ignored
            // here.
            if (subjectName.StartsWith("[", StringComparison.Ordinal))
            {
                var closeBracketIndex = subjectName.IndexOf(']');
                // Index 0 would be "[]", an empty name, so at least one character must sit between
                // the brackets.
                if (closeBracketIndex >= 1)
                {
                    // The check applies only when the bracketed text parses as an assembly name,
                    // in the TryNew return convention used here; otherwise it is skipped.
                    if (
                        AssemblyNameUtilities.TryNew(subjectName.Mid(1, closeBracketIndex - 1),
                            out AssemblyName? assemblyName) is null)
                    {
                        var applicationAssemblyName =
                            AssemblyUtilities.ApplicationAssembly?.GetName();
                        // Fails when no application assembly can be found, as well as when it does
                        // not match the named assembly.
                        if (
                            (applicationAssemblyName is null) ||
                            !AssemblyNameUtilities.ReferenceMatchesDefinition2(applicationAssemblyName, assemblyName)
                        )
                        {
                            offendingDataField = "SubjectName";
                            return true;
                        }
                    }
                }
            }
        }

        // Check for "ComponentName" and "VersionNumberCovered" fields
        //  ReSharper disable once InvertIf
        if (IsInvalidLicensedEntity(licensedEntityInformation, out offendingDataField))
        {
            return true;
        }

        // All other checks pass
        offendingDataField = null;
        return false;
    }

    /// <summary>
    /// Removes all data fields from the license.
    /// </summary>
    public void RemoveAllDataFields()
    {
        // Clears only the definitions; values stay in the dictionary and the activation data is
        // not rebuilt.
        _definitionCollection.Clear();
    }

    /// <summary>
    /// Revokes a license, i.e. causes it to stop operating - in effect, to stop the ""licensed checking". It is guaranteed that <see cref="Invoke" /> will not be called after this method has returned.
    /// </summary>
    /// <remarks>
    /// No checks should be performed there, and no exceptions should be thrown from within this method.
    /// </remarks>
    public virtual void Revoke()
    {
        // If not started...
        if (!Started)
        {
            // We are done
            return;
        }

        // Started, stop now.
        Shutdown();
    }

    // ReSharper disable once UnusedMember.Global
    /// <summary>
    /// Sets all the data field definitions from an array of strings.
    /// </summary>
    public void SetDefinitionStrings([ItemNotNull, CanBeNull] string[]? definitionStrings)
    {
        // Null means no definitions; a null element fails the precondition.
        Always.RequiresNullOrAllNotNull(definitionStrings);

        RemoveAllDataFields();
        if (definitionStrings is null)
        {
            return;
        }

        // Batches AddDefinition calls; the matching Unlock rebuilds the activation data once, but
        // is skipped if RaiseError throws first.
        Lock();

        foreach (var definitionString in definitionStrings)
        {
            if (
                !ParameterStrings.ParseParameterString(definitionString,
                    out Dictionary<string, string>? parameters))
            {
                // The default RaiseError throws, so one bad string aborts the loop; an override
                // that returns lets the rest continue.
                RaiseError(string.Format(CultureInfo.CurrentCulture,
                    "Failed parsing license definition string: \"{0}\".", definitionString));
                continue;
            }

            var name = "";
            var typeString = "";
            var sizeString = "";
            var kindString = "";
            parameters.LookupValue("NAME", ref name);
            parameters.LookupValue("TYPE", ref typeString);
            parameters.LookupValue("SIZE", ref sizeString);
            parameters.LookupValue("KIND", ref kindString);
            if (string.IsNullOrEmpty(name))
            {
                RaiseError(string.Format(CultureInfo.CurrentCulture, "Empty license field invalid: \"{0}\".",
                    definitionString));
                continue;
            }

            // Unparsable TYPE or SIZE becomes 0; a size of 0 leaves the definition's own size
            // unchanged.
            uint.TryParse(typeString, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint type);
            uint.TryParse(sizeString, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint definitionSize);

            var licenseDataFieldDefinition = new LicenseDataFieldDefinition(name, type, 0, kindString);
            // Size might have been imported with a bug; we need to compensate
            if (definitionSize != 0)
            {
                // Reverses the size error that StoreCppBinaryCompatible reproduces when stored.
                licenseDataFieldDefinition.SetSizeWithBug(definitionSize);
            }

            AddDefinition(licenseDataFieldDefinition);
        }

        Unlock();
    }

    /// <summary>
    /// Sets the value of a particular field.
    /// </summary>
    public void SetDWordField(string name, uint value)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");

        lock (_serialize)
        {
            _valueDictionary[name] = value;
            // Rebuilds only outside a Lock/Unlock batch; during a batch the last Unlock rebuilds.
            if (_lockCount == 0)
            {
                UpdateActivationData();
            }
        }
    }


    // ReSharper disable UnusedParameter.Global
    /// <summary>
    /// Sets the value of a particular field.
    /// </summary>
    public void SetFileTimeField(string name, long value)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");

        // The long is stored bit for bit as ulong, e.g. -1 becomes 0xFFFFFFFFFFFFFFFF.
        SetQWordField(name, (ulong) value);
    }
    // ReSharper restore UnusedParameter.Global

    /// <summary>
    /// Sets the value of a particular field.
    /// </summary>
    public void SetMultiStringField(string name, string[] value)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        Always.RequiresAllNotNull(value);

        lock (_serialize)
        {
            // Set the size in the definition
            var definition = _definitionCollection[name];
            var size = GetMultiStringSize(value);
            definition.Size = size;

            _valueDictionary[name] = value;
            if (_lockCount == 0)
            {
                UpdateActivationData();
            }
        }
    }

    /// <summary>
    /// Sets the value of a particular field.
    /// </summary>
    public void SetQWordField(string name, ulong value)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");

        lock (_serialize)
        {
            _valueDictionary[name] = value;
            if (_lockCount == 0)
            {
                UpdateActivationData();
            }
        }
    }

    /// <summary>
    /// Sets the value of a particular field.
    /// </summary>
    public void SetStringField(string name, string value)
    {
        Always.Requires(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        Always.RequiresNotNull(value);

        lock (_serialize)
        {
            // Set the size in the definition
            var definition = _definitionCollection[name];
            // One UTF-16 unit per char plus a terminator, e.g. "abc" gives 8 bytes.
            var size = (uint) ((value.Length + 1) * 2);
            definition.Size = size;

            _valueDictionary[name] = value;
            if (_lockCount == 0)
            {
                UpdateActivationData();
            }
        }
    }

    #endregion


    #region Object overrides

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Key shown as hyphenated hex bytes; an empty string when there is no key.
        var keyString = (ActivationKey is null) ? string.Empty : BitConverter.ToString(ActivationKey);
        return $"(S/N {this.GetSerialNumber()}) \"{keyString}\"";
    }

    #endregion


    #region Specific protected methods

    /// <summary>
    /// Causes an error to be raised.
    /// </summary>
    protected virtual void RaiseError([NotNull] string message)
    {
        Always.RequiresNotNull(message);
        // The default throws, so derived classes change how parse errors are handled by overriding
        // this.
        throw new NotImplementedException(string.Format(CultureInfo.CurrentCulture,
            "Not implemented; licensing error: {0}", message)).SetErrorId("BriviNex.{9872F2FC}");
    }

    /// <summary>
    /// Gets a value that determines whether the licence is /Started mode, i.e. started.
    /// </summary>
    protected bool Started { get; private set; }

    /// <summary>
    /// Returns true if the current run time (after Invoke) is over.
    /// </summary>
    protected bool IsRunTimeOver()
    {
        // Only valid after Startup; IsInvalid calls it inside its Started block.
        Always.RequiresState(Started, "Must be started in order to check whether the license run time is over.");

        if (!HasField("RunTimeLimit"))
        {
            return false;
        }

        // The DWord limit is cast to int, so values above int.MaxValue become negative.
        var runTimeLimit = (int) GetDWordField("RunTimeLimit");
        var currentTickCount = _timing.GetTickCount64();
        return TickCountUtilities.IsIntervalOver(_startupTick, runTimeLimit, currentTickCount);
    }

    /// <summary>
    /// Shuts down a licence, after it has been started.
    /// </summary>
    protected void Shutdown()
    {
        Started = false;
    }

    /// <summary>
    /// Starts up a license, i.e. puts it in /Started mode, where it counts e.g. the run time limit.
    /// </summary>
    protected void Startup()
    {
        // The start tick is set before Started, so any check that sees Started has a valid start
        // time.
        _startupTick = _timing.GetTickCount64();
        Started = true;
    }

    /// <summary>
    /// Updates the activation data from the definition collection and the value dictionary.
    /// Throws an exception in case of an error.
    /// </summary>
    protected void UpdateActivationData()
    {
        lock (_serialize)
        {
            // The default version is 4; loading a version-3 archive or registry value makes later
            // setters throw here.
            if (Version <= 3)
            {
                // Not allowed to call this method in versions this small (we do not know how to update the activation data then)
                throw new NotImplementedException(string.Format(CultureInfo.CurrentCulture,
                    "Not implemented; License version {0} too old.", Version)).SetErrorId("BriviNex.{B359F24E}");
            }

            // Create an empty initial array
            var buffer = Array.Empty<byte>();

            // Walk the definitions in the sorted order they were written to the registry and appended to the buffer
            var keys = _definitionCollection.Keys;
            if (keys is null)
            {
                throw new InvalidOperationException().SetErrorId("BriviNex.{E54B6CBE}");
            }

            var keysArray = keys.ToArray();
            // Keys are sorted so the byte layout is independent of the order the definitions were
            // added.
            Array.Sort(keysArray);
            foreach (var key in keysArray)
            {
                var definition = _definitionCollection[key];
                var value = _valueDictionary[key];

                byte[] next;
                switch (definition.Type)
                {
                    case LicenseDataFieldDefinitionTypes.DWord:
                        // A missing or null value encodes as zero; a value of another boxed type
                        // throws.
                        next = BitConverter.GetBytes(((uint?) value).GetValueOrDefault());
                        break;
                    case LicenseDataFieldDefinitionTypes.QWord:
                        next = BitConverter.GetBytes(((ulong?) value).GetValueOrDefault());
                        break;
                    case LicenseDataFieldDefinitionTypes.String:
                        next = GetBytes(value is null ? "" : (string) value);
                        // Padded with zeros or cut to the definition size, so each field takes
                        // exactly Size bytes.
                        Array.Resize(ref next, (int) definition.Size);
                        break;
                    case LicenseDataFieldDefinitionTypes.MultiString:
                        next = GetBytes(value is null ? Array.Empty<string>() : (string[]) value);
                        Array.Resize(ref next, (int) definition.Size);
                        break;
                    default:
                        throw new InvalidOperationException().SetErrorId("BriviNex.{6521BFC4}");
                }
                // Append the "next" array to the "data" array
                var index = buffer.Length;
                Array.Resize(ref buffer, index + next.Length);
                for (var i = 0; i < next.Length; i++)
                {
                    buffer[index + i] = next[i];
                }
            }

            // Replaced only after the whole buffer is built; an exception leaves the previous data
            // in place.
            _activationData = buffer;
        }
    }

    #endregion


    #region Specific private methods

    [NotNull]
    private object GetFieldValue([NotNull] string name)
    {
        // Throws for an unknown name; the result can be null when the definition type was unknown.
        var value = _valueDictionary[name];
        return value;
    }

    private bool IsInvalidLicensedEntity([CanBeNull] LicensedEntityInformation? licensedEntityInformation,
        [CanBeNull] out string? offendingDataField)
    {
        offendingDataField = null;
        // With no entity information there is nothing to compare against, so it is valid.
        if (licensedEntityInformation is null)
        {
            return false;
        }

        // Without a ComponentName field the entity's assumed name is compared, so a licence
        // without one covers only that component.
        var assumedComponentName = HasField("ComponentName")
            ? GetStringField("ComponentName")
            : licensedEntityInformation.AssumedComponentName;
        // Compared exactly, case-sensitively.
        if (assumedComponentName != licensedEntityInformation.ComponentName)
        {
            offendingDataField = "ComponentName";
            return true;
        }

        // ReSharper disable once InvertIf
        if (HasField("VersionNumberCovered"))
        {
            var versionNumberCovered = GetDWordField("VersionNumberCovered");

            // ReSharper disable once InvertIf
            if (licensedEntityInformation.VersionNumber <= versionNumberCovered)
            {
                return false;
            }
        }

        if (HasField("ReleaseDateCovered"))
        {
            var releaseDateCovered = GetFileTimeField("ReleaseDateCovered");

            if (licensedEntityInformation.ReleaseDate <= releaseDateCovered)
            {
                return false;
            }
        }

        // Reached when neither field exists or neither covers the entity, so a licence without
        // both fields rejects every entity.
        offendingDataField = "VersionNumberCovered&ReleaseDateCovered";

        return true;
    }

    private void Lock()
    {
        _lockCount++;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Invariant.Require(_lockCount >= 0);
    }

    private void Unlock()
    {
        // Each Lock must be matched by one Unlock; an extra Unlock makes the count negative and
        // breaks the invariant.
        _lockCount--;

        // If possible, set the updated value
        if (_lockCount == 0)
        {
            UpdateActivationData();
        }
    }

    #endregion


    #region ILicense Members

    /// <summary>
    /// Activation data.
    /// </summary>
    public byte[]? ActivationData
    {
        get
        {
            lock (_serialize)
            {
                // Returns a copy so callers cannot change the internal buffer.
                return (byte[]?) _activationData?.Clone();
            }
        }
    }

    /// <summary>
    /// Activation key.
    /// </summary>
    public byte[]? ActivationKey { get; set; }

    /// <summary>
    /// The collection of the data field definitions.
    /// </summary>
    public IEnumerable<LicenseDataFieldDefinition> DataFieldDefinitions => _definitionCollection;

    /// <summary>
    /// The dictionary storing the data field values.
    /// </summary>
    public StringObjectDictionary ValueDictionary
    {
        get
        {
            var result = new StringObjectDictionary();
            foreach (var keyValuePair in _valueDictionary)
            {
                var key = keyValuePair.Key;
                // Values are copied so callers cannot change the licence's stored values.
                result[key] = ObjectUtilities.WeakClone(keyValuePair.Value)!; // Treated as a value type
            }
            return result;
        }
    }

    /// <summary>
    /// The size of the key in bytes.
    /// </summary>
    public uint KeySize
    {
        get
        {
            if (ActivationKey is not null)
            {
                // The key length in bytes; zero when there is no key.
                return (uint) ActivationKey.Length;
            }
            return 0;
        }
    }

    /// <summary>
    /// True if this license has been verified.
    /// </summary>
    public bool Verified { get; set; }

    /// <summary>
    /// The version of the license.
    /// </summary>
    public int Version { get; set; }

    #endregion


    #region IMfcArchiveSerialization Members

    /// <summary>
    /// Serializes (writes to an archive, or restores from an archive) the state of the object. The archive is always open
    /// for storing, or always open for reading.
    /// </summary>
    /// <param name="ar">The archive.</param>
    /// <remarks>
    /// Errors, such as incorrect input, are reported via exceptions.
    /// </remarks>
    public void Serialize(MfcArchive ar)
    {
        Always.RequiresNotNull(ar);

        // ReSharper disable ExceptionNotDocumentedOptional

        if (ar.IsStoring())
        {
            // Version 2 and up
            var dataFieldDefinitions = (IList<LicenseDataFieldDefinition>) _definitionCollection;
            // Writes definitions in the legacy comparer order so the archive matches the existing
            // binary layout.
            if (StoreCppBinaryCompatible)
            {
                // Apparent bug in the C++ version (.Net Framework 2.0) - Sorting items to match the order
                dataFieldDefinitions = dataFieldDefinitions
                    .OrderBy(definition => definition.Name,
                        BinaryCompatibilityLicenseFieldNameComparer.Instance).ToList();
            }
            // The values below must be written in the same order as the definitions, and ReadValue
            // reads them back by name in that order.
            ar.WriteCount((ulong) dataFieldDefinitions.Count);
            dataFieldDefinitions.ForAll(definition =>
            {
                ar.Write(definition.Name);
                definition.Serialize(ar);
            });

            // Walk the definitions in the order we wrote them to the archive (also in the sorted order) so we write the values in the same order
            for (var i = 0; i < dataFieldDefinitions.Count; i++)
            {
                var definition = dataFieldDefinitions[i];
                var key = definition.Name;
                ar.Write(key);
                var value = _valueDictionary[key];
                WriteValue(ar, definition, value);
            }

            // Version 3 and older archives hold only the key size; newer ones write the -1 marker,
            // then the version, then the size.
            if (Version <= 3)
            {
                ar.Write(KeySize);
            }
            else
            {
                ar.Write(-1);
                ar.Write(Version);
                ar.Write(KeySize);
            }

            if (ActivationKey is not null)
            {
                ar.Write(ActivationKey);
            }
        }
        else
        {
            // Version 2 and up
            var count = (int) ar.ReadCount();
            // The definition's own name is read from its serialized data; the name string written
            // before it is read and skipped.
            while (count-- != 0)
            {
                ar.Read(out string name);
                var definition = new LicenseDataFieldDefinition(ar);
                _definitionCollection.Add(definition);
            }

            // Walk the definitions in the order we wrote them to the archive so we read the values in the same order
            for (var i = 0; i < _definitionCollection.Count; i++)
            {
                // Each value is read by its written key, so any definition order works as long as
                // every key exists.
                ar.Read(out string key);
                var definition = _definitionCollection[key];
                var value = ReadValue(ar, definition);
                _valueDictionary[key] = value;
            }

            ar.Read(out int keySize);
            var newVersion = 3;
            // A -1 marker means a version 4+ layout; otherwise the int read is the key size and
            // the version is 3.
            if (keySize == -1)
            {
                ar.Read(out newVersion);
                ar.Read(out keySize);
            }
            Version = newVersion;
            // The activation data is rebuilt from the loaded values; for a version-3 archive this
            // throws.
            ar.Read(out byte[] key1, keySize);
            ActivationKey = key1;
            UpdateActivationData();
        }

        // ReSharper enable ExceptionNotDocumentedOptional
    }

    #endregion


    #region IRegistrySerializable Members

    /// <summary>
    /// Reads the state of the object from a registry key.
    /// </summary>
    /// <param name="registryKey">Registry key to read the state from (usually
    /// this is a leaf key in the registry tree).</param>
    /// <remarks>
    /// It is not an error that there are redundant (unknown) values in
    /// the registry key. It is not an error that some known values are missing,
    /// but then the corresponding property will not be set.
    /// </remarks>
    [SupportedOSPlatform("windows")]
    public virtual void ReadRegistry(RegistryKey registryKey)
    {
        Always.RequiresNotNull(registryKey);

        // ReSharper disable ExceptionNotDocumentedOptional

        lock (_serialize)
        {
            // A missing Version value means 3, which blocks later activation data rebuilds.
            Version = registryKey.GetValueAsInt32("Version", 3);

            // Activation key missing? No license.
            var key = registryKey.GetValueAsArrayOfByte("ActivationKey", null);
            // With no key, it returns before any definitions or values are loaded, leaving the
            // current fields as they are.
            if ((key == null) || (key.Length == 0))
            {
                return;
            }
            ActivationKey = key;

            // This batch rebuilds the activation data with default values before the values below
            // are read.
            SetDefinitionStrings(registryKey.GetValueAsArrayOfString("DataFieldDefinitions", null));

            // Batches the value assignments; Unlock rebuilds the activation data once, which
            // throws when Version is 3 or less.
            Lock();
            foreach (var definition in _definitionCollection)
            {
                var name = definition.Name;
                object? value = null;
                switch (definition.Type)
                {
                    case LicenseDataFieldDefinitionTypes.DWord:
                        value = registryKey.GetValueAsUInt32(name, 0);
                        break;
                    case LicenseDataFieldDefinitionTypes.QWord:
                        value = registryKey.GetValueAsUInt64(name, 0);
                        break;
                    case LicenseDataFieldDefinitionTypes.String:
                        value = registryKey.GetValueAsString(name, "");
                        break;
                    case LicenseDataFieldDefinitionTypes.MultiString:
                        value = registryKey.GetValueAsArrayOfString(name, Array.Empty<string>());
                        break;
                }
                // Missing registry values fall back to typed defaults, so the getters' casts still
                // hold.
                _valueDictionary[name] = value;
            }
            Unlock();
        }

        // ReSharper enable ExceptionNotDocumentedOptional
    }

    /// <summary>
    /// Writes the state of the object to a registry key.
    /// </summary>
    /// <param name="registryKey">Registry key to write the state to (usually
    /// this is a leaf key in the registry tree).</param>
    [SupportedOSPlatform("windows")]
    public void WriteRegistry(RegistryKey registryKey)
    {
        Always.RequiresNotNull(registryKey);

        throw new NotSupportedException().SetErrorId("BriviNex.{7B614866}");
    }

    #endregion
}

}
