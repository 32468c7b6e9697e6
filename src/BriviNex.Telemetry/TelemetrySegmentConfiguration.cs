using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.Telemetry
{
	/// <summary>
	/// A set of properties that configure a telemetry segment.
	/// </summary>
	[Serializable]
	public sealed class TelemetrySegmentConfiguration : Parameters
	{
		#region Private fields

		private string _areaNamePatterns = "";
		private string _azureMonitorConnectionString = "";

		#endregion

		#region Constructors, static constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public TelemetrySegmentConfiguration()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public TelemetrySegmentConfiguration(TelemetrySegmentConfiguration telemetrySegmentConfiguration)
			: base(Always.PassThroughNonNull(telemetrySegmentConfiguration, "telemetrySegmentConfiguration"))
		{
			Always.RequiresNotNull(telemetrySegmentConfiguration, "telemetrySegmentConfiguration");

			// Strings are immutable, so sharing them with the source leaves the two instances
			// independent.
			_areaNamePatterns = telemetrySegmentConfiguration.AreaNamePatterns;
			_azureMonitorConnectionString = telemetrySegmentConfiguration.AzureMonitorConnectionString;
			EnableAzureMonitor = telemetrySegmentConfiguration.EnableAzureMonitor;
			EnableConsoleExporter = telemetrySegmentConfiguration.EnableConsoleExporter;
			EnableJaegerExporter = telemetrySegmentConfiguration.EnableJaegerExporter;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Holds the serialized object data.</param>
		/// <param name="context">Context for the deserialization.</param>
		private TelemetrySegmentConfiguration(SerializationInfo info, StreamingContext context)
			: base(Check.PassThroughNonNull(info, "info"), context)
		{
			// These keys must match the names written in GetObjectData. Renaming one breaks
			// loading of data saved earlier.
			_areaNamePatterns = info.GetStringNotNull("AreaNamePatterns");
			_azureMonitorConnectionString = info.GetStringNotNull("AzureMonitorConnectionString");
			EnableAzureMonitor = info.GetBoolean("EnableAzureMonitor");
			EnableConsoleExporter = info.GetBoolean("EnableConsoleExporter");
			EnableJaegerExporter = info.GetBoolean("EnableJaegerExporter");
		}

		#endregion

		#region Public statics

		/// <summary>
		/// Provides an instance with default properties.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
		public static TelemetrySegmentConfiguration Default
		{
			// Each call builds a new instance, so a caller can change the result without affecting
			// other callers.
			get { return new TelemetrySegmentConfiguration(); }
		}

		#endregion

		#region Public operators

		/// <summary>
		///  Indicates whether the left instance is equal to the right instance.
		/// </summary>
		public static bool operator ==(TelemetrySegmentConfiguration left, TelemetrySegmentConfiguration right)
		{
			// ReferenceEquals is used so this operator never calls itself. Two nulls compare
			// equal.
			if (ReferenceEquals(left, right))
				return true;
			// Exactly one null gives false here, before the private Equals, which rejects a null
			// argument.
			if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
				return false;
			return left.Equals(right);
		}

		/// <summary>
		///  Indicates whether the left instance is not equal to the right instance.
		/// </summary>
		public static bool operator !=(TelemetrySegmentConfiguration left, TelemetrySegmentConfiguration right)
		{
			return !(left == right);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Area name patterns.
		/// </summary>
		[DefaultValue("")]
		public string AreaNamePatterns
		{
			get { return _areaNamePatterns; }
			set
			{
				// Null is refused, so this field holds "" at the least, never null.
				Always.RequiresNotNull(value, "value");
				_areaNamePatterns = value;
			}
		}

		/// <summary>
		/// Azure Monitor connection string.
		/// </summary>
		[DefaultValue("")]
		public string AzureMonitorConnectionString
		{
			get { return _azureMonitorConnectionString; }
			set { _azureMonitorConnectionString = Always.PassThroughNonNull(value, "value"); }
		}

		/// <summary>
		/// Determines whether Azure Monitor is enabled.
		/// </summary>
		[DefaultValue(false)]
		public bool EnableAzureMonitor { get; set; }

		/// <summary>
		/// Determines whether the console exporter is enabled.
		/// </summary>
		[DefaultValue(false)]
		public bool EnableConsoleExporter { get; set; }

		/// <summary>
		/// Determines whether the Jaeger exporter is enabled.
		/// </summary>
		[DefaultValue(false)]
		public bool EnableJaegerExporter { get; set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			// The exact runtime type must match. Because the class is sealed, this accepts only
			// TelemetrySegmentConfiguration.
			if (ReferenceEquals(obj, null) || GetType() != obj.GetType())
				return false;
			return Equals((TelemetrySegmentConfiguration) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		public override int GetHashCode()
		{
			// Only two flags feed the hash, so instances that differ in other fields can share a
			// hash. Equal instances still hash alike because Equals compares both flags.
			return EnableAzureMonitor.GetHashCode() ^ EnableConsoleExporter.GetHashCode() ^ 0;
		}

		/// <summary>
		/// Creates a clone of this object, that is, another object that is equal to this one.
		/// </summary>
		public override sealed object Clone()
		{
			return DeepClone();
		}

		#endregion

		#region ISerializable implementation

		/// <summary>
		/// Populates a SerializationInfo object with the data needed to serialize this object.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, "info");

			// Base data goes in first so the serialization constructor can hand the same info to
			// the base constructor.
			base.GetObjectData(info, context);

			info.AddValue("AreaNamePatterns", AreaNamePatterns);
			info.AddValue("AzureMonitorConnectionString", AzureMonitorConnectionString);
			info.AddValue("EnableAzureMonitor", EnableAzureMonitor);
			info.AddValue("EnableConsoleExporter", EnableConsoleExporter);
			info.AddValue("EnableJaegerExporter", EnableJaegerExporter);
		}

		#endregion

		#region XMSerializable implementation

		/// <summary>
		/// Reads the XML element that represents this object.
		/// </summary>
		/// <param name="reader">Reader to read from.</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			Check.RequiresNotNull(reader, "reader");

			// The base element content comes before this type's elements, on both read and write.
			base.ReadXmlElement(reader);

			// The elements are read in the order WriteXmlElement writes them. Names, namespace and
			// defaults must stay matched with that method, or a round trip loses values.
			AreaNamePatterns = reader.ReadElementContentAsStringWithDefault("AreaNamePatterns", XmlNs, "");
			AzureMonitorConnectionString = reader.ReadElementContentAsStringWithDefault("AzureMonitorConnectionString", XmlNs, "");
			EnableAzureMonitor = reader.ReadElementContentAsBooleanWithDefault("EnableAzureMonitor", XmlNs, false);
			EnableConsoleExporter = reader.ReadElementContentAsBooleanWithDefault("EnableConsoleExporter", XmlNs, false);
			EnableJaegerExporter = reader.ReadElementContentAsBooleanWithDefault("EnableJaegerExporter", XmlNs, false);
		}

		/// <summary>
		/// Writes the XML element that represents this object.
		/// </summary>
		/// <param name="writer">Writer to write to.</param>
		protected override void WriteXmlElement(XmlWriter writer)
		{
			Check.RequiresNotNull(writer, "writer");

			base.WriteXmlElement(writer);

			writer.WriteElementStringWithDefault("AreaNamePatterns", XmlNs, AreaNamePatterns, "");
			writer.WriteElementStringWithDefault("AzureMonitorConnectionString", XmlNs, AzureMonitorConnectionString, "");
			writer.WriteElementStringAsBooleanWithDefault("EnableAzureMonitor", XmlNs, EnableAzureMonitor, false);
			writer.WriteElementStringAsBooleanWithDefault("EnableConsoleExporter", XmlNs, EnableConsoleExporter, false);
			writer.WriteElementStringAsBooleanWithDefault("EnableJaegerExporter", XmlNs, EnableJaegerExporter, false);
		}

		#endregion

		#region Private properties and methods

		[DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
		private string XmlNs
		{
			get
			{
				// Read and write use the same namespace, taken from this type's data contract.
				return ObjectUtilities.DataContractStaticNamespace<TelemetrySegmentConfiguration>(this);
			}
		}


		private TelemetrySegmentConfiguration DeepClone()
		{
			// The copy goes through the copy constructor, so a field added later must also be
			// copied there.
			return new TelemetrySegmentConfiguration(this);
		}

		private bool Equals(TelemetrySegmentConfiguration other)
		{
			Check.RequiresNotNull(other, "other");

			// The base state is compared first. String fields use ordinal ==, which is safe
			// because the setters keep them non-null.
			return
				base.Equals(other) &&
				(other.AreaNamePatterns == AreaNamePatterns) &&
				(other.AzureMonitorConnectionString == AzureMonitorConnectionString) &&
				(other.EnableAzureMonitor == EnableAzureMonitor) &&
				(other.EnableConsoleExporter == EnableConsoleExporter) &&
				(other.EnableJaegerExporter == EnableJaegerExporter);
		}

		[Conditional("INVARIANTS")]
		private void ObjectInvariant()
		{
		}
		#endregion
	}
}
