using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// The contents of a Sparkplug message: metric elements under their metric names (a name may occur more than once,
    /// for example with historical values), template definitions, and a timestamp.
    /// </summary>
    /// <remarks>
    /// A timestamp of <see cref="DateTime.MinValue"/> means "no timestamp".
    /// </remarks>
    [Serializable]
    [Description("The contents of a Sparkplug message: metric elements under their metric names, template definitions, and a timestamp.")]
    [DisplayName("Sparkplug Payload")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugPayload : Info, IEnumerable<KeyValuePair<string, SparkplugMetricElement>>
    {
        #region Construction

        /// <summary>
        /// Initializes a new empty payload without a timestamp.
        /// </summary>
        [ThrowsNothing]
        public SparkplugPayload()
        {
        }

        /// <summary>
        /// Initializes a new empty payload with the given timestamp.
        /// </summary>
        [ThrowsNothing]
        public SparkplugPayload(DateTime timestamp)
        {
            Timestamp = timestamp;
        }

        /// <summary>
        /// Initializes a new payload with a single metric element.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayload([NotNull] string metricName, [NotNull] SparkplugMetricElement metricElement)
        {
            Add(metricName, metricElement);
        }

        /// <summary>
        /// Initializes a new payload with the current data of the given metrics; each metric contributes its read
        /// data, its data type, and its metadata.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayload([NotNull, ItemNotNull] IEnumerable<SparkplugMetric> metrics)
        {
            Always.RequiresNotNull(metrics, nameof(metrics));

            foreach (var metric in metrics)
                Add(metric.Name, new SparkplugMetricData(metric.ReadData, metric.DataType, false), metric.Metadata);
        }

        /// <summary>
        /// Initializes a new payload as a deep copy of another one.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayload([NotNull] SparkplugPayload payload)
            : this(Always.PassThroughNonNull(payload, nameof(payload)), _ => true)
        {
        }

        /// <summary>
        /// Initializes a new payload as a deep copy of those elements of another payload whose metric names pass the
        /// given predicate. Template definitions and the timestamp are copied whole.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugPayload([NotNull] SparkplugPayload payload, [NotNull] Func<string, bool> metricNamePredicate)
            : base(Always.PassThroughNonNull(payload, nameof(payload)))
        {
            Always.RequiresNotNull(metricNamePredicate, nameof(metricNamePredicate));

            Timestamp = payload.Timestamp;
            foreach (var pair in payload.PayloadElementCollection)
            {
                if (metricNamePredicate(pair.Key))
                    PayloadElementCollection.Add(new KeyValuePair<string, SparkplugMetricElement>(pair.Key,
                        new SparkplugMetricElement(pair.Value)));
            }
            TemplateDefinitionDictionary = new StringSparkplugTemplateDefinitionDictionary(payload.TemplateDefinitionDictionary);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected SparkplugPayload([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            Timestamp = info.GetDateTime(nameof(Timestamp));
            PayloadElementCollection = info.GetObjectNotNull<SparkplugPayloadElementCollection>(nameof(PayloadElementCollection));
            TemplateDefinitionDictionary = info.GetObjectNotNull<StringSparkplugTemplateDefinitionDictionary>(nameof(TemplateDefinitionDictionary));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The metadata of the metrics that have any, by metric name (the last one given for a name).
        /// </summary>
        [NotNull]
        [Description("The metadata of the metrics that have any, by metric name.")]
        [DisplayName("Metadata Dictionary")]
        public IStringSparkplugMetadataReadOnlyDictionary MetadataDictionary
        {
            get
            {
                var dictionary = new StringSparkplugMetadataDictionary();
                foreach (var pair in PayloadElementCollection)
                {
                    if (pair.Value.Metadata != null)
                        dictionary[pair.Key] = pair.Value.Metadata;
                }
                return dictionary;
            }
        }

        /// <summary>
        /// The metric data, by metric name (the last one given for a name).
        /// </summary>
        [NotNull]
        [Description("The metric data, by metric name.")]
        [DisplayName("Metric Data Dictionary")]
        public IStringSparkplugMetricDataReadOnlyDictionary MetricDataDictionary
        {
            get
            {
                var dictionary = new StringSparkplugMetricDataDictionary();
                foreach (var pair in PayloadElementCollection)
                    dictionary[pair.Key] = pair.Value.MetricData;
                return dictionary;
            }
        }

        /// <summary>
        /// The distinct metric names in the payload.
        /// </summary>
        [NotNull, ItemNotNull]
        [Description("The distinct metric names in the payload.")]
        [DisplayName("Metric Names")]
        public ICollection<string> MetricNames => new HashSet<string>(PayloadElementCollection.Select(pair => pair.Key));

        /// <summary>
        /// The metric elements, under their metric names, in the order they were added.
        /// </summary>
        [NotNull]
        [Description("The metric elements, under their metric names, in the order they were added.")]
        [DisplayName("Payload Element Collection")]
        public SparkplugPayloadElementCollection PayloadElementCollection { get; } = new SparkplugPayloadElementCollection();

        /// <summary>
        /// The template definitions, by their names.
        /// </summary>
        [NotNull]
        [Description("The template definitions, by their names.")]
        [DisplayName("Template Definition Dictionary")]
        public StringSparkplugTemplateDefinitionDictionary TemplateDefinitionDictionary { get; } = new StringSparkplugTemplateDefinitionDictionary();

        /// <summary>
        /// The timestamp of the payload, in UTC; <see cref="DateTime.MinValue"/> if there is none.
        /// </summary>
        [Description("The timestamp of the payload, in UTC; DateTime.MinValue if there is none.")]
        [DisplayName("Timestamp")]
        public DateTime Timestamp { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a metric element under the given metric name.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public void Add([NotNull] string metricName, [NotNull] SparkplugMetricElement metricElement)
        {
            Always.RequiresNotNull(metricName, nameof(metricName));
            Always.RequiresNotNull(metricElement, nameof(metricElement));

            PayloadElementCollection.Add(new KeyValuePair<string, SparkplugMetricElement>(metricName, metricElement));
        }

        /// <summary>
        /// Adds metric data, with optional metadata, under the given metric name.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public void Add([NotNull] string metricName, [NotNull] SparkplugMetricData metricData, [CanBeNull] SparkplugMetadata metadata)
        {
            Add(metricName, new SparkplugMetricElement(Always.PassThroughNonNull(metricData, nameof(metricData)), metadata));
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override object Clone()
        {
            return new SparkplugPayload(this);
        }

        /// <summary>
        /// Determines whether the payload contains a metric with the given name.
        /// </summary>
        [ThrowsNothing]
        public bool Contains([CanBeNull] string metricName)
        {
            return PayloadElementCollection.Any(pair => pair.Key == metricName);
        }

        /// <summary>
        /// Enumerates the payload elements: all of them, or, with <paramref name="lastDataOnly"/>, only the last
        /// element of each metric name, in the order of the first occurrence of the names.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public IEnumerable<KeyValuePair<string, SparkplugMetricElement>> EnumeratePayloadElements(bool lastDataOnly)
        {
            if (!lastDataOnly)
                return PayloadElementCollection.ToList();

            var lastElements = new Dictionary<string, SparkplugMetricElement>();
            var names = new List<string>();
            foreach (var pair in PayloadElementCollection)
            {
                if (!lastElements.ContainsKey(pair.Key))
                    names.Add(pair.Key);
                lastElements[pair.Key] = pair.Value;
            }
            return names.Select(name => new KeyValuePair<string, SparkplugMetricElement>(name, lastElements[name])).ToList();
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is SparkplugPayload other) || other.GetType() != GetType())
                return false;
            return Timestamp == other.Timestamp
                   && PayloadElementCollection.SequenceEqual(other.PayloadElementCollection)
                   && TemplateDefinitionDictionary.Count == other.TemplateDefinitionDictionary.Count
                   && TemplateDefinitionDictionary.All(pair =>
                       other.TemplateDefinitionDictionary.TryGetValue(pair.Key, out var otherDefinition) &&
                       Equals(pair.Value, otherDefinition));
        }

        /// <summary>
        /// Returns the metadata of the last element of the given metric name that has metadata, or null.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        public SparkplugMetadata FindMetadata([CanBeNull] string metricName)
        {
            return PayloadElementCollection.LastOrDefault(pair => pair.Key == metricName && pair.Value.Metadata != null)
                .Value?.Metadata;
        }

        /// <summary>
        /// Returns an enumerator over the payload elements.
        /// </summary>
        [ThrowsNothing]
        public IEnumerator<KeyValuePair<string, SparkplugMetricElement>> GetEnumerator()
        {
            return PayloadElementCollection.GetEnumerator();
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Timestamp.GetHashCode();
                foreach (var pair in PayloadElementCollection)
                    hashCode = (hashCode * 397) ^ pair.Key.GetHashCode();
                return hashCode;
            }
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue(nameof(Timestamp), Timestamp);
            info.AddValue(nameof(PayloadElementCollection), PayloadElementCollection);
            info.AddValue(nameof(TemplateDefinitionDictionary), TemplateDefinitionDictionary);
        }

        /// <summary>
        /// Makes the given element the only one under its metric name: it replaces the first element with that name,
        /// and further elements with the name are removed; without one, it is added at the end.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public void SetPayloadElement([NotNull] string metricName, [NotNull] SparkplugMetricElement metricElement)
        {
            Always.RequiresNotNull(metricName, nameof(metricName));
            Always.RequiresNotNull(metricElement, nameof(metricElement));

            var newPair = new KeyValuePair<string, SparkplugMetricElement>(metricName, metricElement);
            var index = 0;
            while (index < PayloadElementCollection.Count && PayloadElementCollection[index].Key != metricName)
                index++;
            if (index == PayloadElementCollection.Count)
            {
                PayloadElementCollection.Add(newPair);
                return;
            }
            PayloadElementCollection[index] = newPair;
            for (var i = PayloadElementCollection.Count - 1; i > index; i--)
            {
                if (PayloadElementCollection[i].Key == metricName)
                    PayloadElementCollection.RemoveAt(i);
            }
        }

        /// <inheritdoc/>
        [MustUseReturnValue]
        public override string ToString()
        {
            return "{" + string.Join(", ", PayloadElementCollection.Select(pair => pair.Key + ": " + pair.Value)) + "}";
        }

        /// <summary>
        /// Adds those of the given elements whose metric names are not in the payload yet.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public void WeakAddRange([NotNull] IEnumerable<KeyValuePair<string, SparkplugMetricElement>> payloadElements)
        {
            Always.RequiresNotNull(payloadElements, nameof(payloadElements));

            var existingNames = MetricNames;
            foreach (var pair in payloadElements.ToList())
            {
                if (!existingNames.Contains(pair.Key))
                    PayloadElementCollection.Add(pair);
            }
        }

        #endregion

        #region Explicit Interface Implementations

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion
    }
}
