// Stand-in for SparkplugNet: Sparkplug A (namespace "spAv1.0", Kura metrics) edge node and host application.
using System;
using System.Collections.Generic;
using SparkplugNet.Core;
using SparkplugNet.Core.Data;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;
using SparkplugNet.Core.Node;
using SparkplugNet.Core.Application;
using SparkplugNet.VersionA.Data;
using SparkplugNet.VersionA.Payloads;

namespace SparkplugNet.VersionA.Data
{
	/// <summary>The Kura data types (their protobuf numbers).</summary>
	public enum DataType
	{
		Double = 0,
		Float = 1,
		Int64 = 2,
		Int32 = 3,
		Boolean = 4,
		String = 5,
		Bytes = 6
	}

	public class KuraMetric : IMetric
	{
		private static readonly Type[] ValueTypes =
			{ typeof(double), typeof(float), typeof(long), typeof(int), typeof(bool), typeof(string), typeof(byte[]) };

		public KuraMetric()
		{
		}

		/// <summary>The value is converted to the type of <paramref name="dataType"/>; an unconvertible value throws.</summary>
		public KuraMetric(string name, DataType dataType, object value)
		{
			Name = name;
			DataType = dataType;
			Value = MetricValues.To(value, ValueTypes[(int)dataType]);
		}

		public string Name { get; set; }

		public DataType DataType { get; set; }

		public object Value { get; set; }

		internal KuraMetric Copy() => (KuraMetric)MemberwiseClone();
	}
}

namespace SparkplugNet.VersionA.Payloads
{
	public class KuraPayload : PayloadBase<KuraMetric>
	{
		private protected override KuraMetric CopyMetric(KuraMetric metric) => metric.Copy();
	}
}

namespace SparkplugNet.VersionA
{
	internal sealed class VersionAFormat : PayloadFormat<KuraMetric>
	{
		public static readonly VersionAFormat Instance = new();

		public override string NamespaceText => "spAv1.0";

		public override PayloadBase<KuraMetric> CreatePayload() => new KuraPayload();

		public override KuraMetric CreateSequenceMetric(long value) => new("bdSeq", DataType.Int64, value);
	}

	public class SparkplugNode : SparkplugNodeBase<KuraMetric>
	{
		public SparkplugNode(IEnumerable<KuraMetric> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<KuraMetric>, KnownMetricStorage> knownMetricsStorageFactory = null)
			: base(knownMetrics, specificationVersion, knownMetricsStorageFactory, VersionAFormat.Instance)
		{
		}
	}

	public class SparkplugApplication : SparkplugApplicationBase<KuraMetric>
	{
		public SparkplugApplication(IEnumerable<KuraMetric> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<KuraMetric>, KnownMetricStorage> knownMetricsStorageFactory = null)
			: base(knownMetrics, specificationVersion, knownMetricsStorageFactory, VersionAFormat.Instance)
		{
		}
	}
}
