/*
 * Contract class for _OpcBrowseNodeElement, whose properties cover a computer, a server and the DA
 * and A&E elements a browse node may refer to. Apart from the explicit GetType, every member is
 * abstract. None of the nine element properties therefore carries a null condition, unlike the
 * descriptor properties of _OpcBrowseNodeDescriptor, whose setters reject null.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseNodeElement))]
    abstract class OpcBrowseNodeElementContract : _OpcBrowseNodeElement
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        #endregion

        #region _OpcBrowseNodeElement Interface Implementation

        Type _OpcBrowseNodeElement.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        /// <summary>
        /// No contract forbids null here, so code reading these properties cannot rely on them
        /// being set.
        /// </summary>
        public abstract ComputerElement ComputerElement { get; set; }

        public abstract ServerElement ServerElement { get; set; }

        public abstract DANodeElement DANodeElement { get; set; }

        public abstract DAPropertyElement DAPropertyElement { get; set; }

        public abstract AECategoryElement AECategoryElement { get; set; }

        public abstract AEAttributeElement AEAttributeElement { get; set; }

        public abstract AEConditionElement AEConditionElement { get; set; }

        public abstract AESubconditionElement AESubconditionElement { get; set; }

        public abstract AENodeElement AENodeElement { get; set; }

        #endregion
    }
}
