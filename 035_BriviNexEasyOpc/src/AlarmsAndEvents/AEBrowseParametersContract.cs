/*
 * Declares the Code Contracts conditions for _AEBrowseParameters. Only VendorFilter carries one:
 * its getter must not return null, while its setter accepts any value, including null.
 */
using System;
using System.Dynamic;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    [ContractClassFor(typeof(_AEBrowseParameters))]
    internal abstract class AEBrowseParametersContract : _AEBrowseParameters
    {
        public abstract string DisplayString { get; }
        public abstract string StandardName { get; set; }
        public abstract AEBrowseFilter BrowseFilter { get; set; }

        public string VendorFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return null;
            }
            set { }
        }

        /// <summary>
        /// The explicit implementation makes the interface's GetType member report the runtime type
        /// of the object.
        /// </summary>
        Type _AEBrowseParameters.GetType()
        {
            return this.GetType();
        }
    }
}
