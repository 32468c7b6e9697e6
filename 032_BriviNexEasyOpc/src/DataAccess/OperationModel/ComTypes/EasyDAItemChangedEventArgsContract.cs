/*
 * Holds the conditions that every implementation of _EasyDAItemChangedEventArgs must keep, tied to
 * that interface by ContractClassFor. Most members stay abstract and add no rule. The ones with
 * bodies state the promises: Clone never yields null, and Arguments never reads as null and
 * rejects null on set. The explicit GetType routes the interface call back to the object's runtime
 * type.
 */
namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyDAItemChangedEventArgs))]
    internal abstract class EasyDAItemChangedEventArgsContract : _EasyDAItemChangedEventArgs
    {
        public abstract string DisplayString
        {
            get;
        }

        /// <summary>
        /// Postcondition: any implementation's Clone must hand back a non-null object, so callers
        /// may use the copy without a null check.
        /// </summary>
        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics
        {
            get;
            set;
        }

        public abstract int DiagnosticsCount
        {
            get;
        }

        public abstract string DiagnosticsSummary
        {
            get;
        }

        public abstract int ErrorCode
        {
            get;
            set;
        }

        public abstract string ErrorMessage
        {
            get;
            set;
        }

        public abstract string ErrorMessageBrief
        {
            get;
        }

        public abstract System.Exception Exception
        {
            get;
            set;
        }

        public abstract bool Succeeded
        {
            get;
        }

        /// <summary>
        /// Both directions are guarded. Reading Arguments must never give null, and assigning null
        /// fails at the precondition with the parameter name "value".
        /// </summary>
        public EasyDAItemSubscriptionArguments Arguments
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();

                return default(EasyDAItemSubscriptionArguments);
            }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract BriviNex.BaseLib.Data.StatusInfo StatusInfo
        {
            get;
        }

        public abstract DAVtq Vtq
        {
            get;
            set;
        }

        /// <summary>
        /// The interface declares its own GetType, so it needs this explicit body. Calls made
        /// through the interface then report the same runtime type as a direct GetType call.
        /// </summary>
        System.Type _EasyDAItemChangedEventArgs.GetType()
        {
            return this.GetType();
        }
    }
}
