using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Abstraction of a license.
    /// </summary>
    [ComVisible(false)]
    [System.Diagnostics.Contracts.ContractClass(typeof(ILicenseContract))]
    public interface ILicense
    {
        /// <summary>
        /// Returns activation data.
        /// </summary>
        [CanBeNull, SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        byte[] ActivationData { get; }

        /// <summary>
        /// Returns or sets activation key.
        /// </summary>
        [CanBeNull, SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        byte[] ActivationKey { get; set; }

        /// <summary>
        /// Returns the definitions of data fields.
        /// </summary>
        [NotNull]
        IEnumerable<DataFieldDefinition> DataFieldDefinitions { get; }

        /// <summary>
        /// Returns the information dictionary.
        /// </summary>
        [NotNull]
        StringObjectDictionary InfoDictionary { get; }

        /// <summary>
        /// Returns the key size in bytes.
        /// </summary>
        uint KeySize { get; }

        /// <summary>
        /// Returns or sets the value indicating whether the license has been verified.
        /// </summary>
        bool Verified { get; set; }

        /// <summary>
        /// Returns or sets the version number.
        /// </summary>
        int Version { get; set; }

        /// <summary>
        /// Adds a data field definition.
        /// </summary>
        /// <param name="dataFieldDefinition">Definition of the data field.</param>
        void AddDefinition([NotNull] DataFieldDefinition dataFieldDefinition);

        /// <summary>
        /// Returns a value indicating whether the license contains the specified data field definition.
        /// </summary>
        /// <param name="dataFieldDefinition">Definition of the data field.</param>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        bool ContainsDefinition([NotNull] DataFieldDefinition dataFieldDefinition);

        /// <summary>
        /// Gets the DWORD value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        uint GetDWordField([NotNull] string name);

        /// <summary>
        /// Gets the file time value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        long GetFileTimeField([NotNull] string name);

        /// <summary>
        /// Gets the multi-string value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        [NotNull, SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "MultiString"), SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        string[] GetMultiStringField([NotNull] string name);

        /// <summary>
        /// Gets the string value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        [NotNull]
        string GetStringField([NotNull] string name);

        /// <summary>
        /// Gets a value indicating whether the data field is set.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        bool HasField([NotNull] string name);

        /// <summary>
        /// Invokes the license.
        /// </summary>
        /// <returns>true if license has been accepted; false otherwise.</returns>
        bool Invoke();

        /// <summary>
        /// Gets a value indicating whether the license is valid for the specified <paramref name="licensedEntityInformation">licensed entity information</paramref>.
        /// </summary>
        /// <param name="licensedEntityInformation">Information about the licensed entity. Can be null.</param>
        /// <param name="offendingDataField">Output. Name of the data field that caused the license to be invalid. Can be null.</param>
        /// <returns>true if the license is valid; false otherwise.</returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure, SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        bool IsInvalid([CanBeNull] LicensedEntityInformation licensedEntityInformation, [CanBeNull] out string offendingDataField);

        /// <summary>
        /// Removes all data fields from the license.
        /// </summary>
        void RemoveAllDataFields();

        /// <summary>
        /// Revokes the license.
        /// </summary>
        void Revoke();

        /// <summary>
        /// Sets the data field definitions for the license.
        /// </summary>
        /// <param name="definitionStrings">Data field definitions.</param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "strings")]
        void SetDefinitionStrings([CanBeNull] string[] definitionStrings);

        /// <summary>
        /// Sets the DWORD value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        /// <param name="value">Value of the data field (DWORD).</param>
        void SetDWordField([NotNull] string name, uint value);

        /// <summary>
        /// Sets the file time value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        /// <param name="value">Value of the data field (file time).</param>
        void SetFileTimeField([NotNull] string name, long value);

        /// <summary>
        /// Sets the multi-string value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        /// <param name="value">Value of the data field (multi-string).</param>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "MultiString"), SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        void SetMultiStringField([NotNull] string name, [NotNull] string[] value);

        /// <summary>
        /// Sets the QWORD value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        /// <param name="value">Value of the data field (QWORD).</param>
        void SetQWordField([NotNull] string name, ulong value);

        /// <summary>
        /// Sets the string value of the data field.
        /// </summary>
        /// <param name="name">Name of the data field.</param>
        /// <param name="value">Value of the data field (string).</param>
        void SetStringField([NotNull] string name, [NotNull] string value);
    }
}
