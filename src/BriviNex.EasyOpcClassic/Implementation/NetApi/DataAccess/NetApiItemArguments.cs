/*
 * Holds the per-item state for one OPC DA read or write made through the OPC .NET API: the
 * Opc.Da.ItemValue built from a node descriptor, the requested data type, the max-age settings,
 * the caller's state object and, once set, the OperationResult. Every constructor chains to the
 * first one, which builds the ItemValue; the others then add read settings or a value to write.
 * The SetResult and SetValueResult overloads convert a server result or an exception into the
 * stored result. Most of them set Done only on success, and the batch helpers skip arguments that
 * are already Done.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    internal
    class NetApiItemArguments
    {
        // ------------------------------------------------------------------
        // Construction

        public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, [CanBeNull] object state)
        {
            // The ItemValue is created first, so the chained constructors can fill in its value
            // through ItemValue after this body runs.
            _itemValue = new Opc.Da.ItemValue(NetApiEasyToOpcNetApiDa.ToItemIdentifier(nodeDescriptor, technology, this));

            // Requested data type
            var daItemDescriptor = nodeDescriptor as DAItemDescriptor;
            // Only a DAItemDescriptor carries a requested data type. A plain node descriptor, or
            // VarTypes.Empty, leaves ReqType null, and then no type is requested.
            if (daItemDescriptor != null && daItemDescriptor.RequestedDataType != VarTypes.Empty)
            {
                var type = VarTypeUtilities.TypeFromVarType(daItemDescriptor.RequestedDataType);
                // When the variant type maps to object, ReqType stays null instead of being set to
                // typeof(object).
                if (type != typeof(object)) // Optimization for OPC Foundation's OPC DA Library for .NET bugs
                    ReqType = type;
            }

            // State is copied into every OperationResult that the result setters build.
            State = state;
        }

        public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, [NotNull] DAReadParameters readParameters, [CanBeNull] object state)
            : this(Check.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"), technology, state)
        {
            // Maps the data source to an OPC max age. Any passes the caller's ValueAge through.
            // Cache leaves the max age unspecified. Device sends 0, which in OPC DA asks for a
            // fresh device read. Any other value leaves the defaults of 0 and false.
            switch (readParameters.DataSource)
            {
                case DADataSource.Any:
                    ValueAge = readParameters.ValueAge;
                    ValueAgeSpecified = true;
                    break;
                case DADataSource.Cache:
                    ValueAgeSpecified = false; // OK.
                    break;
                case DADataSource.Device:
                    ValueAge = 0;
                    ValueAgeSpecified = true;
                    break;
            }
        }

        public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, [CanBeNull] object state,
            [NotNull] DAVtq value)
            : this(Check.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"), technology, state)
        {
            // For a write from a DAVtq, the ItemValue is filled from the value, timestamp and
            // quality together.
            NetApiEasyToOpcNetApiDa.SetItemValueByDAVtq(ItemValue, value);
        }

        public NetApiItemArguments([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, [CanBeNull] object state,
            [CanBeNull] object DAValue)
            : this(Check.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"), technology, state)
        {
            // The plain value is converted to the .NET API representation before it is stored in
            // the ItemValue.
            NetApiEasyToOpcNetApiDa.SetItemValueByValue(ItemValue, NetApiEasyToOpcNetApiDa.ToNetApiValue(DAValue));
        }

        // ------------------------------------------------------------------
        // Methods

        [NotNull]
        public OperationResult Result(int noResultErrorCode)
        {
            // If no setter has run yet, a result is built with no server result and no exception,
            // with itemNotReturned set and the caller's noResultErrorCode.
            return _result ?? NetApiEasyToOpcNetApiDa.ToOperationResult(null, State, null, noResultErrorCode, true);
        }

        // ------------------------------------------------------------------
        // Properties

        [NotNull]
        public
        Opc.Da.ItemValue ItemValue
        {
        get
        {
            return _itemValue;
        }
        private set
        {
            // Rejects null. SetValueResult uses this setter to replace the whole ItemValue with
            // the server's result.
            _itemValue = Check.PassThroughNonNull(value, "value");
        }
        }
        [NotNull]
        Opc.Da.ItemValue _itemValue;

        /// <summary>
        /// Null means no specific type is asked for.
        /// </summary>
        [CanBeNull]
        public
        Type ReqType { get; private set; }

        public
        int ValueAge { get; private set; }

        public
        bool ValueAgeSpecified { get; private set; }

        [CanBeNull]
        public
        object State { get; private set; }

        /// <summary>
        /// Becomes true only through the result setters. The exception-only overload sets it even
        /// on failure.
        /// </summary>
        public
        bool Done { get; private set; }

        // ------------------------------------------------------------------
        // Setting results

        public void SetResult([NotNull] Exception e, int operationErrorCode)
        {
            // Done is set even though this result is a failure, so the batch helpers skip this
            // item from then on.
            _result = NetApiEasyToOpcNetApiDa.ToOperationResult(null, State, e, operationErrorCode, false);
            Done = true;
        }

        public void SetResult([CanBeNull] Opc.IResult result, [CanBeNull] Exception e, int operationErrorCode)
        {
            _result = NetApiEasyToOpcNetApiDa.ToOperationResult(result, State, e, operationErrorCode, false);
            // A failed result leaves Done false, so the item is not marked finished.
            if (Succeeded)
                Done = true;
        }

        public void SetResult([CanBeNull] Opc.IResult result, [CanBeNull] Exception e, int operationErrorCode, bool itemNotReturned)
        {
            // Same as the overload above, but the caller decides whether the item counts as not
            // returned.
            _result = NetApiEasyToOpcNetApiDa.ToOperationResult(result, State, e, operationErrorCode, itemNotReturned);
            if (Succeeded)
                Done = true;
        }

        public void SetValueResult([CanBeNull] object value, [NotNull] Opc.IResult result, [CanBeNull] Exception e, int operationErrorCode)
        {
            _result = NetApiEasyToOpcNetApiDa.ToOperationResult(result, State, e, operationErrorCode, false);
            // The value is stored whether or not the result succeeded.
            NetApiEasyToOpcNetApiDa.SetItemValueByValue(ItemValue, value);
            if (Succeeded)
                Done = true;
        }

        public void SetValueResult([CanBeNull] Opc.Da.ItemValueResult itemValueResult, bool setExceptionIfNoGoodQuality, [CanBeNull] Exception e, int operationErrorCode)
        {
            _result = NetApiEasyToOpcNetApiDa.ToOperationResult(itemValueResult, State, e, operationErrorCode, false);
            // The server's ItemValueResult replaces the ItemValue, including its value, quality
            // and timestamp. A null leaves the old one in place.
            if (itemValueResult != null)
                ItemValue = itemValueResult;
            if (Succeeded && itemValueResult != null)
            {
                Done = true;
                if (setExceptionIfNoGoodQuality)
                {
                    // Runs after Done is already true. A missing or non-good quality replaces the
                    // result with a failure, so the item ends up Done but not Succeeded.
                    if (!itemValueResult.QualitySpecified || !NetApiEasyToOpcNetApiDa.IsGoodQuality(itemValueResult.Quality))
                    _result = NetApiEasyToOpcNetApiDa.ToOperationResult(null, State, new NetApiException(Resource1.NetApiItemArgument_NotReturnedGoodQuality_Text)
                        .SetErrorId("BriviNex.{7937DFCC}"), operationErrorCode, false);
                }
            }
        }

        public
        bool Succeeded
        {
        get
        {
            // False before any result has been set.
            return _result != null && _result.Succeeded;
        }
        }

        [CanBeNull]
        OperationResult _result;

        // ------------------------------------------------------------------
        // ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
