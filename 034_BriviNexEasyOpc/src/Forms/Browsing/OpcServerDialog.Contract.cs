/*
 * Contract class for _OpcServerDialog. Location, ServerClass and UrlString each promise a non-null
 * string on get, while their empty setters add no precondition. ServerFamilies, Technologies, the
 * read-only ServerElement and the appearance members stay abstract without conditions.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcServerDialog))]
    abstract class OpcServerDialogContract : _OpcServerDialog
    {
        public abstract string DisplayString { [Pure] get; }

        public abstract object Tag { get; set; }

        public abstract void Reset();

        /// <summary>
        /// Owner defaults to null; no condition constrains it.
        /// </summary>
        public abstract DialogResult ShowDialog(
            IWin32Window owner = null);

        #region _OpcServerDialog Interface Implementation

        Type _OpcServerDialog.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public abstract ServerFamilies ServerFamilies { get; set; }

        public string Location
        {
            get
            {
                // default(string) is null, so this body would contradict its own postcondition if
                // it ran as logic; it exists only to carry the contract and let the getter
                // compile.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // Without a precondition on set, nothing in the contract stops null being assigned,
            // although the getter promises non-null.
            set { }
        }

        public string ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public string UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public abstract ServerElement ServerElement { get; }

        public abstract OpcTechnologies Technologies { get; set; }

        public abstract bool RetainAppearance { get; set; }

        public abstract void RevertAppearance();

        public abstract SizeF SizeFactor { get; set; }

        public abstract string SizeFactorName { get; set; }

        #endregion
    }
}
