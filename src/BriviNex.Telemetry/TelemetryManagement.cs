using System;
using Microsoft.Extensions.Configuration;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Internal;

namespace BriviNex.Telemetry
{
    /// <summary>
    /// Represents a manager of global telemetry-related features.
    /// </summary>
    /// <remarks>
    /// This class can be used to control global telemetry-related features,
    /// such as creating a developer segment and a usage segment of the telemetry,
    /// and configuring both segments.
    /// </remarks>
    public class TelemetryManagement
    {
        /// <summary>
        /// Represents a set of flags, controlling activity segments.
        /// </summary>
        private class SegmentFlags
        {
            // The property must not be write-only, otherwise the binding of the underlying IConfiguration would fail.
            // ReSharper disable UnusedAutoPropertyAccessor.Local

            // ncrunch: no coverage start
            public bool EnableDeveloperSegment { get; set; }

            // ncrunch: no coverage start
            public bool EnableUsageSegment { get; set; }
            // ncrunch: no coverage end

            // ReSharper restore UnusedAutoPropertyAccessor.Local
        }

        /// <summary>
        /// Created on first access through Instance, so configuration is read from the static host
        /// only when the shared instance is first used.
        /// </summary>
        private static readonly Lazy<TelemetryManagement> LazyInstance = new Lazy<TelemetryManagement>();

        private TelemetrySegment _developerSegment;
        private TelemetrySegmentConfiguration _developerSegmentConfiguration = new TelemetrySegmentConfiguration();

        private bool _enableDeveloperSegment;
        private bool _enableUsageSegment;

        private readonly object _serialize = new object();

        private TelemetrySegment _usageSegment;
        private TelemetrySegmentConfiguration _usageSegmentConfiguration = new TelemetrySegmentConfiguration();

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public TelemetryManagement()
        {
            // Configuration
            {
                // The flags and both segment configurations come from one section named after this
                // type's full name; the two sub-sections are bound separately from the flags.
                var configuration = StaticHost.GetConfiguration();

                // Main section flags
                {
                    // Binding goes into a throwaway object so the flag fields change only after
                    // SafeBind returns.
                    var segmentFlags = new SegmentFlags();
                    configuration.SafeBind(typeof(TelemetryManagement).FullName ?? "",
                        segmentFlags);

                    _enableDeveloperSegment = segmentFlags.EnableDeveloperSegment;
                    _enableUsageSegment = segmentFlags.EnableUsageSegment;
                }

                // Sub-sections
                {
                    // Binding fills the existing configuration objects in place rather than
                    // replacing them, so their defaults stay for keys the section leaves out.
                    var configurationSection = configuration.GetSectionNonNull(typeof(TelemetryManagement).FullName ?? "");
                    configurationSection.SafeBind("DeveloperSegmentConfiguration",
                        DeveloperSegmentConfiguration);
                    configurationSection.SafeBind("UsageSegmentConfiguration",
                        UsageSegmentConfiguration);
                }
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="telemetryManagement">The instance to initialize the properties of the current instance with,
        ///   or null.</param>
        /// <exception cref="ArgumentNullException"><paramref name="telemetryManagement"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public TelemetryManagement(TelemetryManagement telemetryManagement)
        {
            // Only the configurations are deep-copied, which keeps later changes to the source
            // instance's configuration out of this one. Running segments and the Started state are
            // not copied, so the copy always starts stopped.
            Always.RequiresNotNull(telemetryManagement, nameof(telemetryManagement));

            _developerSegmentConfiguration = new TelemetrySegmentConfiguration(telemetryManagement.DeveloperSegmentConfiguration);
            _usageSegmentConfiguration = new TelemetrySegmentConfiguration(telemetryManagement.UsageSegmentConfiguration);
            _enableDeveloperSegment = telemetryManagement.EnableDeveloperSegment;
            _enableUsageSegment = telemetryManagement.EnableUsageSegment;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the global shared instance of the <b>TelemetryManagement</b> class.
        /// </summary>
        public static TelemetryManagement Instance => LazyInstance.Value;

        /// <summary>
        /// Gets or sets the developer segment configuration.<br/>
        /// The default value is the default <b>TelemetrySegmentConfiguration</b>.
        /// </summary>
        /// <exception cref="ArgumentNullException">The specified value is null.</exception>
        public TelemetrySegmentConfiguration DeveloperSegmentConfiguration
        {
            [ThrowsNothing]
            get => _developerSegmentConfiguration;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _developerSegmentConfiguration = value;
            }
        }

        /// <summary>
        /// Gets or sets the usage segment configuration.<br/>
        /// The default value is the default <b>TelemetrySegmentConfiguration</b>.
        /// </summary>
        /// <exception cref="ArgumentNullException">The specified value is null.</exception>
        public TelemetrySegmentConfiguration UsageSegmentConfiguration
        {
            [ThrowsNothing]
            get => _usageSegmentConfiguration;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                _usageSegmentConfiguration = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the developer segment is enabled.
        /// </summary>
        public bool EnableDeveloperSegment
        {
            get
            {
                lock (_serialize)
                {
                    return _enableDeveloperSegment;
                }
            }
            set
            {
                lock (_serialize)
                {
                    // Returning early on an unchanged value is what keeps a running segment from
                    // being started twice, which would trip the null assertion in
                    // StartDeveloperSegment.
                    if (value == _enableDeveloperSegment)
                        return;

                    _enableDeveloperSegment = value;

                    // While stopped, only the flag is recorded; Start picks it up later. While
                    // started, the segment follows the flag at once.
                    if (Started)
                    {
                        if (_enableDeveloperSegment)
                            StartDeveloperSegment();
                        else
                            StopDeveloperSegment();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the usage segment is enabled.
        /// </summary>
        public bool EnableUsageSegment
        {
            get
            {
                lock (_serialize)
                {
                    return _enableUsageSegment;
                }
            }
            set
            {
                lock (_serialize)
                {
                    // Returning early on an unchanged value keeps a running segment from being
                    // started or stopped twice.
                    if (value == _enableUsageSegment)
                        return;

                    _enableUsageSegment = value;

                    if (Started)
                    {
                        if (_enableUsageSegment)
                            StartUsageSegment();
                        else
                            StopUsageSegment();
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether collecting telemetry has started.
        /// </summary>
        public bool Started { get; private set; }

        /// <summary>
        /// Runs the telemetry in a using block,
        /// that is with automatic releasing of resources after collecting is over.
        /// </summary>
        /// <returns>
        /// A disposable object which releases resources of this instance.
        /// </returns>
        public IDisposable Run()
        {
            // Checked before Start so that a second Run fails without handing out another
            // disposable that would call Stop.
            Always.RequiresState(!Started);

            Start();
            // Disposing the result calls Stop, which throws if the instance has already been
            // stopped some other way.
            return new ActionDefinedDisposable(Stop);
        }

        /// <summary>
        /// Starts collecting telemetry.
        /// </summary>
        public void Start()
        {
            lock (_serialize)
            {
                Always.RequiresState(!Started);

                // Started is set before the segments are started. A segment that throws during
                // start still leaves the instance marked as started.
                Started = true;

                if (_enableDeveloperSegment)
                    StartDeveloperSegment();
                if (_enableUsageSegment)
                    StartUsageSegment();
            }
        }

        /// <summary>
        /// Stops collecting telemetry.
        /// </summary>
        public void Stop()
        {
            lock (_serialize)
            {
                Always.RequiresState(Started);

                Started = false;

                // The current flags decide which segments to stop. The flag setters keep them in
                // step with the running segments, so each flag is true exactly when its segment
                // exists.
                if (_enableDeveloperSegment)
                    StopDeveloperSegment();
                if (_enableUsageSegment)
                    StopUsageSegment();
            }
        }

        #endregion

        /// <summary>
        /// Call only under _serialize and only while no developer segment exists. A fresh segment
        /// is created on each start, so configuration changes made while it was stopped take
        /// effect.
        /// </summary>
        private void StartDeveloperSegment()
        {
            Check.AssertNull(_developerSegment);

            _developerSegment = new TelemetrySegment(_developerSegmentConfiguration);
            _developerSegment.Start();
        }

        private void StartUsageSegment()
        {
            Check.AssertNull(_usageSegment);

            _usageSegment = new TelemetrySegment(_usageSegmentConfiguration);
            _usageSegment.Start();
        }

        /// <summary>
        /// Call only under _serialize while the segment exists. The field is cleared so a later
        /// start can pass its null assertion.
        /// </summary>
        private void StopDeveloperSegment()
        {
            // ReSharper disable once PossibleNullReferenceException
            Check.AssertNotNull(_developerSegment);

            _developerSegment.Stop();
            _developerSegment = null;
        }

        private void StopUsageSegment()
        {
            // ReSharper disable once PossibleNullReferenceException
            Check.AssertNotNull(_usageSegment);

            _usageSegment.Stop();
            _usageSegment = null;
        }
    }
}
