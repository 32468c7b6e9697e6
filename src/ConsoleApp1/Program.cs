/*
 * Console program that registers process-wide handlers for unhandled exceptions and unobserved
 * task exceptions, sets the shared client's Isolated flag, then starts a background task that
 * prints 0 to 24 at 100 ms intervals. Main does not await that task, so pressing a key before it
 * finishes ends the process.
 */
using System;
using System.Threading.Tasks;
using BriviNex.EasyOpc.UA;

namespace ConsoleApp1
{

    class Program
    {
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            EasyUAClient.SharedInstance.Isolated = true;

            Console.WriteLine("");
            Task.Run(async () =>
            {
                for (int i = 0; i < 25; i++)
                {
                    Console.Write(i);
                    await Task.Delay(100);
                }
                Console.WriteLine("");
                // Forcing a full collection lets finalizers of unreferenced faulted tasks run,
                // which is when UnobservedTaskException is raised.
                GC.Collect(2, GCCollectionMode.Forced);
            });

            // Wait for the user to press a key before exiting
            Console.WriteLine("Press Any Key to Exit");
            GC.Collect(2, GCCollectionMode.Forced);
            Console.ReadKey();
            Console.WriteLine("Exiting");
        }

        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Console.WriteLine("");
            // e.Exception is an AggregateException, so only its first inner exception's message is
            // printed.
            Console.WriteLine("Unobserved Task Exception: {0}", e.Exception.InnerException.Message);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Console.WriteLine("Unhandled Exception");
        }
    }
}
