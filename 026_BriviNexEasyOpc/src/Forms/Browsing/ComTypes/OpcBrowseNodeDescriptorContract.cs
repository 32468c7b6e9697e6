/*
 * Declares Code Contracts obligations for _OpcBrowseNodeDescriptor implementers. Clone and the
 * getters of the DA node, property and access path, the AE condition, subcondition and node, and
 * the server descriptor all promise non-null results. Setters of the descriptor-typed properties
 * reject null, while the three string setters accept any value. DisplayString and the two integer
 * IDs carry no conditions.
 */
using System;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using System.Diagnostics.Contracts;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(ComTypes._OpcBrowseNodeDescriptor))]
    internal abstract class OpcBrowseNodeDescriptorContract : ComTypes._OpcBrowseNodeDescriptor
    {
        #region _OpcBrowseNodeDescriptor Members

        public abstract string DisplayString
        {
            get;
        }

        /// <summary>
        /// Clone promises a non-null copy, so an implementer cannot report failure by returning
        /// null.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            var result = default(object);
            return result;
        }
        #endregion

        #region _OpcBrowseNodeDescriptor Members

        public DANodeDescriptor DANodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                var result = default(DANodeDescriptor);
                return result;
            }
            // A null value fails the precondition before any implementation runs, which pairs with
            // the getter's non-null promise.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public DAPropertyDescriptor DAPropertyDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
                var result = default(DAPropertyDescriptor);
                return result;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public string DAAccessPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                var result = default(string);
                return result;
            }
            // This setter states no precondition, so null may be assigned even though the getter
            // promises a non-null string; an implementation has to turn null into a non-null value
            // to keep both contracts.
            set { }
        }

        /// <summary>
        /// The AE category and attribute IDs have no range condition, so zero or negative values
        /// pass.
        /// </summary>
        public abstract int AECategoryId
        {
            get;
            set;
        }

        public abstract int AEAttributeId
        {
            get;
            set;
        }

        public string AEConditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                var result = default(string);
                return result;
            }
            set { }
        }

        public string AESubconditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                var result = default(string);
                return result;
            }
            set { }
        }

        public AENodeDescriptor AENodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                var result = default(AENodeDescriptor);
                return result;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                var result = default(ServerDescriptor);
                return result;
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }
        #endregion

        #region _OpcBrowseNodeDescriptor Members

        /// <summary>
        /// Within this class the simple name GetType binds to object.GetType rather than this
        /// explicit member, so the call returns the runtime type without recursing.
        /// </summary>
        Type _OpcBrowseNodeDescriptor.GetType()
        {
            return GetType();
        }
        #endregion
    }
}
