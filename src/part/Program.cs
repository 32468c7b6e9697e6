/*
 * Reads one node value from an OPC UA server and prints it, then waits ten seconds while a static
 * log handler prints only entries with one event id. Certificate-acceptance policy, the
 * certificate store path and the user name credentials are set before the read. The handler is
 * attached before any of this and detached in the finally block, so it stays subscribed only while
 * Main runs. ReadValue reads a contiguous slice of an array node and prints its status code and
 * value.
 */
using System;
using System.Threading;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;

class Program
{
    /// <summary>
    /// The handler prints a log entry only when its EventId equals this value.
    /// </summary>
    const int ClientEndpointCertificateAcceptedEventId = 161;

    static void Main()
    {
        UAEndpointDescriptor endpointDescriptor = "opc.tcp://opcserver.example:49321";
        endpointDescriptor.EndpointSelectionPolicy = new UAEndpointSelectionPolicy();

        EasyUAClient client = new EasyUAClient();

        // The event is static and is hooked before the read, so entries raised while connecting
        // are also caught.
        EasyUAClientCore.LogEntry += EasyUAClientOnLogEntry;

        try
        {
            try
            {
                // These settings live on shared parameters, so they affect every client in the
                // process.
                EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.AllowUserAcceptCertificate = true;
                EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.AcceptAnyCertificate = false;
                EasyUAApplication.Instance.ApplicationParameters.ApplicationManifest.InstanceOwnStorePath = @"C:/TestingMyOwnCertStore";

                endpointDescriptor.UserIdentityInfo.UserNameTokenInfo.UserName = "DemoClient";
                endpointDescriptor.UserIdentityInfo.UserNameTokenInfo.Password = "<password>";

                var value = client.Read(endpointDescriptor.WithX509CertificateIdentity(@"C:\TestingMyOwnCertStore\certs\f690068f8490ec7af468c83373149ff45147b5d3.der", string.Empty), "nsu=KEPServerEX ;ns=2;s=Channel1.Device1.Tag1");
                Console.WriteLine("Tag Value :{0}", value.Value);
            }
            catch (UAException exception)
            {
                // GetBaseException unwraps nested exceptions, so the message shown is the
                // innermost cause.
                Console.WriteLine("*** Failure: {0}", exception.GetBaseException().Message);
            }

            Console.WriteLine("Processing log entry events for 10 seconds...");
            // The pause keeps the process alive so log entries raised after the read can still
            // reach the handler.
            Thread.Sleep(10000);
            Console.WriteLine("Finished.");
        }
        finally
        {
            EasyUAClientCore.LogEntry -= EasyUAClientOnLogEntry;
        }
    }

    static void EasyUAClientOnLogEntry(object sender, LogEntryEventArgs logEntryEventArgs)
    {
        if (logEntryEventArgs.EventId == ClientEndpointCertificateAcceptedEventId)
            Console.WriteLine(logEntryEventArgs);
    }
    static void ReadValue(string identifier, int arrayLength, int startingIndex, UAEndpointDescriptor endpointDescriptor, EasyUAClient client)
    {
        // Whitespace-only identifiers are also rejected, with ArgumentNullException.
        if (String.IsNullOrWhiteSpace(identifier))
            throw new ArgumentNullException(nameof(identifier));

        object recipevar = null;

        try
        {
            // The range end is inclusive, so a startingIndex of 2 and an arrayLength of 5 read
            // indexes 2 through 6.
            UAAttributeData uaAttributeData = client.Read(new UAReadArguments(endpointDescriptor, identifier, UAIndexRangeList.OneDimension(startingIndex, startingIndex + arrayLength - 1)));
            int response = (int)uaAttributeData.StatusCode.ToInt64();
            recipevar = uaAttributeData.Value;
            Console.WriteLine($"Tag Information - Response: {response} Response Value: {recipevar}");
        }
        catch (Exception)
        {
            // Any exception type lands here, and recipevar is left null.
            var strErrorMsg = "OPC-UA Read value operation has failed (Node Id - " + identifier + ").";
            recipevar = null;
        }
    }
}
