/*
 * Places non-null result conditions on _DAPropertyId implementations. StandardName, GetName and
 * GetPropertyType must all return values. The server CLSID string arguments carry no precondition,
 * so null reaches implementations unchecked.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAPropertyId))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class _DAPropertyIdContract : _DAPropertyId
    {
        public abstract string DisplayString { get; }

        #region // Properties

        public string StandardName
        {
            get
            {
                // Implementations must return a non-null name, whatever was assigned.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public abstract DAPropertyIds InternalValue { get; set; }

        public abstract bool IsNull { get; }

        public abstract int NumericalValue { get; set; }

        #endregion // Properties

        #region // Operations

        public string GetName(string serverClsidString)
        {
            // A non-null name is required for any serverClsidString, including null or an empty
            // string.
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        public Type GetPropertyType(string serverClsidString)
        {
            // A Type must always be returned, so an implementation needs some fallback type rather
            // than null.
            ContractUtils.EnsuresNotNullResult<Type>();
            return default(Type);
        }

        #endregion // Operations

        Type _DAPropertyId.GetType()
        {
            return GetType();
        }
    }
}
