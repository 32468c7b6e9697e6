/*
 * Declares the Code Contracts rules that every ILicense implementation is checked against. Field
 * names must be neither null nor empty, string and multi-string values must not be null, the same
 * definition cannot be added twice, and the string-valued reads promise a non-null result. The
 * class is abstract and tied to the interface by ContractClassFor, so its bodies exist only to
 * carry these checks, and the trailing throws just give each member a valid body.
 */
using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Licensing
{
    [System.Diagnostics.Contracts.ContractClassFor(typeof(Licensing.ILicense))]
    internal abstract class ILicenseContract : ILicense
    {
        #region Implementation of ILicense

        /// <summary>
        /// Members left abstract here carry no contract, so ActivationData, KeySize, Invoke, Revoke
        /// and the other abstract members are not constrained by this class.
        /// </summary>
        public abstract byte[] ActivationData { get; }

        public abstract byte[] ActivationKey { get; set; }

        public abstract uint KeySize { get; }

        public abstract bool Verified { get; set; }

        public abstract int Version { get; set; }

        public void AddDefinition(DataFieldDefinition dataFieldDefinition)
        {
            if (dataFieldDefinition == null) throw new ArgumentNullException(nameof(dataFieldDefinition));
            // A definition that ContainsDefinition already reports is refused with
            // ArgumentException, so adding the same definition twice fails on the second call.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!ContainsDefinition(dataFieldDefinition));
        }

        public IEnumerable<DataFieldDefinition> DataFieldDefinitions
        {
            get
            {
                // Callers may enumerate the result without a null check, though an empty sequence
                // is not ruled out.
                ContractUtils.EnsuresNotNullResult<IEnumerable<DataFieldDefinition>>();
                throw new InvalidOperationException();
            }
        }

        public bool ContainsDefinition(DataFieldDefinition dataFieldDefinition)
        {
            if (dataFieldDefinition == null) throw new ArgumentNullException(nameof(dataFieldDefinition));
            throw new InvalidOperationException();
        }
        public uint GetDWordField(string name)
        {
            // This contract does not demand that the field exist, so callers such as
            // ILicenseExtension.GetBoolean test HasField first in order to fall back to a default.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
            throw new InvalidOperationException();
        }

        public long GetFileTimeField(string name)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");

            throw new InvalidOperationException();
        }
        public string[] GetMultiStringField(string name)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
            // Unlike the DWord and FileTime getters, the string-array and string getters promise a
            // non-null result.
            ContractUtils.EnsuresNotNullResult<string[]>();
            throw new InvalidOperationException();
        }

        public string GetStringField(string name)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
            ContractUtils.EnsuresNotNullResult<string>();
            throw new InvalidOperationException();
        }

        public bool HasField(string name)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");

            throw new InvalidOperationException();
        }

        public abstract bool Invoke();

        public abstract void RemoveAllDataFields();

        public abstract void Revoke();

        public void SetDWordField(string name, uint value)
        {
            // Value types cannot be null, so the DWord, FileTime and QWord setters constrain only
            // the name.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        }

        public void SetFileTimeField(string name, long value)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        }

        public void SetMultiStringField(string name, string[] value)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
            // Null reference values are rejected, which matches the non-null promise the getters
            // give for the same field kinds.
            if (value == null) throw new ArgumentNullException("value");
        }

        public void SetQWordField(string name, ulong value)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
        }

        public void SetStringField(string name, string value)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name), "Field name must be neither null nor empty.");
            if (value == null) throw new ArgumentNullException("value");
        }
        #endregion
    }
}
