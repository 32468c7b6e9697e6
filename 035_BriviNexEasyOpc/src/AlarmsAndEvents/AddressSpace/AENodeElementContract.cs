/*
 * Contract for _AENodeElement implementations. Of its members only Name has a rule: its getter
 * never yields null. BrowsePath, HasChildren, IsArea, IsRoot, IsSource, QualifiedName and
 * DisplayString are abstract and carry no contract, so no link between the flags is enforced here.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    [ContractClassFor(typeof(_AENodeElement))]
    abstract class AENodeElementContract : _AENodeElement
    {
        #region Fields and properties exposed from the interface

        public abstract BrowsePath BrowsePath { get; set; }

        public abstract bool HasChildren { get; set; }

        public abstract bool IsArea { get; set; }

        public abstract bool IsRoot { get; }

        public abstract bool IsSource { get; set; }

        public string Name
        {
            get
            {
                // An implementation with no name must return an empty string to meet this
                // postcondition.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public abstract string QualifiedName { get; set; }

        public abstract string DisplayString { get; }

        #endregion Fields and properties exposed from the interface

        /// <summary>
        /// Binds to Object.GetType rather than this explicit member, returning the runtime type.
        /// </summary>
        Type _AENodeElement.GetType()
        {
            return GetType();
        }
    }

    #endregion Class contract
}
