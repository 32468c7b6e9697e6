/*
 * Declares the Code Contracts conditions for IConfigurationService members: the Configuration
 * getter must not return null and its setter refuses null, while RestartNeeded and
 * ConfigurationChanged carry no conditions here.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Configuration
{
    [ContractClassFor(typeof(IConfigurationService))]
    internal abstract class ConfigurationServiceContract : IConfigurationService
    {
        public object Configuration
        {
            get
            {
                Contract.Ensures(Contract.Result<object>() != null);

                return default(object);
            }
            set
            {
                // A null value is refused here so that the getter's non-null promise can hold.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #region IConfigurationService Members

        public bool RestartNeeded { get { return default(bool); } }

        public event EventHandler ConfigurationChanged;

        #endregion
    }
}
