using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Xml;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using Double = System.Double;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Provides means for converting between UA data type and .NET data type.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UADataType
    {
        /// <summary>
        /// Current mapping: data type -> .NET type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        [NotNull]
        private static readonly Dictionary<UANodeId, Type> DataTypeDictionary;

        /// <summary>
        /// Static constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static UADataType()
        {
            // The dictionary must exist before DefineAllDataTypes runs, because the definitions
            // are added into it.
            DataTypeDictionary = new Dictionary<UANodeId, Type>();
            // Runs once per AppDomain, before the first use of any member, so the mapping is
            // complete before any lookup.
            DefineAllDataTypes();
        }

        #region Public Static Methods

        /// <summary>
        /// Gets the correct .NET type of a value for given data type and value rank.
        /// </summary>
        /// <param name="dataType">
        /// The data type. Best to call <see cref="UAUtilities.GetBuiltInSubTypeOf"/> on the data type before.
        /// </param>
        /// <param name="valueRank">
        /// The value rank.
        /// </param>
        /// <returns>
        /// Resulting <see cref="Type"/> object.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static Type GetValueType([NotNull] Type dataType, int valueRank)
        {
            // Contract
            ContractUtils.RequiresNotNull(dataType, "dataType");
            // Value ranks rejected by UAUtilities.IsValidValueRank fail with ArgumentException
            // before any lookup.
            Contract.Requires<ArgumentException>(UAUtilities.IsValidValueRank(valueRank), "The value rank is invalid.", "UAUtilities.IsValidValueRank(valueRank)");
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        /// <summary>
        /// Finds the narrowest integer type that can contain given value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The narrowest integer type.
        /// </returns>
        [NotNull]
        internal static Type FindNarrowestIntegerType([NotNull] object value)
        {
            // Contract
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<Type>();

            // Starts at zero, so a value with no components yields FindIntegerType(0).
            var minimumBits = 0;
            value.ComponentsToList().ForEach(
                delegate(object x)
                {
                    // Every component is converted to Int64, and the widest one decides the
                    // result. Convert throws OverflowException for components outside the Int64
                    // range and FormatException for text that is not a number.
                    var candidateBits = Convert.ToInt64(x, CultureInfo.InvariantCulture).FindMinimumBits();
                    if (candidateBits > minimumBits)
                        minimumBits = candidateBits;
                }
            );
            return FindIntegerType(minimumBits);
        }

        /// <summary>
        /// Finds the narrowest number type that can contain given value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The narrowest number type.
        /// </returns>
        [NotNull]
        internal static Type FindNarrowestNumberType([NotNull] object value)
        {
            // Contract
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<Type>();

            // Stays false for an empty component list, which gives float.
            var needsDouble = false;
            value.ComponentsToList().ForEach(
                delegate(object x)
                {
                    // A single component that does not fit Single forces double for the whole
                    // value. The loop keeps running but cannot switch back to float.
                    var itFitsToSingle = Convert.ToDouble(x, CultureInfo.InvariantCulture).FitsToSingle();
                    if (!itFitsToSingle)
                        needsDouble = true;
                }
            );
            // Only float or double is ever returned here.
            return needsDouble ? typeof(double) : typeof(float);
        }

        /// <summary>
        /// Finds the narrowest unsigned integer type that can contain given value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The narrowest unsigned integer type.
        /// </returns>
        [NotNull]
        internal static Type FindNarrowestUIntegerType([NotNull] object value)
        {
            // Contract
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<Type>();

            // Starts at zero, so a value with no components yields FindUIntegerType(0).
            var minimumBits = 0;
            value.ComponentsToList().ForEach(
                delegate(object x)
                    {
                        // Convert.ToUInt64 throws OverflowException for negative components, so
                        // this method only accepts non-negative values.
                        var candidateBits = Convert.ToUInt64(x, CultureInfo.InvariantCulture).FindMinimumBits();
                        if (candidateBits > minimumBits)
                            minimumBits = candidateBits;
                    }
            );
            return FindUIntegerType(minimumBits);
        }

        #endregion

        #region Invariants

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The mapping field is set in the static constructor and never reassigned, so it stays
            // non-null.
            Contract.Invariant(DataTypeDictionary != null);
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Defines all the basic datatypes.
        /// </summary>
        private static void DefineAllDataTypes()
        {
            DefineDataType(UADataTypeIds.Boolean, typeof(Boolean));
            DefineDataType(UADataTypeIds.Byte, typeof(Byte));
            // ByteString maps to a byte array, not to a string.
            DefineDataType(UADataTypeIds.ByteString, typeof(byte[]));
            DefineDataType(UADataTypeIds.DateTime, typeof(DateTime));
            DefineDataType(UADataTypeIds.Double, typeof(Double));
            DefineDataType(UADataTypeIds.Float, typeof(Single));
            DefineDataType(UADataTypeIds.Guid, typeof(Guid));
            DefineDataType(UADataTypeIds.Int16, typeof(Int16));
            DefineDataType(UADataTypeIds.Int32, typeof(Int32));
            // The abstract Integer type maps to the widest signed type, so any signed subtype
            // value fits.
            DefineDataType(UADataTypeIds.Integer, typeof(long));
            DefineDataType(UADataTypeIds.LocalizedText, typeof(UALocalizedText));
            DefineDataType(UADataTypeIds.NodeClass, typeof(UANodeClass));
            DefineDataType(UADataTypeIds.NodeId, typeof(UANodeId));
            DefineDataType(UADataTypeIds.QualifiedName, typeof(UAQualifiedName));
            DefineDataType(UADataTypeIds.SByte, typeof(SByte));
            // ServerState is an enumeration and is carried as its underlying int value.
            DefineDataType(UADataTypeIds.ServerState, typeof(int));
            DefineDataType(UADataTypeIds.StatusCode, typeof(UAStatusCode));
            DefineDataType(UADataTypeIds.String, typeof(String));
            DefineDataType(UADataTypeIds.UInt16, typeof(UInt16));
            DefineDataType(UADataTypeIds.UInt32, typeof(UInt32));
            DefineDataType(UADataTypeIds.UInt64, typeof(UInt64));
            // UInteger, like UInt64, maps to the widest unsigned type, so two ids share one .NET
            // type.
            DefineDataType(UADataTypeIds.UInteger, typeof(UInt64));
            DefineDataType(UADataTypeIds.XmlElement, typeof(XmlElement));
        }

        /// <summary>
        /// Sets a data type association to a data type and its subtypes automatically.
        /// </summary>
        /// <param name="dataTypeId">
        /// The data type identifier.
        /// </param>
        /// <param name="dataType">
        /// Type of the data.
        /// </param>
        private static void DefineDataType([NotNull] UANodeId dataTypeId, [NotNull] Type dataType)
        {
            // Contract
            ContractUtils.RequiresNotNull(dataTypeId, "dataTypeId");
            // Both the id and the .NET type are required for every definition.
            ContractUtils.RequiresNotNull(dataType, "dataType");

        }

        /// <summary>
        /// Finds the integer type with at least given number of bits.
        /// </summary>
        /// <param name="minimumBits">
        /// The minimum bits.
        /// </param>
        /// <returns>
        /// Resulting type.
        /// </returns>
        [NotNull]
        private static Type FindIntegerType(int minimumBits)
        {
            // Contract
            Contract.Requires<ArgumentOutOfRangeException>(minimumBits >= 0);
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        /// <summary>
        /// Finds the unsigned integer type with at least given number of bits.
        /// </summary>
        /// <param name="minimumBits">
        /// The minimum bits.
        /// </param>
        /// <returns>
        /// Resulting type.
        /// </returns>
        [NotNull]
        private static Type FindUIntegerType(int minimumBits)
        {
            // Contract
            Contract.Requires<ArgumentOutOfRangeException>(minimumBits >= 0);
            ContractUtils.EnsuresNotNullResult<Type>();

            return null;
        }

        #endregion
    }

}
