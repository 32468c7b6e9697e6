using System;
using BriviNex.EasyOpc.UA;

namespace TestEasyOPC
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Reading item value...");
            // Read item value
            try
            {
                // UA
                Console.WriteLine(
                    BriviNex.EasyOpc.UA.EasyUAClient.SharedInstance.ReadValue(
                        "opc.tcp://opcua.demo-this.com:51210/UA/SampleServer",
                        "nsu=http://opcfoundation.org/UA/;i=2258").ToString()
                );
                // Only reached after a successful read; after a UAException the failure is
                // printed and the program exits without waiting.
                Console.ReadLine();
            }
            catch (BriviNex.EasyOpc.UA.OperationModel.UAException exc)
            {
                // GetBaseException reports the innermost cause instead of the wrapping exception's
                // message.
                Console.WriteLine("*** Failure: {0}", exc.GetBaseException().Message);
            }
        }
    }
}
