using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    #region Enumeration SparkplugDataSourceConnectionMode

    /// <summary>
    /// Defines when and how the Sparkplug producer (edge node or device) connects and disconnects
    /// its data source.
    /// </summary>
    [Description("Defines when and how the Sparkplug producer (edge node or device) connects and disconnects its data source.")]
    [Designable]
    [DisplayName2("Sparkplug Data Source Connection Mode")]
    public enum SparkplugDataSourceConnectionMode
    {
        /// <summary>
        /// Connect the data source when the Sparkplug component is started, and disconnect it is
        /// stopping.
        /// </summary>
        /// <remarks>
        /// The most basic and automated mode.
        /// </remarks>
        [Description("Connect the data source when the Sparkplug component is started, and disconnect it is stopping.")]
        [DisplayName2("When Component Started")]
        WhenComponentStarted = 0,

        /// <summary>
        /// Connect the data source when the edge node is successfully connected to the Sparkplug system
        /// (MQTT broker), and disconnect it otherwise.
        /// </summary>
        /// <remarks>
        /// The disconnection may occur on the request, or due to an error, such as dropped network connection.
        /// </remarks>
        [Description("Connect the data source when the edge node is successfully connected to the Sparkplug system (MQTT broker), and disconnect it otherwise.")]
        [DisplayName2("When System Connected")]
        WhenSystemConnected = 1,

        /// <summary>
        /// Connect the data source when the Sparkplug producer (edge node or device) is online,
        /// and disconnect it when the Sparkplug producer is offline.
        /// </summary>
        /// <remarks>
        /// The Sparkplug producer (edge node or device) includes its online/offline status automatically in its Birth and
        /// Death messages, and also sends NDEATH message if it gets disconnected from the Sparkplug system.
        /// A Primary Host Application can control Sparkplug edge nodes through this online/offline status mechanism using
        /// STATE Sparkplug message.
        /// </remarks>
        [Description("Connect the data source when the Sparkplug producer (edge node or device) is online, and disconnect it when the Sparkplug producer is offline.")]
        [DisplayName2("When Producer Online")]
        WhenProducerOnline = 2,

        /// <summary>
        /// Connect the data source when the Primary Host Application is online,
        /// and disconnect it when the Primary Host Application is offline.
        /// </summary>
        /// <remarks>
        /// The Primary Host Application signals its online/offline status using STATE Sparkplug message.
        /// A Sparkplug host application will automatically send STATE message at application (and component) startup,
        /// (re)connection or graceful shutdown.
        /// </remarks>
        [Description("Connect the data source when the Primary Host Application is online, and disconnect it when the Primary Host Application is offline.")]
        [DisplayName2("When Application Online")]
        WhenApplicationOnline = 3,

        /// <summary>
        /// Connect and disconnect the data source together with the online/offline state of its
        /// controlling component (edge node, device, or Primary Host Application).
        /// </summary>
        /// <remarks>
        /// Through the online/offline status mechanism, a Sparkplug host application can control
        /// the configuration of the whole or parts of Sparkplug system.
        /// </remarks>
        [Description("Connect and disconnect the data source together with the online/offline state of its controlling component (edge node, device, or Primary Host Application).")]
        [DisplayName2("When Controller Online")]
        WhenControllerOnline = 4,

        /// <summary>
        /// Connect and disconnect the data source manually,
        /// using method calls on the Sparkplug producer (edge node or device).
        /// </summary>
        [Description("Connect and disconnect the data source manually, using method calls on the Sparkplug producer (edge node or device).")]
        [DisplayName2("Manual")]
        Manual = 5,
    }

    #endregion

    #region Enumeration SparkplugDataType

    /// <summary>
    /// Specifies data types.
    /// </summary>
    /// <remarks>
    /// This enumeration is based on <c>MetricDataType</c> and <c>CommandDataType</c> enumerations
    /// from Cirrus Link's Sparkplug library for .NET.
    /// </remarks>
    [Designable]
    [DisplayName2("Sparkplug Data Type")]
    public enum SparkplugDataType
    {
        /// <summary>
        /// Unknown placeholder for future expansion.
        /// </summary>
        [Description("Unknown placeholder for future expansion.")]
        [DisplayName2("Unknown")]
        Unknown = 0x00,

        /// <summary>
        /// Signed 8-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Signed 8-bit integer. A basic type.")]
        [DisplayName2("Int8")]
        Int8 = 1,

        /// <summary>
        /// Signed 16-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Signed 16-bit integer. A basic type.")]
        [DisplayName2("Int16")]
        Int16 = 2,

        /// <summary>
        /// Signed 32-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Signed 32-bit integer. A basic type.")]
        [DisplayName2("Int32")]
        Int32 = 3,

        /// <summary>
        /// Signed 64-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Signed 64-bit integer. A basic type.")]
        [DisplayName2("Int64")]
        Int64 = 4,

        /// <summary>
        /// Unsigned 8-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Unsigned 8-bit integer. A basic type.")]
        [DisplayName2("UInt8")]
        UInt8 = 5,

        /// <summary>
        /// Unsigned 16-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Unsigned 16-bit integer. A basic type.")]
        [DisplayName2("UInt16")]
        UInt16 = 6,

        /// <summary>
        /// Unsigned 32-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Unsigned 32-bit integer. A basic type.")]
        [DisplayName2("UInt32")]
        UInt32 = 7,

        /// <summary>
        /// Unsigned 64-bit integer.
        /// </summary>
        [Category("Basic Types")]
        [Description("Unsigned 64-bit integer. A basic type.")]
        [DisplayName2("UInt64")]
        UInt64 = 8,

        /// <summary>
        /// 32-bit floating point number.
        /// </summary>
        [Category("Basic Types")]
        [Description("32-bit floating point number. A basic type.")]
        [DisplayName2("Float")]
        Float = 9,

        /// <summary>
        /// 64-bit floating point number.
        /// </summary>
        [Category("Basic Types")]
        [Description("64-bit floating point number. A basic type.")]
        [DisplayName2("Double")]
        Double = 10,

        /// <summary>
        /// Boolean value.
        /// </summary>
        [Category("Basic Types")]
        [Description("Boolean value. A basic type.")]
        [DisplayName2("Boolean")]
        Boolean = 11,

        /// <summary>
        /// String value (UTF-8).
        /// </summary>
        [Category("Basic Types")]
        [Description("String value (UTF-8). A basic type.")]
        [DisplayName2("String")]
        String = 12,

        /// <summary>
        /// Date time value as uint64 value representing milliseconds since epoch (Jan 1, 1970).
        /// </summary>
        [Category("Basic Types")]
        [Description("Date time value as uint64 value representing milliseconds since epoch (Jan 1, 1970). A basic type.")]
        [DisplayName2("Date/Time")]
        DateTime = 13,

        /// <summary>
        /// String value (UTF-8).
        /// </summary>
        [Category("Basic Types")]
        [Description("String value (UTF-8). A basic type.")]
        [DisplayName2("Text")]
        Text = 14,

        /// <summary>
        /// UUID value as a UTF-8 string.
        /// </summary>
        [Category("Additional Metric Types")]
        [Description("UUID value as a UTF-8 string. An additional metric type.")]
        [DisplayName2("UUID")]
        Uuid = 15,

        /// <summary>
        /// A <c>DataSet</c> object used to encode matrices of data.
        /// </summary>
        [Category("Additional Metric Types")]
        [Description("A DataSet object used to encode matrices of data. An additional metric type.")]
        [DisplayName2("Data Set")]
        DataSet = 16,

        /// <summary>
        /// Array of bytes.
        /// </summary>
        [Category("Additional Metric Types")]
        [Description("Array of bytes. An additional metric type.")]
        [DisplayName2("Bytes")]
        Bytes = 17,

        /// <summary>
        /// Array of bytes representing a file.
        /// </summary>
        [Category("Additional Metric Types")]
        [Description("Array of bytes representing a file. An additional metric type.")]
        [DisplayName2("File")]
        File = 18,

        /// <summary>
        /// A <c>Template</c>, used for encoding complex datatypes in a payload.
        /// </summary>
        [Category("Additional Metric Types")]
        [Description("A Template, used for encoding complex datatypes in a payload. An additional metric type.")]
        [DisplayName2("Template")]
        Template = 19,

        /// <summary>
        /// <c>PropertySet</c> object used with a metric to add custom properties to the object.
        /// This is an additional <c>PropertyValue</c> type.
        /// </summary>
        [Category("Additional PropertyValue Types")]
        [Description("PropertySet object used with a metric to add custom properties to the object. This is an additional PropertyValue type.")]
        [DisplayName2("Property Set")]
        PropertySet = 20,

        /// <summary>
        /// <c>PropertySetList</c> object, an array of <c>PropertySet</c> objects.
        /// This is an additional <c>PropertyValue</c> type.
        /// </summary>
        [Category("Additional Metric Types")]
        [Description("PropertySetList object, an array of PropertySet objects. This is an additional PropertyValue type.")]
        [DisplayName2("Property Set List")]
        PropertySetList = 21,

        /// <summary>
        /// Int8Array as an array of packed little endian int8 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("Int8Array as an array of packed little endian int8 bytes. An array type.")]
        [DisplayName2("Int8 Array")]
        Int8Array = 22,

        /// <summary>
        /// Int16Array as an array of packed little endian int16 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("Int16Array as an array of packed little endian int16 bytes. An array type.")]
        [DisplayName2("Int16 Array")]
        Int16Array = 23,

        /// <summary>
        /// Int32Array as an array of packed little endian int32 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("Int32Array as an array of packed little endian int32 bytes. An array type.")]
        [DisplayName2("Int32 Array")]
        Int32Array = 24,

        /// <summary>
        /// Int64Array as an array of packed little endian int64 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("Int64Array as an array of packed little endian int64 bytes. An array type.")]
        [DisplayName2("Int64 Array")]
        Int64Array = 25,

        /// <summary>
        /// UInt8Array as an array of packed little endian uint8 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("UInt8Array as an array of packed little endian uint8 bytes. An array type.")]
        [DisplayName2("UInt8 Array")]
        UInt8Array = 26,

        /// <summary>
        /// UInt16Array as an array of packed little endian uint16 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("UInt16Array as an array of packed little endian uint16 bytes. An array type.")]
        [DisplayName2("UInt16 Array")]
        UInt16Array = 27,

        /// <summary>
        /// UInt32Array as an array of packed little endian uint32 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("UInt32Array as an array of packed little endian uint32 bytes. An array type.")]
        [DisplayName2("UInt32 Array")]
        UInt32Array = 28,

        /// <summary>
        /// UInt64Array as an array of packed little endian uint64 bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("UInt64Array as an array of packed little endian uint64 bytes. An array type.")]
        [DisplayName2("UInt64 Array")]
        UInt64Array = 29,

        /// <summary>
        /// FloatArray as an array of packed little endian 32-bit float bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("FloatArray as an array of packed little endian 32-bit float bytes. An array type.")]
        [DisplayName2("Float Array")]
        FloatArray = 30,

        /// <summary>
        /// DoubleArray as an array of packed little endian 64-bit float bytes.
        /// </summary>
        [Category("Array Types")]
        [Description("DoubleArray as an array of packed little endian 64-bit float bytes. An array type.")]
        [DisplayName2("Double Array")]
        DoubleArray = 31,

        /// <summary>
        /// BooleanArray as an array of bit-packed bytes preceded by a 4-byte integer that represents the
        /// total number of boolean values.
        /// </summary>
        [Category("Array Types")]
        [Description("BooleanArray as an array of bit-packed bytes preceded by a 4-byte integer that represents the total number of boolean values. An array type.")]
        [DisplayName2("Boolean Array")]
        BooleanArray = 32,

        /// <summary>
        /// StringArray as an array of null terminated strings.
        /// </summary>
        [Category("Array Types")]
        [Description("StringArray as an array of null terminated strings. An array type.")]
        [DisplayName2("String Array")]
        StringArray = 33,

        /// <summary>
        /// DateTimeArray as an array of packed little endian bytes where each Datetime value is
        /// an 8-byte value representing the number of milliseconds since epoch in UTC.
        /// </summary>
        [Category("Array Types")]
        [Description("DateTimeArray as an array of packed little endian bytes where each Datetime value is an 8-byte value representing the number of milliseconds since epoch in UTC. An array type.")]
        [DisplayName2("DateTime Array")]
        DateTimeArray = 34,
    }

    #endregion

    #region Enumeration SparkplugMetricIdentificationMode

    /// <summary>
    /// Defines how the Sparkplug metrics are identified in the Birth and Data messages.
    /// </summary>
    [Description("Defines how the Sparkplug metrics are identified in the Birth and Data messages.")]
    [Designable]
    [DisplayName2("Sparkplug Metric Identification Mode")]
    public enum SparkplugMetricIdentificationMode
    {
        /// <summary>
        /// No identification. This value should not be used.
        /// </summary>
        [Description("No identification. This value should not be used.")]
        [DisplayName2("None")]
        None = 0,

        /// <summary>
        /// Use the metric name only for identification.
        /// </summary>
        [Description("Use the metric name only for identification.")]
        [DisplayName2("Name")]
        Name = 1,

        /// <summary>
        /// Use the metric alias only for identification.
        /// </summary>
        [Description("Use the metric alias only for identification.")]
        [DisplayName2("Alias")]
        Alias = 2,

        /// <summary>
        /// Use both the metric name and alias for identification.
        /// </summary>
        [Description("Use both the metric name and alias for identification.")]
        [DisplayName2("Name And Alias")]
        NameAndAlias = 3,
    }

    #endregion

    #region Delegates

    /// <summary>
    /// Represents the method that will handle the event raised when a Sparkplug metric is read.
    /// </summary>
    public delegate void SparkplugMetricReadEventHandler([NotNull] object sender, [NotNull] SparkplugMetricReadEventArgs e);

    /// <summary>
    /// Represents the method that will handle the event raised when a Sparkplug metric is written.
    /// </summary>
    public delegate void SparkplugMetricWriteEventHandler([NotNull] object sender, [NotNull] SparkplugMetricWriteEventArgs e);

    /// <summary>
    /// Represents the method that will handle the event raised when an error occurs in a Sparkplug producer.
    /// </summary>
    public delegate void SparkplugProducerErrorEventHandler([NotNull] object sender, [NotNull] SparkplugProducerErrorEventArgs e);

    /// <summary>
    /// Represents the method that will handle the event raised when a Sparkplug producer is polled.
    /// </summary>
    public delegate void SparkplugProducerPollEventHandler([NotNull] object sender, [NotNull] SparkplugProducerPollEventArgs e);

    /// <summary>
    /// Represents the method that will handle the event raised when a Sparkplug producer has processed a request.
    /// </summary>
    public delegate void SparkplugProducerProcessedEventHandler([NotNull] object sender, [NotNull] SparkplugProducerProcessedEventArgs e);

    #endregion

    #region Enumeration SparkplugVersions

    /// <summary>
    /// The versions of the Sparkplug specification, and payload encoding schemes and their versions.
    /// </summary>
    [Description("The versions of the Sparkplug specification, and payload encoding schemes and their versions.")]
    [Designable]
    [DisplayName2("Sparkplug Versions")]
    [Flags]
    public enum SparkplugVersions
    {
        /// <summary>
        /// No Sparkplug version or encoding scheme specified.
        /// </summary>
        [Description("No Sparkplug version or encoding scheme specified.")]
        [DisplayName2("None")]
        None = 0,

        /// <summary>
        /// Sparkplug specification version 2.2.
        /// </summary>
        [Description("Sparkplug specification version 2.2.")]
        [DisplayName2("Specification 2.2")]
        Specification22 = 1 << 1,

        /// <summary>
        /// Sparkplug specification version 3.0.
        /// </summary>
        [Description("Sparkplug specification version 3.0.")]
        [DisplayName2("Specification 3.0")]
        Specification30 = 1 << 2,
        /// <summary>
        /// Payload encoding scheme A (referred to as "Sparkplug A").
        /// </summary>
        [Description("Payload encoding scheme A (referred to as \"Sparkplug A\").")]
        [DisplayName2("Payload A")]
        PayloadA = 1 << 24,

        /// <summary>
        /// Payload encoding scheme B (referred to as "Sparkplug B").
        /// </summary>
        [Description("Payload encoding scheme B (referred to as \"Sparkplug B\").")]
        [DisplayName2("Payload B")]
        PayloadB = 1 << 25,
    }

    #endregion
}
