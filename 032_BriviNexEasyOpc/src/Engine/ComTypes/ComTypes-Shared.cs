/*
 * Declares two internal COM-facing parameter interfaces, one for client settings and one for
 * engine settings, and pairs each with a Code Contracts contract class through the
 * ContractClass/ContractClassFor attributes. The contract classes hold only preconditions and
 * postconditions, which Code Contracts attaches to every implementer of the interface. Members
 * left abstract in a contract class carry no condition, so implementers accept any value for them.
 * Both interfaces inherit ICloneable and redeclare GetType so that COM clients can reach these
 * members through the interface.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.Engine.ComTypes
{
    /// <summary>
    ///     Contains types that expose the engine parameters to COM.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    /// <summary>
    /// Contractual Interface.
    /// </summary>
    [ContractClass(typeof(EasyClientParametersContract))]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5127:ComTypesForInteropInterfacesNeedDocumentation", MessageId = "0#")]
    [SuppressMessage("BriviNex.Design", "CX6500:ComVisibleInterfaceShouldPreferablyHaveGuidAttribute")]
    internal interface _EasyClientParameters : ICloneable
    {
        /// <summary>
        /// ExecutionContext is declared as int here, and its contract class places no range check
        /// on it.
        /// </summary>
        int ExecutionContext { get; set; }
        // ReSharper disable once InconsistentNaming
        [SuppressMessage("BriviNex.Interoperability", "CX1706:ComExploitableName")]
        bool TurnOffActivationSecurity { get; set; }
        // ReSharper disable once InconsistentNaming
        [SuppressMessage("BriviNex.Interoperability", "CX1706:ComExploitableName")]
        bool TurnOffCallSecurity { get; set; }
        bool UseCustomSecurity { get; set; }
        /// <summary>
        /// The four delay and period members are setter-only, so callers through this interface can
        /// write them but never read them back.
        /// </summary>
        int ClientReconnectDelay { set; }
        int ServerFailedReconnectDelay { set; }
        int ServerShutdownReconnectDelay { set; }
        int ServerStatusCheckPeriod { set; }
        [SuppressMessage("BriviNex.Design", "CX1029:FeatureDuplicatedWithStandardParameters")]
        [SuppressMessage("BriviNex.VSI", "CX5106:StandardExtensions", MessageId = "0#")]
        [SuppressMessage("BriviNex.VSI", "CX5515:ParametersPropertyExtensions", MessageId = "0#")]
        string DisplayString { get; }
        [SuppressMessage("BriviNex.Design", "CX1029:FeatureDuplicatedWithStandardParameters")]
        [SuppressMessage("BriviNex.VSI", "CX5106:StandardExtensions", MessageId = "0#")]
        string StandardName { get; set; }

        // ReSharper disable once InconsistentNaming
        [SuppressMessage("BriviNex.VSI", "CX5106:StandardExtensions")]
        Type GetType();
    }

    /// <summary>
    ///     Contract for the <see cref="_EasyClientParameters"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyClientParameters))]
    // ReSharper disable once InconsistentNaming
    abstract class EasyClientParametersContract : _EasyClientParameters
    {
        #region _EasyClientParameters Members

        /// <summary>
        /// Abstract members in the contract class add no condition, so DisplayString and
        /// StandardName are left to the implementer.
        /// </summary>
        public abstract string DisplayString { get; }
        public abstract string StandardName { get; set; }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Every Clone of an implementer must return a non-null object; the postcondition is stated
        /// through ContractUtils instead of an inline Contract.Ensures call.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            // Only the contract call above has any effect, and this return exists so the method
            // compiles.
            return default(object);
        }

        #endregion

        public int ClientReconnectDelay
        {
            set
            {
                // Zero is accepted, but any negative delay, for example -1, raises
                // ArgumentOutOfRangeException.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        #region _EasyClientParameters Members

        public abstract int ExecutionContext { get; set; }

        public int ServerFailedReconnectDelay
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int ServerShutdownReconnectDelay
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int ServerStatusCheckPeriod
        {
            set
            {
                // This check uses TimeoutUtilities.IsNonzeroTimeout instead of a plain comparison,
                // so the accepted range is whatever that helper allows, not the >= 0 rule used for
                // the delays above.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

        public abstract bool TurnOffActivationSecurity { get; set; }

        public abstract bool TurnOffCallSecurity { get; set; }

        public abstract bool UseCustomSecurity { get; set; }

        // ReSharper disable InconsistentNaming

        System.Type _EasyClientParameters.GetType()
        {
            // Inside the class, the simple name GetType binds to Object.GetType, not to this
            // explicit implementation, so the call returns the runtime type and does not recurse.
            return GetType();
        }

        // ReSharper restore InconsistentNaming

        #endregion
    }

    /// <summary>
    /// Contractual Interface.
    /// </summary>
    [ContractClass(typeof(EasyEngineParametersContract))]
    // ReSharper disable once InconsistentNaming
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5127:ComTypesForInteropInterfacesNeedDocumentation", MessageId = "0#")]
    [SuppressMessage("BriviNex.Design", "CX6500:ComVisibleInterfaceShouldPreferablyHaveGuidAttribute")]
    internal interface _EasyEngineParameters : ICloneable
    {
        /// <summary>
        /// As in the client interface, these engine tuning values are write-only through this
        /// interface.
        /// </summary>
        int AutoAdjustmentPeriod { set; }
        int GarbageCollectionPeriod { set; }
        int WorkerSleepDelay { set; }
        int DefaultEventQueueSize { set; }

        [SuppressMessage("BriviNex.Design", "CX1029:FeatureDuplicatedWithStandardParameters")]
        [SuppressMessage("BriviNex.VSI", "CX5106:StandardExtensions", MessageId = "0#")]
        [SuppressMessage("BriviNex.VSI", "CX5515:ParametersPropertyExtensions", MessageId = "0#")]
        string DisplayString { get; }
        [SuppressMessage("BriviNex.Design", "CX1029:FeatureDuplicatedWithStandardParameters")]
        [SuppressMessage("BriviNex.VSI", "CX5106:StandardExtensions", MessageId = "0#")]
        string StandardName { get; set; }

        // ReSharper disable once InconsistentNaming
        [SuppressMessage("BriviNex.VSI", "CX5106:StandardExtensions")]
        Type GetType();
    }

    /// <summary>
    ///     Contract for the <see cref="_EasyEngineParameters"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyEngineParameters))]
    // ReSharper disable once InconsistentNaming
    abstract class EasyEngineParametersContract : _EasyEngineParameters
    {
        #region _EasyEngineParameters Members

        public abstract string DisplayString { get; }
        public abstract string StandardName { get; set; }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // This is the same non-null Clone postcondition as in the client contract, applied to
            // engine parameter implementers.
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        #endregion

        #region _EasyEngineParameters Members

        public int AutoAdjustmentPeriod
        {
            set
            {
                // The auto-adjustment and garbage-collection periods share the IsNonzeroTimeout
                // rule used by ServerStatusCheckPeriod.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

        public int GarbageCollectionPeriod
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

        public int WorkerSleepDelay
        {
            set
            {
                // Unlike the reconnect delays, zero is rejected here, so 0 and -5 both raise
                // ArgumentOutOfRangeException while 1 passes.
                Contract.Requires<ArgumentOutOfRangeException>(value > 0);
            }
        }

        public int DefaultEventQueueSize
        {
            set
            {
                // For an int, value >= 1 rejects the same inputs as value > 0, so a queue size of
                // 0 fails and 1 is the smallest allowed size.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

        // ReSharper disable InconsistentNaming

        Type _EasyEngineParameters.GetType()
        {
            // As in the client contract, this call resolves to Object.GetType and returns the
            // implementer's runtime type.
            return GetType();
        }

        // ReSharper restore InconsistentNaming

        #endregion
    }
}
