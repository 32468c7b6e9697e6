using System;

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
                        "nsu=Server.ServerStatus.CurrentTime").ToString()
                );
                // Only reached after a successful read; after an OpcException the failure is
                // printed and the program exits without waiting.
                Console.ReadLine();
            }
            catch (BriviNex.EasyOpc.OperationModel.OpcException exc)
            {
                // GetBaseException reports the innermost cause instead of the wrapping exception's
                // message.
                Console.WriteLine("*** Failure: {0}", exc.GetBaseException().Message);
            }
        }
    }
}
