using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.UA.DataTypeModel;

namespace BriviNex.EasyOpc.UA.Plugins.ServerDtmp.Internal
{
    /// <summary>
    /// Holds factories keyed on a client, so each client can get its own data type model provider.
    /// </summary>
    interface IUADataTypeModelProviderContainer
    {
        /// <summary>
        /// Adds a data type model provider factory function to the container.</summary>
        void Add([NotNull] Func<IEasyUAClient, IUADataTypeModelProvider> createDataTypeModelProviderFunction);
    }
}
