/*
 * Declares the Code Contracts contract class for the _NodeDescriptor interface. The
 * ContractClassFor attribute ties it to that interface, so the contract tools take the conditions
 * written in its member bodies and apply them to every implementation. Members whose bodies only
 * throw NotImplementedException carry no condition, and Match is the only member here that states
 * one.
 */
using System;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.BooleanMethods;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;
using BriviNex.BaseLib.Navigation;

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class _NodeDescriptorContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_NodeDescriptor))]
    internal abstract class _NodeDescriptorContract : _NodeDescriptor
    {
        #region Properties

        public abstract string DisplayString { get; }

        public string ArgumentString
        {
            get { throw new NotImplementedException(); }
        }

        public BrowsePath BrowsePath
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }


        public bool IsNull
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsRoot
        {
            get { throw new NotImplementedException(); }
        }

        public string NodeId
        {
            get { throw new NotImplementedException(); }
        }

        public string NodePath
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }


        /// <summary>
        /// Explicit implementation of the interface's GetType. The unqualified call inside resolves
        /// to System.Object.GetType, not back to this member, because an explicit implementation
        /// cannot be called by its simple name.
        /// </summary>
        Type _NodeDescriptor.GetType()
        {
            return GetType();
        }
        #endregion // Properties

        #region Methods

        #region Reviewed

        /// <summary>
        /// Match passes exactly one condition to implementations, the ContractUtils requirement on
        /// other. The default(bool) it returns is false.
        /// </summary>
        public bool Match(object other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }
        #endregion // Reviewed

        #endregion // Methods
    }

    #endregion // Class _NodeDescriptorContract

}
