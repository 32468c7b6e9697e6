using System;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.DataTypeModel;

namespace BriviNex.EasyOpc.UA.Plugins.XmlSchemaDts.Implementation
{
    /// <summary>
    /// <see cref="IPlugin"/> for the XML-Schema DTS data type model.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <remarks>
    /// Implements the <see cref="IPlugin"/> interface.
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once RedundantExtendsListEntry
    internal sealed class UAXmlSchemaDtsPlugin : Plugin<UAXmlSchemaDtsParameters>
    {
        /// -------------------------------------------------------------------------
        /// <summary>
        /// Initializes the instance of this plugin object.
        /// </summary>
        /// <param name="serviceProvider">The service provider facilitating communication between the plugin API and the plugin object.</param>
        /// <param name="serviceContainer"></param>
        /// <remarks>Implements the <see cref="IPlugin.Activate"/> method.</remarks>
        /// -------------------------------------------------------------------------
        public override void Activate([NotNull] IServiceProvider serviceProvider,
            [NotNull] IServiceContainer serviceContainer)
        {
            // The base activation must run first; the mandatory-service lookup and the Parameters
            // property used below depend on it.
            base.Activate(serviceProvider, serviceContainer);

            // Get the mandatory services
            var dataTypeSystemPipeline = GetMandatoryService<IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>>(serviceProvider);
            // When the accumulator is not available, the plugin registers nothing and activation
            // ends quietly instead of throwing.
            if (dataTypeSystemPipeline == null)
            {
                // Returning here leaves the XML-Schema DTS data-type system absent from the
                // pipeline, so no data types are decoded through it.
                return;
            }

            // Register the new data-type system
            dataTypeSystemPipeline.Add((IUADataTypeDictionaryProvider dataTypeDictionaryProvider, UAComplexDataConverter complexDataConverter)
                => new DataTypeModel.Implementation.UAXmlSchemaDts(dataTypeDictionaryProvider, complexDataConverter)
                {
                    Parameters = Parameters
                });
        }
    }
}
