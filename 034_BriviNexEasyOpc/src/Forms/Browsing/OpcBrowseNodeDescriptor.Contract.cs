/*
 * Contract class for _OpcBrowseNodeDescriptor. DANodeDescriptor, DAPropertyDescriptor,
 * AENodeDescriptor and ServerDescriptor promise non-null on get and reject null on set. The string
 * properties promise non-null on get but leave set unconstrained. The integer AECategoryId and
 * AEAttributeId stay abstract, since a null rule cannot apply to a value type.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseNodeDescriptor))]
    abstract class OpcBrowseNodeDescriptorContract : _OpcBrowseNodeDescriptor
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        #endregion

        #region _OpcBrowseNodeDescriptor Interface Implementation

        Type _OpcBrowseNodeDescriptor.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public DANodeDescriptor DANodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                return default(DANodeDescriptor);
            }
            // RequiresNotNull on the setter pairs with the getter's postcondition, and the same
            // pattern repeats for the other descriptor-typed properties below.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public DAPropertyDescriptor DAPropertyDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
                return default(DAPropertyDescriptor);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public string DAAccessPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // default(string) is null, so this body would break its own postcondition if it
                // ever ran as logic; it is there only to carry the contract and let the getter
                // compile.
                return default(string);
            }
            // The empty setter adds no precondition, so the contract does not forbid assigning
            // null even though the getter promises a non-null string. AEConditionName and
            // AESubconditionName follow the same pattern.
            set { }
        }

        public abstract int AECategoryId { get; set; }

        public abstract int AEAttributeId { get; set; }

        public string AEConditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public string AESubconditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public AENodeDescriptor AENodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                return default(AENodeDescriptor);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return default(ServerDescriptor);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        #endregion
    }
}
