/*
 * Keeps one OpenTelemetry tracer provider for a single service name and namespace within a
 * telemetry segment, built from the activity source names handed to it by that segment. The
 * segment pushes new source names through AddSourceNames and calls UpdateActive when it starts or
 * stops. Active is true only while the segment is started, at least one source is registered and
 * the segment's configuration enables an exporter. Each change of Active, and each addition of
 * names, rebuilds or clears the tracer provider, and every replaced provider is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using Azure.Monitor.OpenTelemetry.Exporter;
using OpenTelemetry;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.Telemetry
{
    /// <summary>
    /// A telemetry service.
    /// </summary>
    // ncrunch: no coverage start
    internal class TelemetryService
    {
        private readonly ActivitySourceManager _activitySourceManager = ActivitySourceManager.Instance;

        private readonly ApplicationInstance _applicationInstance = ApplicationInstance.Running;

        private readonly TelemetrySegment _segment;

        /// <summary>
        /// Source names accumulate here in arrival order; nothing is removed, so the list only
        /// grows for the life of the service.
        /// </summary>
        private readonly List<string> _sourceNameList = new List<string>();

        private bool _active;

        /// <summary>
        /// Owned by this instance: the TracerProvider setter disposes it before storing a
        /// replacement or null.
        /// </summary>
        private TracerProvider _tracerProvider;

        public TelemetryService(TelemetrySegment segment, string serviceName, string serviceNamespace)
        {
            Check.RequiresNotNull(segment, nameof(segment));
            Check.RequiresNotNull(serviceName, nameof(serviceName));
            Check.RequiresNotNull(serviceNamespace, nameof(serviceNamespace));

            _segment = segment;
            ServiceName = serviceName;
            ServiceNamespace = serviceNamespace;
        }

        /// <summary>
        /// An empty list returns at once, so neither the active state nor the tracer provider is
        /// recomputed.
        /// </summary>
        public void AddSourceNames(IReadOnlyList<string> sourceNameList)
        {
            Check.RequiresAllNotNull(sourceNameList, nameof(sourceNameList));

            if (sourceNameList.Count == 0)
                return;

            // Duplicates are not filtered, so a name sent in two calls appears twice in the list.
            _sourceNameList.AddRange(sourceNameList);

            UpdateActive();

            // Needed even when Active did not change: an already active service must rebuild its
            // provider to include the new sources.
            UpdateTracerProvider();
        }

        /// <summary>
        /// Called by the segment after its Started flag flips, so a segment start or stop turns
        /// each service's provider on or off.
        /// </summary>
        public void UpdateActive() => Active = TracerProviderNeeded;

        /// <summary>
        /// Gets a Boolean value indicating whether any source has been registered.
        /// </summary>
        private bool AnySourceRegistered => _sourceNameList.Count != 0;

        /// <summary>
        /// Gets the service name, or the empty string if the default should be applied.
        /// </summary>
        private string ServiceName { get; }

        /// <summary>
        /// Gets the service namespace.
        /// </summary>
        private string ServiceNamespace { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        private bool Active
        {
            get => _active;
            set
            {
                if (value == _active)
                    return;

                bool oldValue = _active;
                _active = value;
                OnActiveChanged(oldValue);
            }
        }

        private TracerProvider TracerProvider
        {
            get => _tracerProvider;
            set
            {
                if (value == _tracerProvider)
                    return;

                var oldValue = _tracerProvider;
                // The old provider is disposed before the field changes, so
                // OnTracerProviderChanged receives an already disposed instance.
                _tracerProvider?.Dispose();
                _tracerProvider = value;
                OnTracerProviderChanged(oldValue);
            }
        }

        /// <summary>
        /// Determines if the tracer provider is needed.
        /// </summary>
        private bool TracerProviderNeeded => _segment.Started && AnySourceRegistered && _segment.AnyExporterConfigured;

        /// <summary>
        /// Each exporter flag in the segment configuration is checked on its own, so several
        /// exporters can be attached to one builder.
        /// </summary>
        private TracerProviderBuilder AddExportersToTracerProviderBuilder(TracerProviderBuilder tracerProviderBuilder)
        {
            Check.RequiresNotNull(tracerProviderBuilder, nameof(tracerProviderBuilder));

            // Azure Monitor
            if (_segment.Configuration.EnableAzureMonitor)
            {
                tracerProviderBuilder = tracerProviderBuilder.AddAzureMonitorTraceExporter(o =>
                {
                    o.ConnectionString = _segment.Configuration.AzureMonitorConnectionString;
                });
                Check.AssertNotNull(tracerProviderBuilder);
            }

            // Console
            if (_segment.Configuration.EnableConsoleExporter)
            {
                tracerProviderBuilder = tracerProviderBuilder.AddConsoleExporter();
                Check.AssertNotNull(tracerProviderBuilder);
            }

            // Jaeger
            if (_segment.Configuration.EnableJaegerExporter)
            {
                tracerProviderBuilder.AddJaegerExporter(options =>
                {
                    // ncrunch: no coverage start
                });
                Check.AssertNotNull(tracerProviderBuilder);
            }

            return tracerProviderBuilder;
        }

        /// <summary>
        /// Decides whether a source name is included in the provider, judged by the area the
        /// activity source manager reports for it.
        /// </summary>
        private bool FilterActivitySourceName(string activitySourceName)
        {
            Check.RequiresNotNull(activitySourceName, nameof(activitySourceName));

            string areaNamePatterns = _segment.Configuration.AreaNamePatterns;
            // With no patterns configured, every registered source passes.
            if (string.IsNullOrEmpty(areaNamePatterns))
                return true;

            var activitySourceInfo = _activitySourceManager.GetActivitySourceInfo(activitySourceName);

            string telemetryArea = activitySourceInfo.TelemetryArea;

            // Patterns are separated by commas, for example "A,B" gives two patterns, and the
            // source passes if its area matches either; Split does not trim, so spaces after a
            // comma stay part of the pattern.
            string[] areaNamePatternList = areaNamePatterns.Split(',');
            Check.AssertNotNull(areaNamePatternList);
            return areaNamePatternList.Any(areaNamePattern =>
                telemetryArea.MatchPattern(areaNamePattern));
        }

        private void OnActiveChanged(bool oldValue)
        {
            UpdateTracerProvider();
        }

        private void OnTracerProviderChanged(TracerProvider oldValue)
        {
        }

        /// <summary>
        /// Builds a complete new provider from all registered sources each time it runs while
        /// active; when inactive it sets the provider to null, which disposes the current one.
        /// </summary>
        private void UpdateTracerProvider()
        {
            if (Active)
            {
                // Determine the service we are creating a telemetry for
                string serviceName;
                string serviceNamespace;
                string serviceInstanceId;
                // An empty service name makes the application's own name and version identify the
                // service, with an empty namespace; otherwise the given name and namespace are
                // used with an empty instance id.
                if (string.IsNullOrEmpty(ServiceName))
                {
                    serviceName = _applicationInstance.AppName;
                    serviceNamespace = "";
                    serviceInstanceId = _applicationInstance.AppVersion;
                }
                else
                {
                    serviceName = ServiceName;
                    serviceNamespace = ServiceNamespace;
                    serviceInstanceId = "";
                }

                var tracerProviderBuilder = Sdk.CreateTracerProviderBuilder()
                    .SetResourceBuilder(
                        ResourceBuilder.CreateDefault()
                            .AddService(serviceName, serviceNamespace, serviceInstanceId));
                Check.AssertNotNull(tracerProviderBuilder);

                // Sources rejected by the area filter stay in the list and are checked again on
                // every rebuild.
                foreach (string sourceName in _sourceNameList)
                {
                    Check.AssertNotNull(sourceName);
                    if (FilterActivitySourceName(sourceName))
                    {
                        tracerProviderBuilder = tracerProviderBuilder.AddSource(sourceName);
                        Check.AssertNotNull(tracerProviderBuilder);
                    }
                }
                // Exporters are added after the sources, and Build is called only once the builder
                // is complete.
                tracerProviderBuilder = AddExportersToTracerProviderBuilder(tracerProviderBuilder);

                var tracerProvider = tracerProviderBuilder.Build();
                Check.AssertNotNull(tracerProvider);
                TracerProvider = tracerProvider;
            }
            else
                TracerProvider = null;
        }
    }
    // ncrunch: no coverage end
}
