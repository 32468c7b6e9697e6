using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasyOpc.UA.DataTypeModel;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Internal
{
    /// <summary>
    /// Stores factories rather than instances, so a type system is only built once a model provider
    /// exists to give it.
    /// </summary>
    interface IUADataTypeSystemContainer
    {

        /// <summary>
        /// Adds a data type system factory function to the container.</summary>
        void Add([NotNull] Func<IUADataTypeModelProvider, IUADataTypeSystem> createDataTypeSystemFunction);

    }
}
