/*
 * Contract class for the _UABaseEventObject interface, linked by ContractClassFor, so its members
 * state conditions on implementers rather than behavior. Each reference-typed getter except
 * DisplayString, and Clone, calls ContractUtils.EnsuresNotNullResult to declare a non-null result
 * and then returns default. The DateTime and int properties are abstract and carry no condition.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes
{
    // Contract class for the _UABaseEventObject interface.
    [ContractClassFor(typeof(_UABaseEventObject))]
    internal abstract class UABaseEventObjectContract : _UABaseEventObject
    {
        #region Properties

        public object[] EventId { get { ContractUtils.EnsuresNotNullResult<object[]>(); return default(object[]); } }

        public UANodeId EventType { get { ContractUtils.EnsuresNotNullResult<UANodeId>(); return default(UANodeId); } }

        public UATimeZoneData LocalTime { get { ContractUtils.EnsuresNotNullResult<UATimeZoneData>(); return default(UATimeZoneData); } }

        public string Message { get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); } }

        public UANodeId NodeId { get { ContractUtils.EnsuresNotNullResult<UANodeId>(); return default(UANodeId); } }

        /// <summary>
        /// Unlike Message and SourceName, this string is abstract, so no non-null result is
        /// declared for it.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract DateTime ReceiveTime { get; }

        public abstract int Severity { get; }

        public string SourceName { get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); } }

        public UANodeId SourceNode { get { ContractUtils.EnsuresNotNullResult<UANodeId>(); return default(UANodeId); } }

        public abstract DateTime Time { get; }
        #endregion

        #region Methods

        public object Clone() { ContractUtils.EnsuresNotNullResult<object>(); return default(object); }

        /// <summary>
        /// The unqualified call binds to object.GetType, not to this explicit member, so it does
        /// not recurse.
        /// </summary>
        Type _UABaseEventObject.GetType() { return GetType(); }
        #endregion
    }
}
