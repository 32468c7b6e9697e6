using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic.Internal;

namespace BriviNex.Telemetry
{
    /// <summary>
    /// Internal implementation class.
    /// </summary>
    /// <remarks>
    /// This class represents an area of telemetry, such as developer's telemetry or usage telemetry.
    /// </remarks>
    // ncrunch: no coverage start
    internal class TelemetrySegment
    {
        /// <summary>
        /// A shared manager; every segment subscribes to the same ActivitySourcesAdded event.
        /// </summary>
        private readonly ActivitySourceManager _activitySourceManager = ActivitySourceManager.Instance;

        /// <summary>
        /// One service per service name and namespace pair, and each service owns its own tracer
        /// provider.
        /// </summary>
        private readonly Dictionary<(string ServiceName, string ServiceNamespace), TelemetryService>
            _telemetryServiceDictionary = new Dictionary<(string ServiceName, string ServiceNamespace), TelemetryService>();

        private bool _monitoring;

        private bool _started;

        public TelemetrySegment(TelemetrySegmentConfiguration configuration)
        {
            Check.RequiresNotNull(configuration, nameof(configuration));

            Configuration = configuration;
        }

        /// <summary>
        /// Gets a Boolean value indicating whether any exporter is configured.
        /// </summary>
        public bool AnyExporterConfigured
            => Configuration.EnableAzureMonitor

               || Configuration.EnableConsoleExporter

               || Configuration.EnableJaegerExporter;


        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public TelemetrySegmentConfiguration Configuration { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has started.
        /// </summary>
        public bool Started
        {
            get => _started;
            private set
            {
                // OnStartedChanged runs only on a real transition, so the monitoring subscription
                // is added or removed exactly once per change.
                if (value == _started)
                    return;

                bool oldValue = _started;
                _started = value;
                OnStartedChanged(oldValue);
            }
        }

        /// <summary>
        /// Determines if the activity sources monitoring is needed.
        /// </summary>
        private bool ActivitySourcesMonitorNeeded => _started && AnyExporterConfigured;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is monitoring the activity sources.
        /// </summary>
        private bool Monitoring
        {
            get => _monitoring;
            set
            {
                if (value == _monitoring)
                    return;

                bool oldValue = _monitoring;
                _monitoring = value;
                OnMonitoringChanged(oldValue);
            }
        }

        /// <summary>
        /// Starts the segment.
        /// </summary>
        public void Start()
        {
            Always.RequiresState(!Started);

            Started = true;
        }

        /// <summary>
        /// Stops the segment.
        /// </summary>
        public void Stop()
        {
            Always.RequiresState(Started);

            Started = false;
        }

        /// <summary>
        /// Handles <b>ActivitySourcesAdded</b> event from ActivitySourceManager.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the arguments</param>
        private void ActivitySourceManager_ActivitySourcesAdded(object sender, ValueEventArgs<IReadOnlyList<string>> e)
        {
            Check.RequiresNotNull(sender, nameof(sender));
            Check.RequiresNotNull(e, nameof(e));

            // ReSharper disable once PossibleNullReferenceException
            var sourceNameList = e.Value;
            Check.AssertNotNull(sourceNameList);

            AddSourceNames(sourceNameList);
        }

        /// <summary>
        /// Add source names.
        /// </summary>
        /// <param name="sourceNameList">The list of names.</param>
        /// <remarks>
        /// Some outer code (OperationContext, usually) ensures that there is at most one AddSourceNames at a time.
        /// As of now, it <i>is</i> possible to receive multiple AddSourceNames, but it is not expected occurring frequently.
        /// </remarks>
        private void AddSourceNames(IReadOnlyList<string> sourceNameList)
        {
            // An empty list returns early, before any services are created.
            Check.RequiresAllNotNull(sourceNameList, nameof(sourceNameList));

            if (sourceNameList.Count == 0)
                return;

            // Names are grouped first so each service gets one AddSourceNames call per batch. This
            // rebuilds its tracer provider once per batch rather than once per name.
            var additionDictionary = new Dictionary<(string ServiceName, string ServiceNamespace), List<ActivitySourceInfo>>();
            foreach (string sourceName in sourceNameList)
            {
                Check.AssertNotNull(sourceName);

                var info = _activitySourceManager.GetActivitySourceInfo(sourceName);
                var serviceName = info.ServiceName;
                var serviceNamespace = info.ServiceNamespace;

                if (!additionDictionary.TryGetValue((serviceName, serviceNamespace), out var infoList))
                {
                    infoList = new List<ActivitySourceInfo>();
                    additionDictionary.AddNew((serviceName, serviceNamespace), infoList);
                }

                // ReSharper disable once PossibleNullReferenceException
                Check.AssertNotNull(infoList);
                infoList.Add(info);
            }

            foreach (var pair in additionDictionary)
            {
                // Services are kept across batches, so their source lists keep growing until
                // monitoring starts again.
                if (!_telemetryServiceDictionary.TryGetValue(pair.Key, out var telemetryService))
                {
                    telemetryService = new TelemetryService(this, pair.Key.ServiceName, pair.Key.ServiceNamespace);
                    _telemetryServiceDictionary.AddNew(pair.Key, telemetryService);
                }

                // ReSharper disable once PossibleNullReferenceException
                Check.AssertNotNull(telemetryService);
                telemetryService.AddSourceNames(pair.Value.Select(info => info.Name).ToList());
            }
        }

        private void OnMonitoringChanged(bool oldValue)
        {
            if (Monitoring)
            {
                // Services are cleared on every start of monitoring. Subscribing sends the handler
                // the sources already registered, so sources added before a start or restart reach
                // a service too.
                _telemetryServiceDictionary.Clear();
                _activitySourceManager.ActivitySourcesAdded += ActivitySourceManager_ActivitySourcesAdded;
            }
            else
                _activitySourceManager.ActivitySourcesAdded -= ActivitySourceManager_ActivitySourcesAdded;
        }

        private void OnStartedChanged(bool oldValue)
        {
            UpdateMonitoring();

            // Services are updated after monitoring changes. When stopping, each one sees Started
            // false and disposes its tracer provider.
            _telemetryServiceDictionary.Values.ForAll(service => service.UpdateActive());
        }

        private void UpdateMonitoring() => Monitoring = ActivitySourcesMonitorNeeded;
    }
    // ncrunch: no coverage end
}
