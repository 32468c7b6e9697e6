/*
 * On activation, registers a factory that builds an OPC binary data type system from a dictionary
 * provider and a complex data converter. The factory is added to an accumulator service that is
 * required from the service provider.
 */
using System.ComponentModel.Design;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
namespace BriviNex.EasyOpc.UA.Plugins.OpcBinaryDts.Implementation;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UAOpcBinaryDtsPlugin : Plugin<UAOpcBinaryDtsParameters>
{
    public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
    {
        base.Activate(serviceProvider, serviceContainer);

        {
            IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>> target;
            // When the accumulator service is missing, activation ends here and no factory is
            // added.
            if (this.GetMandatoryService(serviceProvider, out target) == false)
            {
                return;
            }

            // Each call of the factory creates a new UAOpcBinaryDts and assigns it this plug-in's
            // Parameters.
            target.Add((dataTypeDictionaryProvider, complexDataConverter) =>
                new UAOpcBinaryDts(dataTypeDictionaryProvider, complexDataConverter)
                {
                    Parameters = this.Parameters,
                });
        }
    }
}
