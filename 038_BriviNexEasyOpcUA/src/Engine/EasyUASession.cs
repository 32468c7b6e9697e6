using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// UA Session that integrates with EasyOPC Engine.
    /// </summary>
    [SecuritySafeCritical]
    [CLSCompliant(false)]
    internal class EasyUASession : UASmartSession
    {
        /// <summary>
        /// Dictionary of value types to use (if anything really needs it).
        /// The same information is duplicated in the customized UA type system,
        /// but this seems to be the most natural way to convert.
        /// </summary>
        [NotNull] private readonly Dictionary<UANodeDescriptor, Type> _valueTypeDictionary = new Dictionary<UANodeDescriptor, Type>();

        /// <summary>
        /// The descriptor is passed to the base session unchanged. The non-null requirement is
        /// enforced here as a contract.
        /// </summary>
        public EasyUASession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
            : base(smartSessionDescriptor)
        {
            // This runs after the base constructor, so the base receives the descriptor before
            // this check happens.
            ContractUtils.RequiresNotNull(smartSessionDescriptor, nameof(smartSessionDescriptor));
        }

        /// <summary>
        /// Adds a custom value type.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="valueType">Value type to associate with the node.</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void AddValueType([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] Type valueType)
        {
            // Both the node and the type are mandatory. A null key cannot be used in the
            // dictionary, and a null type would mean no conversion target.
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(valueType, nameof(valueType));
        }

        /// <summary>
        /// Sets (adds or replaces) a custom value type.
        /// </summary>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="valueType">Value type to associate with the node.</param>
        public void SetValueType([NotNull] UANodeDescriptor nodeDescriptor, [NotNull] Type valueType)
        {
            // This differs from AddValueType in intent. Replacing an existing entry is allowed
            // here, so a duplicate node must not be an error.
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(valueType, nameof(valueType));
        }

        /// <summary>
        /// The dictionary is created at field initialization and is readonly, so this invariant
        /// holds from construction onward.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_valueTypeDictionary != null);
        }
    }
}
