/*
 * Gives an Alarms&Events client whose technology is unavailable its failure details. It builds on
 * FailingEasyAEClient and reports no supported technologies. It overrides the base's handle offset
 * and the factory for the NotSupportedException describing the requested technology, scheme and
 * URL.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
internal sealed class TechnologyUnsupportedEasyAEClient : FailingEasyAEClient
{
    public TechnologyUnsupportedEasyAEClient()
        : base(OpcTechnologies.None)
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override int HandleOffset
    {
        get { return 874000000; }
    }

    protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
    {
        NotSupportedException result = new NotSupportedException(
            String.Format(CultureInfo.CurrentCulture,
                "The requested OPC Alarms&Events technology '{0}' is not supported. Check the scheme \"{1}\" in server URL string \"{2}\".",
                serverDescriptor.Technology, serverDescriptor.Scheme, serverDescriptor.UrlString));
        // A COM request on Windows gets only the message, while a COM URL on Linux also gets the
        // detail that COM/DCOM needs Windows. Non-COM technologies never get a detail.
        if ((serverDescriptor.Technology == OpcTechnologies.Com) && !RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            result.AddDetail("OPC specifications based on COM/DCOM are only supported on Windows.");
        }
        return result;
    }
}
