namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    partial class NetApiEasyToOpcNetApi
    {
    }
}
