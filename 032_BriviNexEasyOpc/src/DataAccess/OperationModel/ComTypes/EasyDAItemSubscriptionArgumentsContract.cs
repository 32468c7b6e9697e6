/*
 * Holds the conditions for implementations of _EasyDAItemSubscriptionArguments, tied to that
 * interface by ContractClassFor. Every property and SetState stays abstract without a rule, and
 * Clone alone carries one.
 */
namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyDAItemSubscriptionArguments))]
    internal abstract class EasyDAItemSubscriptionArgumentsContract : _EasyDAItemSubscriptionArguments
    {
        public abstract string DisplayString
        {
            get;
        }

        /// <summary>
        /// Postcondition: a clone of subscription arguments must never be null.
        /// </summary>
        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract object State
        {
            get;
            set;
        }

        public abstract void SetState(object state);
        
        public abstract ServerDescriptor ServerDescriptor
        {
            get;
            set;
        }

        public abstract DAItemDescriptor ItemDescriptor
        {
            get;
            set;
        }

        public abstract DAGroupParameters GroupParameters
        {
            get;
            set;
        }

        /// <summary>
        /// Forwards the interface's GetType to the object's runtime type.
        /// </summary>
        System.Type _EasyDAItemSubscriptionArguments.GetType()
        {
            return this.GetType();
        }
    }
}
