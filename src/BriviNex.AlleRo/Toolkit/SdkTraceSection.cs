using System.Configuration;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// A section of configuration file that allows for changing some SDK trace parameters.
/// </summary>
internal class SdkTraceSection : ConfigurationSection
{
    /// <summary>
    /// Default value for the <see cref="DeleteOnLoad"/> property.
    /// </summary>
    public const int DefaultDeleteOnLoad = 0;

    /// <summary>
    /// Default value for output file path of SDK calls trace output.
    /// </summary>
    public const string DefaultOutputFilePath = "";

    /// <summary>
    /// Default value for the <see cref="TraceMasks"/> property.
    /// </summary>
    /// <seealso cref="Opc.Ua.Utils.TraceMasks"/>
    public const int DefaultTraceMasks =
        Opc.Ua.Utils.TraceMasks.StartStop +
        Opc.Ua.Utils.TraceMasks.ExternalSystem +
        Opc.Ua.Utils.TraceMasks.Security +
        Opc.Ua.Utils.TraceMasks.Service +
        Opc.Ua.Utils.TraceMasks.Operation +
        Opc.Ua.Utils.TraceMasks.StackTrace +
        Opc.Ua.Utils.TraceMasks.Information +
        Opc.Ua.Utils.TraceMasks.Error;

    /// <summary>
    /// Default value for <see cref="SdkTraceSection.TraceOutput"/> property.
    /// </summary>
    public const int DefaultTraceOutput = (int)Opc.Ua.Utils.TraceOutput.FileOnly;


    /// <summary>
    /// Constructor.
    /// </summary>
    public SdkTraceSection()
    {
        // Writing the defaults through the indexers gives every property a value even before any
        // configuration element is read.
        DeleteOnLoad = DefaultDeleteOnLoad;
        // The default is an empty path, and the getter can also return null, so callers must
        // handle both.
        OutputFilePath = DefaultOutputFilePath;
        // The default masks are a sum of distinct flag constants, so the sum is the same as
        // combining them bitwise.
        TraceMasks = DefaultTraceMasks;
        TraceOutput = DefaultTraceOutput;
    }


    /// <summary>
    /// Whether to delete file output trace on load.
    /// </summary>
    [ConfigurationProperty("deleteOnLoad", DefaultValue = DefaultDeleteOnLoad)]
    [IntegerValidator]
    public int DeleteOnLoad
    {
        // The cast assumes the stored value is an int; the integer validator and the int default
        // keep it that way.
        get { return (int)this["deleteOnLoad"]; }
        set { this["deleteOnLoad"] = value; }
    }

    /// <summary>
    /// Path of the OPC UA stack trace file.
    /// </summary>
    [CanBeNull]
    [ConfigurationProperty("outputFilePath", DefaultValue = DefaultOutputFilePath)]
    [StringValidator]
    public string OutputFilePath
    {
        get { return (string)this["outputFilePath"]; }
        set { this["outputFilePath"] = value; }
    }

    /// <summary>
    /// Trace masks (levels of detail) for SDK calls.
    /// The value is used for initialization of <see cref="Opc.Ua.Utils.TraceMasks"/>.
    /// </summary>
    [ConfigurationProperty("traceMasks", DefaultValue = DefaultTraceMasks)]
    [IntegerValidator]
    public int TraceMasks
    {
        // Kept as a plain int so any bit combination from the configuration file passes through
        // unchanged.
        get { return (int)this["traceMasks"]; }
        set { this["traceMasks"] = value; }
    }

    /// <summary>
    /// Where the trace goes.
    /// The value is used for initialization of <see cref="Opc.Ua.Utils.TraceOutput"/>.
    /// </summary>
    [ConfigurationProperty("traceOutput", DefaultValue = DefaultTraceOutput)]
    [IntegerValidator]
    public int TraceOutput
    {
        // Stored as an int, so the value is not checked against the members of the trace output
        // enumeration.
        get { return (int)this["traceOutput"]; }
        set { this["traceOutput"] = value; }
    }
}
