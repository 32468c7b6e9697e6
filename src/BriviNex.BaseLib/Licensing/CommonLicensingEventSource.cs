using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing;

////<summary>
//// Event source for the <b>BriviNex-CommonLicensing</b> event log.
////</summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class CommonLicensingEventSource : NotifyingEventSource
{
    ////<summary>
    //// The default event source name for events arising from event log <b>BriviNex-CommonLicensing</b>.
    ////</summary>
    public const string Name = "BriviNex-CommonLicensing";

    // Singleton object
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly CommonLicensingEventSource ALog = new();

    ////<summary>
    //// Initializes the private instance of the class. This can't be public to avoid other instances.
    ////</summary>
    private CommonLicensingEventSource()
        : base(Name)
    {
    }

    ////<summary>
    //// Gets the singleton log object for this class.
    ////</summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static CommonLicensingEventSource Log
    {
        // UsedImplicitly marks the getter for the annotation tooling, which otherwise would not
        // see callers that reach it without a direct reference.
        [UsedImplicitly]
        get { return ALog; }
    }

    // Class Invariant

    [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "In order to specify that we don't intend to use the instance, we need to make it at least an instance method.")]
    [UsedImplicitly]
    [SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "Only used from debugger.")]
    private static void ClassInvariant()
    {
    }

    ////<summary>
    //// License validation: check has failed.
    ////</summary>
    public void LicensingCheckInvalid([NotNull] string componentName, [NotNull] string message)
    {
        // Both arguments are checked before formatting, so a null never becomes an empty
        // placeholder in the log text.
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(message, nameof(message));

        // A failed check is logged as Information with event id 1202. A successful check uses 1203
        // and the start of licensing uses 1201. Anything that reads the log by id depends on these
        // numbers.
        RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "License validity check for component '{0}' has failed. {1}", componentName, message),
            LogEntryType.Information, 1202);
    }

    ////<summary>
    //// License validation: check was successful.
    ////</summary>
    public void LicensingCheckValid([NotNull] string componentName)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));

        // A successful check is logged only at Verbose level, so it shows up only when verbose
        // logging is turned on.
        RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "License validity check for component '{0}' has been successful.", componentName),
            LogEntryType.Verbose, 1203);
    }

    ////<summary>
    //// License validation: licensing started.
    ////</summary>
    public void LicensingStarted([NotNull] string componentName, long serialNumber, [NotNull] string issuerName, [NotNull] string subjectName)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(issuerName, nameof(issuerName));
        Always.RequiresNotNull(subjectName, nameof(subjectName));

        // The serial number is formatted with the current culture, so its digit grouping can
        // differ from one machine to another.
        RaiseLogEntry(
            string.Format(CultureInfo.CurrentCulture, "Licensing for component '{0}' started, license serial number {1}, issuer name \"{2}\", subject name \"{3}\".", componentName, serialNumber, issuerName, subjectName),
            LogEntryType.Verbose, 1201);
    }

}
