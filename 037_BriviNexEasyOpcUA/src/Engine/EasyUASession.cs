namespace BriviNex.EasyOpc.UA.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.EasyOpc.UA.Toolkit;

    /// <summary>
    /// A OPC UA Client smart session, directly related to the EasyUAClient component.
    /// </summary>
    [SecuritySafeCritical]
    [CLSCompliant(false)]
    internal class EasyUASession : UASmartSession
    {
        #region Private Fields

        /// <summary>
        /// A map containing value types that are being browsed.
        /// </summary>
        [NotNull]
        private readonly Dictionary<UANodeDescriptor, Type> _valueTypeDictionary =
            new Dictionary<UANodeDescriptor, Type>();

        #endregion

        #region Construction

        /// <summary>
        /// Constructor - creates an instance of the object.
        /// </summary>
        public EasyUASession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
            : base(smartSessionDescriptor)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add a pair of node descriptor and value type that is being browsed.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void AddValueType([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] Type valueType)
        {
            // AddNew, unlike SetValueType, is for a descriptor not yet present; use SetValueType
            // when an entry may already exist.
            _valueTypeDictionary.AddNew(nodeDescriptor, valueType);
        }

        /// <summary>
        /// Find a value type based on node descriptor.
        /// </summary>
        public bool FindValueType([NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] out Type valueType)
        {
            // On a miss TryGetValue sets valueType to null, so a false result always comes with a
            // null out value.
            if (!_valueTypeDictionary.TryGetValue(nodeDescriptor, out valueType))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set a value type that is being browsed.
        /// </summary>
        public void SetValueType([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] Type valueType)
        {
            // Indexer assignment inserts or overwrites, so a descriptor browsed again replaces its
            // earlier type without an error.
            _valueTypeDictionary[nodeDescriptor] = valueType;
        }

        #endregion
    }
}
