#define CODE_ANALYSIS
#define CONTRACTS_FULL

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Runtime.Registry;
using BriviNex.BaseLib.Testing;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class License : ILicense, IRegistrySerializable
    {
        // Private fields
        [NotNull]
        private readonly DataFieldDefinitionCollection _definitionDictionary = new DataFieldDefinitionCollection();
        private int _lockCount;
        [NotNull]
        private readonly StringObjectDictionary _valueDictionary = new StringObjectDictionary();
        [CanBeNull]
        private byte[] _activationData;
        private int _startupTick;

#if (CONTRACTS_FULL)
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_lockCount >= 0);
            Contract.Invariant(_definitionDictionary != null);
            Contract.Invariant(_valueDictionary != null);
        }
#endif


        /// <remarks>
        /// Using virtual call from constructor intentionally. Besides, there is no state to set-up in this class.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public License()
        {
            // Initialization
            Version = 4;
        }

        /// <summary>
        /// Gets the flag determining whether this object has been started up.
        /// </summary>
        protected bool Started { get; private set; }

        /// <inheritdoc/>
        public void RemoveAllDataFields()
        {
            _definitionDictionary.Clear();
        }

        /// <inheritdoc/>
        public void SetDWordField(string name, uint value)
        {
            _valueDictionary[name] = value;
            if (_lockCount != 0)
                UpdateActivationData();
        }

        /// <inheritdoc/>
        public uint GetDWordField(string name)
        {
            return (uint) GetFieldValue(name);
        }


        /// <inheritdoc/>
        public long GetFileTimeField(string name)
        {
            return (long) (ulong) GetFieldValue(name);
        }

        /// <inheritdoc/>
        public void SetFileTimeField(string name, long value)
        {
            SetQWordField(name, (ulong) value);
        }

        /// <inheritdoc/>
        public string[] GetMultiStringField(string name)
        {
            return (string[]) GetFieldValue(name);
        }

        /// <inheritdoc/>
        public void SetMultiStringField(string name, string[] value)
        {
            _valueDictionary[name] = value;
            if (_lockCount != 0)
                UpdateActivationData();
        }

        /// <inheritdoc/>
        public void SetQWordField(string name, ulong value)
        {
            _valueDictionary[name] = value;
            if (_lockCount != 0)
                UpdateActivationData();
        }

        /// <inheritdoc/>
        public string GetStringField(string name)
        {
            return (string) GetFieldValue(name);
        }

        /// <inheritdoc/>
        public void SetStringField(string name, string value)
        {
            _valueDictionary[name] = value;
            if (_lockCount != 0)
                UpdateActivationData();
        }

        /// <inheritdoc/>
        public bool HasField(string name)
        {
            return _definitionDictionary.Contains(name);
        }

        /// <inheritdoc/>
        public byte[] ActivationData
        {
            get
            {
                // Return a copy to prevent the client from unintentionally changing the array.
                return (_activationData == null)
                    ? null
                    : (byte[]) _activationData.Clone();
            }
        }

        /// <inheritdoc/>
        public byte[] ActivationKey { get; set; }

        /// <inheritdoc/>
        public uint KeySize
        {
            get { return (ActivationKey != null) ? (uint) ActivationKey.Length : 0; }
        }

        /// <inheritdoc/>
        public IEnumerable<DataFieldDefinition> DataFieldDefinitions
        {
            get { return _definitionDictionary; }
        }

        /// <inheritdoc/>
        public bool Verified { get; set; }

        /// <inheritdoc/>
        public int Version { get; set; }

        public virtual bool Invoke()
        {
            if (!Started)
                Startup();
            return true;
        }

        public virtual void Revoke()
        {
            if (Started)
                Shutdown();
        }

        protected void Startup()
        {
            _startupTick = Environment.TickCount;
            Started = true;
        }

        protected void Shutdown()
        {
            Started = false;
        }

        public void WriteRegistry(Microsoft.Win32.RegistryKey registryKey)
        {
            throw new NotSupportedException();
        }

        public virtual bool IsInvalid(LicensedEntityInformation licensedEntityInformation,
            out string offendingDataField)
        {
            long currentFileTime = DateTime.UtcNow.ToFileTimeUtc();

            // Before time limit
            if (HasField("NotBefore"))
            {
                long notBeforeTime = GetFileTimeField("NotBefore");
                if (currentFileTime < notBeforeTime)
                {
                    offendingDataField = "NotBefore";
                    return true;
                }
            }

            // Expiration time limit
            if (HasField("NotAfter"))
            {
                long notAfterTime = GetFileTimeField("NotAfter");
                if ((notAfterTime != 0) && (currentFileTime >= notAfterTime))
                {
                    offendingDataField = "NotAfter";
                    return true;
                }
            }

            if (Started)
            {
                // Degrade time limit
                if (HasField("DegradeDate"))
                {
                    long degradeTime = GetFileTimeField("DegradeDate");
                    if ((degradeTime != 0) && (currentFileTime >= degradeTime))
                    {
                        offendingDataField = "DegradeDate";
                        return true;
                    }
                }

                // Server systems
                if (!this.RunOnServer() && IsThisAServerSystem())
                {
                    offendingDataField = "RunOnServer";
                    return true;
                }

                // Run time limit
                if (IsRunTimeOver())
                {
                    offendingDataField = "RunTimeLimit";
                    return true;
                }
            }

            // Licensed entity
            if (IsInvalidLicensedEntity(licensedEntityInformation, out offendingDataField))
                return true;

            offendingDataField = null;
            return false;
        }
    }
}
