/*
 * Contract class for _NodeElement. ContractClassFor links it to that interface, so the conditions
 * written in these bodies are applied to every implementation. Only the Name getter and Clone
 * state conditions, each a ContractUtils check that the result is not null. The other members
 * throw NotImplementedException and add nothing.
 */
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;
using BriviNex.BaseLib.Navigation;

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class NodeElementContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_NodeElement))]
    internal abstract class NodeElementContract : _NodeElement
    {

        #region Properties
        public abstract string DisplayString { get; }

        public BrowsePath BrowsePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool HasChildren
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }


        public bool IsRoot
        {
            get { throw new System.NotImplementedException(); }
        }

        public string Name
        {
            get
            {
                // The check concerns the value the getter returns. The Name setter below carries
                // no condition on the incoming value.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Forwards to System.Object.GetType. The simple-name call cannot reach this explicit
        /// implementation, so it does not call itself.
        /// </summary>
        System.Type _NodeElement.GetType()
        {
            return GetType();
        }

        #endregion // Properties

        #region Methods

        #region Reviewed
        /// <summary>
        /// Clone's condition covers its result, the cloned object. It takes no argument to
        /// constrain.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }
        #endregion // Reviewed

        #endregion // Methods

    }

    #endregion // Class NodeElementContract

}
