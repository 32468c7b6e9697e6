/*
 * Registers an embedded license, then writes one string value to a fixed node on the OPC UA server
 * named by the ServerEndpoint app setting.
 */
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.DataAccess;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.BaseLib.Diagnostics;
namespace EmbedDllExample
{
    class Program
    {
        static void Main(string[] args)
        {
            // The license is registered before the client is created, so it is in place for the
            // write.
            Lic.RegLic();

            // Create the OPC UA client
            var client = new EasyUAClient();
            // Do a single write
            client.WriteValue(System.Configuration.ConfigurationManager.AppSettings["ServerEndpoint"], "ns=3;s=000_Local_Items.Test1.s_1", "TestStr");
            
        }

        private static class Lic
        {
            public static void RegLic()
            {
                // The resource name is the Program namespace plus a file name, so renaming the
                // namespace changes which embedded resource is looked up.
                LicensingManagement.Instance.RegisterManagedResource("QuickOPC", "Multipurpose",
                    System.Reflection.Assembly.GetExecutingAssembly(), typeof(Program).Namespace + ".Key-Permanent-WebForm-1999454631-20181222.bin");
            }
        }
    }
}
