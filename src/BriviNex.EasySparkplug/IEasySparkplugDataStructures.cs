using System.Collections.Generic;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// A read-only dictionary of Sparkplug metadata, indexed by string keys (metric names).
    /// </summary>
    public interface IStringSparkplugMetadataReadOnlyDictionary : IReadOnlyDictionary<string, SparkplugMetadata>
    {
    }

    /// <summary>
    /// A read-only dictionary of Sparkplug metric data, indexed by string keys (metric names).
    /// </summary>
    public interface IStringSparkplugMetricDataReadOnlyDictionary : IReadOnlyDictionary<string, SparkplugMetricData>
    {
    }

    /// <summary>
    /// A read-only dictionary of Sparkplug template definitions, indexed by string keys (template definition names).
    /// </summary>
    public interface IStringSparkplugTemplateDefinitionReadOnlyDictionary : IReadOnlyDictionary<string, SparkplugTemplateDefinition>
    {
    }

    /// <summary>
    /// A read-only collection of Sparkplug payload elements: metric names with their metric elements. A name may occur
    /// more than once.
    /// </summary>
    public interface ISparkplugPayloadElementReadOnlyCollection : IReadOnlyCollection<KeyValuePair<string, SparkplugMetricElement>>
    {
    }
}
