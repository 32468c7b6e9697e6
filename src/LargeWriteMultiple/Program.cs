/*
 * Writes each tag's own index as its value to 35,000 tags on one OPC UA server: 20,000 on
 * Channel1.Device1, then 15,000 on Channel2.Device1. All writes go out in a single batch call, and
 * the last result is printed.
 */
using System;
using System.Collections.Generic;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.OperationModel;

namespace LargeWriteMultiple
{
    class Program
    {
        static void Main(string[] args)
        {

            // Multiple execution of operation on multiple items
            var client = new EasyUAClient();

            List<UAWriteArguments> writeArgumentsList = new List<UAWriteArguments>();
            for (int i = 0; i < 20000; i++)
            {
            writeArgumentsList.Add(new UAWriteArguments("opc.tcp://localhost:49380", "nsu=TOP Server;ns=2;s=Channel1.Device1.Tag" + i.ToString(), new UAAttributeData(i)));
            }

            for (int i = 0; i < 15000; i++)
            {
            writeArgumentsList.Add(new UAWriteArguments("opc.tcp://localhost:49380", "nsu=TOP Server;ns=2;s=Channel2.Device1.Tag" + i.ToString(), new UAAttributeData(i)));
            }

            UAWriteResult[] results = client.WriteMultiple(writeArgumentsList.ToArray());
            // Index 34999 is 20000 + 15000 - 1, the last request, which writes 14999 to
            // Channel2.Device1.Tag14999.
            Console.WriteLine(results[34999]);

            // Keeps the console open until Enter is pressed.
            Console.ReadLine();
        }
    }
}
