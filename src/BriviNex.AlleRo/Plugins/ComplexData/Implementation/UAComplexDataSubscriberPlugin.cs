using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation
{
    /// <summary>An OPC-UA PubSub subscriber plug-in that adds support for complex data.
    /// The data types come from the metadata (the data type schema) of each dataset; the data type systems are
    /// contributed by child plug-ins through the <see cref="IAccumulate{T}" /> interface.</summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    sealed class UAComplexDataSubscriberPlugin : Plugin<UAComplexDataSubscriberPluginParameters>,
        IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>, IServiceProvider
    {
        /// <summary>Constructor.</summary>
        public UAComplexDataSubscriberPlugin()
        {
            // Child plug-ins get this plug-in as the parent of their service container, so they find the
            // IAccumulate wiring through GetService.
            _serviceContainer = new ServiceContainer(this);
        }

        void IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>.Add(
            Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem> createDataTypeSystemFunction)
        {
            _createDataTypeSystemFunctionList.Add(createDataTypeSystemFunction);
        }

        public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            base.Activate(serviceProvider, serviceContainer);

            var arrangePipeline = GetMandatoryService<IArrangePipeline<IEasyUASubscriber>>(serviceProvider);
            var pluginHost = GetMandatoryService<IPluginHost>(serviceProvider);
            if ((arrangePipeline == null) || (pluginHost == null))
                return;

            arrangePipeline.AddSegment(CreateComplexDataSubscriber);
            pluginHost.ActivatePlugins(this, _serviceContainer);
        }

        /// <summary>
        /// Returns null for any service type not listed here, including a null serviceType.
        /// </summary>
        [CanBeNull]
        public object GetService([CanBeNull] Type serviceType)
        {
            if (serviceType == typeof(IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>))
                return this;
            return null;
        }

        [NotNull]
        private ComplexDataEasyUASubscriber CreateComplexDataSubscriber([NotNull] IEasyUASubscriber subscriber)
        {
            // The plug-in's own parameters object is assigned, not copied, so changes to it are seen by every
            // subscriber created here.
            return new ComplexDataEasyUASubscriber(subscriber, CreateComplexDataConverter)
            {
                Parameters = Parameters,
            };
        }

        [NotNull]
        private UAComplexDataConverter CreateComplexDataConverter([NotNull] UAHeaderDataTypeSchema headerDataTypeSchema)
        {
            // A dataset carries its data type definitions (and namespaces) in its metadata; there is no server to
            // ask for data type dictionaries or models.
            var dataTypeDictionaryProvider = new UAEmptyDataTypeDictionaryProvider();
            var complexData = new EasyUAComplexData(new UAEmptyDataTypeModelProvider(), dataTypeDictionaryProvider,
                new UAHeaderDataTypeSchemaDataTypeDefinitionProvider(headerDataTypeSchema),
                new UAHeaderDataTypeSchemaServerTables(headerDataTypeSchema));
            var dataConverter = new UAComplexDataConverter(complexData);
            foreach (var createDataTypeSystemFunction in _createDataTypeSystemFunctionList)
                complexData.RegisterDataTypeSystem(createDataTypeSystemFunction(dataTypeDictionaryProvider, dataConverter));
            return dataConverter;
        }

        [NotNull, ItemNotNull]
        private readonly List<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>
            _createDataTypeSystemFunctionList =
                new List<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>();

        [NotNull]
        private readonly ServiceContainer _serviceContainer;
    }
}
