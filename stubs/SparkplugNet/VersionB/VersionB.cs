// Stand-in for SparkplugNet: Sparkplug B (namespace "spBv1.0") metrics, their data types and parts, and the edge node
// and host application for them.
using System;
using System.Collections.Generic;
using SparkplugNet.Core;
using SparkplugNet.Core.Application;
using SparkplugNet.Core.Data;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;
using SparkplugNet.Core.Node;
using SparkplugNet.VersionB.Data;

namespace SparkplugNet.VersionB.Data
{
	/// <summary>The Sparkplug B data types (their protobuf numbers).</summary>
	public enum DataType
	{
		Unknown = 0,
		Int8 = 1,
		Int16 = 2,
		Int32 = 3,
		Int64 = 4,
		UInt8 = 5,
		UInt16 = 6,
		UInt32 = 7,
		UInt64 = 8,
		Float = 9,
		Double = 10,
		Boolean = 11,
		String = 12,
		DateTime = 13,
		Text = 14,
		Uuid = 15,
		DataSet = 16,
		Bytes = 17,
		File = 18,
		Template = 19,
		PropertySet = 20,
		PropertySetList = 21,
		Int8Array = 22,
		Int16Array = 23,
		Int32Array = 24,
		Int64Array = 25,
		UInt8Array = 26,
		UInt16Array = 27,
		UInt32Array = 28,
		UInt64Array = 29,
		FloatArray = 30,
		DoubleArray = 31,
		BooleanArray = 32,
		StringArray = 33,
		DateTimeArray = 34
	}

	public class Metric : IMetric
	{
		/// <summary>The CLR type of the values of each data type, by number; null: any value.</summary>
		internal static readonly Type[] ValueTypes =
		{
			null, typeof(sbyte), typeof(short), typeof(int), typeof(long), typeof(byte), typeof(ushort), typeof(uint), typeof(ulong),
			typeof(float), typeof(double), typeof(bool), typeof(string), typeof(DateTimeOffset), typeof(string), typeof(Guid), null,
			typeof(byte[]), typeof(byte[]), typeof(Template), typeof(PropertySet), null, typeof(sbyte[]), typeof(short[]),
			typeof(int[]), typeof(long[]), typeof(byte[]), typeof(ushort[]), typeof(uint[]), typeof(ulong[]), typeof(float[]),
			typeof(double[]), typeof(bool[]), typeof(string[]), typeof(DateTimeOffset[])
		};

		public Metric()
		{
		}

		public Metric(string name, DataType dataType, object value, DateTimeOffset? timestamp = null)
			: this(dataType, value, timestamp)
		{
			Name = name;
		}

		/// <summary>The value is converted to the type of <paramref name="dataType"/>; an unconvertible value throws.</summary>
		public Metric(DataType dataType, object value, DateTimeOffset? timestamp = null)
		{
			DataType = dataType;
			Value = MetricValues.To(value, ValueTypes[(int)dataType]);
			Timestamp = timestamp == null ? null : (ulong?)timestamp.Value.ToUnixTimeMilliseconds();
		}

		public string Name { get; set; }

		public ulong? Alias { get; set; }

		/// <summary>Milliseconds since 1970-01-01 UTC.</summary>
		public ulong? Timestamp { get; set; }

		public DataType DataType { get; set; }

		public bool? IsHistorical { get; set; }

		public bool? IsTransient { get; set; }

		public bool IsNull => Value == null;

		public MetaData MetaData { get; set; }

		public PropertySet Properties { get; set; }

		public object Value { get; set; }

		internal Metric Copy() => (Metric)MemberwiseClone();
	}

	public class MetaData
	{
		public bool? IsMultiPart { get; set; }

		public string ContentType { get; set; }

		public ulong? Size { get; set; }

		public ulong? Seq { get; set; }

		public string FileName { get; set; }

		public string FileType { get; set; }

		public string Md5 { get; set; }

		public string Description { get; set; }
	}

	public class PropertySet
	{
		public List<string> Keys { get; set; } = new();

		public List<PropertyValue> Values { get; set; } = new();
	}

	public class PropertyValue
	{
		public PropertyValue()
		{
		}

		public PropertyValue(DataType dataType, object value)
		{
			DataType = dataType;
			Value = MetricValues.To(value, Metric.ValueTypes[(int)dataType]);
		}

		public DataType DataType { get; set; }

		public object Value { get; set; }
	}

	public class Template
	{
		public bool? IsDefinition { get; set; }

		/// <summary>For an instance, the name of its template definition.</summary>
		public string TemplateRef { get; set; }

		public List<Metric> Metrics { get; set; } = new();
	}

	public class Payload : PayloadBase<Metric>
	{
		private protected override Metric CopyMetric(Metric metric) => metric.Copy();
	}
}

namespace SparkplugNet.VersionB
{
	internal sealed class VersionBFormat : PayloadFormat<Metric>
	{
		public static readonly VersionBFormat Instance = new();

		public override string NamespaceText => "spBv1.0";

		public override PayloadBase<Metric> CreatePayload() => new Payload();

		public override Metric CreateSequenceMetric(long value) => new("bdSeq", DataType.Int64, value);
	}

	public class SparkplugNode : SparkplugNodeBase<Metric>
	{
		public SparkplugNode(IEnumerable<Metric> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<Metric>, KnownMetricStorage> knownMetricsStorageFactory = null)
			: base(knownMetrics, specificationVersion, knownMetricsStorageFactory, VersionBFormat.Instance)
		{
		}
	}

	public class SparkplugApplication : SparkplugApplicationBase<Metric>
	{
		public SparkplugApplication(IEnumerable<Metric> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<Metric>, KnownMetricStorage> knownMetricsStorageFactory = null)
			: base(knownMetrics, specificationVersion, knownMetricsStorageFactory, VersionBFormat.Instance)
		{
		}
	}
}
