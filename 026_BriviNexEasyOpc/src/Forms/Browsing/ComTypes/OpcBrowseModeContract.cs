/*
 * Declares the Code Contracts obligations that the contract rewriter applies to every
 * _OpcBrowseMode implementer. Only Clone gets one, a non-null result; all other members stay
 * abstract with no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(ComTypes._OpcBrowseMode))]
    internal abstract class OpcBrowseModeContract : ComTypes._OpcBrowseMode
    {
        #region _OpcBrowseMode Members
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            var result = default(object);
            return result;
        }

        public abstract OpcElementType AnchorElementType
        {
            get;
            set;
        }

        public abstract OpcElementType SelectElementType
        {
            get;
            set;
        }

        #endregion

        #region _OpcBrowseMode Members

        public abstract string DisplayString
        {
            get;
        }

        public abstract bool ManualNodes
        {
            get;
            set;
        }

        public abstract bool MultiSelect
        {
            get;
            set;
        }

        public abstract bool ShowListBranches
        {
            get;
            set;
        }
        #endregion

        #region _OpcBrowseMode Members

        /// <summary>
        /// Inside this class the simple name GetType binds to object.GetType, not to this explicit
        /// member, so the call returns the runtime type instead of recursing.
        /// </summary>
        Type _OpcBrowseMode.GetType()
        {
            return GetType();
        }
        #endregion
    }
}
