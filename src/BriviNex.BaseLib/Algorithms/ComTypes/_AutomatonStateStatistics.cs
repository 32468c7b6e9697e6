namespace BriviNex.BaseLib.Algorithms.ComTypes
{
#pragma warning disable 1591
    /// <summary>
    /// Contains statistics for a state automaton.
    /// COM Interface Principal
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1050:DeclareTypesInNamespaces")]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.Runtime.InteropServices.GuidAttribute("279943EB-63C3-486A-BEA4-BDF4BEA5AD74")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.ComponentModel.DescriptionAttribute("Contains statistics for a state automaton.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1715:Identifiers should have correct prefix", Justification = "COM naming convention")]
    public interface _AutomatonStateStatistics
    {
        #region Methods shared from BriviNex.BaseLib.ComTypes._Info
        
        /// <summary>
        /// Returns a string that represents the current object. 
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();
        
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        new System.Type GetType();
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region Properties
        
        /// <summary>
        /// Returns the display string for the current object.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string DisplayString { [System.ComponentModel.DescriptionAttribute("The display string for the current object.")] get; }

        /// <summary>
        /// Accumulated Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long AccumulatedDuration { [System.ComponentModel.DescriptionAttribute("The accumulated duration this state has been active (excluding the current active state). In milliseconds.")] get; }

        /// <summary>
        /// Accumulated Duration (Double)
        /// </summary>
        double AccumulatedDurationDouble { [System.ComponentModel.DescriptionAttribute("The accumulated duration this state has been active (excluding the current active state). In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Accumulated Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan AccumulatedTimeSpan { [System.ComponentModel.DescriptionAttribute("The accumulated time span this state has been active (excluding the current active state).")] get; }

        /// <summary>
        /// Average Duration
        /// </summary>
        double AverageDuration { [System.ComponentModel.DescriptionAttribute("The average duration this state has been active (excluding the current active state). In milliseconds.")] get; }

        /// <summary>
        /// Average Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan AverageTimeSpan { [System.ComponentModel.DescriptionAttribute("The average time span this state has been active (excluding the current active state).")] get; }
        
        /// <summary>
        /// Current Active Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long CurrentActiveDuration { [System.ComponentModel.DescriptionAttribute("The duration of the current active state; zero if not active. In milliseconds.")] get; }

        /// <summary>
        /// Current Active Duration (Double)
        /// </summary>
        double CurrentActiveDurationDouble { [System.ComponentModel.DescriptionAttribute("The duration of the current active state; zero if not active. In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Current Active Tick
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long CurrentActiveTick { [System.ComponentModel.DescriptionAttribute("The current tick; -1 if not active.")] get; }

        /// <summary>
        /// Current Active Tick (Double)
        /// </summary>
        double CurrentActiveTickDouble { [System.ComponentModel.DescriptionAttribute("The current tick; -1 if not active. As double-precision floating point number.")] get; }

        /// <summary>
        /// Current Active Time
        /// </summary>
        System.DateTime CurrentActiveTime { [System.ComponentModel.DescriptionAttribute("The current time; minimum DateTime value if not active. In UTC.")] get;  }

        /// <summary>
        /// Current Active Time (Local)
        /// </summary>
        System.DateTime CurrentActiveTimeLocal { [System.ComponentModel.DescriptionAttribute("The current time; minimum DateTime value if not active. In local time.")] get; }

        /// <summary>
        /// Current Active Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan CurrentActiveTimeSpan { [System.ComponentModel.DescriptionAttribute("The time span of the current active state; zero if not active. In UTC.")] get; }

        /// <summary>
        /// Current Active Enter Tick
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long CurrentActiveEnterTick { [System.ComponentModel.DescriptionAttribute("The tick when the state has currently become active; -1 if not active.")] get; }

        /// <summary>
        /// Current Active Enter Tick (Double)
        /// </summary>
        double CurrentActiveEnterTickDouble { [System.ComponentModel.DescriptionAttribute("The tick when the state has currently become active; -1 if not active. As double-precision floating point number.")] get; }

        /// <summary>
        /// Current Active Enter Time
        /// </summary>
        System.DateTime CurrentActiveEnterTime { [System.ComponentModel.DescriptionAttribute("The time when the state has currently become active; minimum DateTime value if not active. In UTC.")] get; }

        /// <summary>
        /// Current Active Enter Time (Local)
        /// </summary>
        System.DateTime CurrentActiveEnterTimeLocal { [System.ComponentModel.DescriptionAttribute("The time when the state has currently become active; minimum DateTime value if not active. In local time.")] get;  }

        /// <summary>
        /// Enter Count
        /// </summary>
        int EnterCount { [System.ComponentModel.DescriptionAttribute("Number of times the state has been entered (transitioned into).")] get; }

        /// <summary>
        /// First Enter Tick
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long FirstEnterTick { [System.ComponentModel.DescriptionAttribute("The tick when the state was entered (transitioned into) the first time.")] get; }

        /// <summary>
        /// First Enter Tick (Double)
        /// </summary>
        double FirstEnterTickDouble { [System.ComponentModel.DescriptionAttribute("The tick when the state was entered (transitioned into) the first time. As double-precision floating point number.")] get; }

        /// <summary>
        /// First Enter Time
        /// </summary>
        System.DateTime FirstEnterTime { [System.ComponentModel.DescriptionAttribute("The time when the state was entered (transitioned into) the first time; minimum DateTime if never entered. In UTC.")] get;  }

        /// <summary>
        /// First Enter Time (Local)
        /// </summary>
        System.DateTime FirstEnterTimeLocal { [System.ComponentModel.DescriptionAttribute("The time when the state was entered (transitioned into) the first time; minimum DateTime if never entered. In local time.")] get;  }

        /// <summary>
        /// Is Active
        /// </summary>
        bool IsActive { [System.ComponentModel.DescriptionAttribute("Determines whether the state is currently active (transitioned into but not yet transitioned from).")] get; }

        /// <summary>
        /// Last Cycle Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long LastCycleDuration { [System.ComponentModel.DescriptionAttribute("The duration of the last active state (excluding the current active state); -1 if no completed active state. In milliseconds.")] get; }

        /// <summary>
        /// Last Cycle Duration (Double)
        /// </summary>
        double LastCycleDurationDouble { [System.ComponentModel.DescriptionAttribute("The duration of the last active state (excluding the current active state); -1 if no completed active state. In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Last Cycle Enter Tick
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long LastCycleEnterTick { [System.ComponentModel.DescriptionAttribute("The tick when the state was entered (transitioned into) the last time (excluding the current active state); -1 if no completed active state.")] get; }

        /// <summary>
        /// Last Cycle Enter Tick (Double)
        /// </summary>
        double LastCycleEnterTickDouble { [System.ComponentModel.DescriptionAttribute("The tick when the state was entered (transitioned into) the last time (excluding the current active state); -1 if no completed active state. As double-precision floating point number.")] get; }

        /// <summary>
        /// Last Cycle Enter Time
        /// </summary>
        System.DateTime LastCycleEnterTime { [System.ComponentModel.DescriptionAttribute("The time when the state was entered (transitioned into) the last time (excluding the current active state); minimum DateTime value if no completed active state. In UTC.")] get;  }

        /// <summary>
        /// Last Cycle Enter Time (Local)
        /// </summary>
        System.DateTime LastCycleEnterTimeLocal { [System.ComponentModel.DescriptionAttribute("The time when the state was entered (transitioned into) the last time (excluding the current active state); minimum DateTime value if no completed active state. In local time.")] get; }

        /// <summary>
        /// Last Cycle Leave Tick
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long LastCycleLeaveTick { [System.ComponentModel.DescriptionAttribute("The tick when the state was left (transitioned from) the last time; -1 if never transitioned from.")] get; }

        /// <summary>
        /// Last Cycle Leave Tick (Double)
        /// </summary>
        double LastCycleLeaveTickDouble { [System.ComponentModel.DescriptionAttribute("The tick when the state was left (transitioned from) the last time; -1 if never transitioned from. As double-precision floating point number.")] get; }

        /// <summary>
        /// Last Cycle Leave Time
        /// </summary>
        System.DateTime LastCycleLeaveTime { [System.ComponentModel.DescriptionAttribute("The time when the state was left (transitioned from) the last time; minimum DateTime if never transitioned from. In UTC.")] get; }

        /// <summary>
        /// Last Cycle Leave Time
        /// </summary>
        System.DateTime LastCycleLeaveTimeLocal { [System.ComponentModel.DescriptionAttribute("The time when the state was left (transitioned from) the last time; minimum DateTime if never transitioned from. In local time.")] get; }

        /// <summary>
        /// Last Cycle Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan LastCycleTimeSpan { [System.ComponentModel.DescriptionAttribute("The time span of the last active state (excluding the current active state). Timeout.InfiniteTimeSpan if no completed active state.")] get; }

        /// <summary>
        /// Last Enter Tick
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long LastEnterTick { [System.ComponentModel.DescriptionAttribute("The tick when the state was entered (transitioned into) the last time.")] get; }

        /// <summary>
        /// Last Enter Tick (Double)
        /// </summary>
        double LastEnterTickDouble { [System.ComponentModel.DescriptionAttribute("The tick when the state was entered (transitioned into) the last time. As double-precision floating point number.")] get; }

        /// <summary>
        /// Last Enter Time
        /// </summary>
        System.DateTime LastEnterTime { [System.ComponentModel.DescriptionAttribute("The time when the state was entered (transitioned into) the last time; minimum DateTime if never entered. In UTC.")] get; }

        /// <summary>
        /// Last Enter Time (Local)
        /// </summary>
        System.DateTime LastEnterTimeLocal { [System.ComponentModel.DescriptionAttribute("The time when the state was entered (transitioned into) the last time; minimum DateTime if never entered. In local time.")] get; }

        /// <summary>
        /// Leave Count
        /// </summary>
        int LeaveCount { [System.ComponentModel.DescriptionAttribute("Number of times the state has been left (transition from).")] get; }

        /// <summary>
        /// Maximum Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long MaximumDuration { [System.ComponentModel.DescriptionAttribute("The maximum duration this state has been active (excluding the current active state); 0 if no completed active state. In milliseconds.")] get; }

        /// <summary>
        /// Maximum Duration (Double)
        /// </summary>
        double MaximumDurationDouble { [System.ComponentModel.DescriptionAttribute("The maximum duration this state has been active (excluding the current active state); 0 if no completed active state. In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Maximum Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan MaximumTimeSpan { [System.ComponentModel.DescriptionAttribute("The maximum time span this state has been active (excluding the current active state); zero if no completed active state.")] get; }

        /// <summary>
        /// Minimum Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long MinimumDuration { [System.ComponentModel.DescriptionAttribute("The minimum duration this state has been active (excluding the current active state); -1 if no completed active state. In milliseconds.")] get; }

        /// <summary>
        /// Minimum Duration (Double)
        /// </summary>
        double MinimumDurationDouble { [System.ComponentModel.DescriptionAttribute("The minimum duration this state has been active (excluding the current active state); -1 if no completed active state. In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Minimum Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan MinimumTimeSpan { [System.ComponentModel.DescriptionAttribute("The minimum time span this state has been active (excluding the current active state); Timeout.InfiniteTimeSpan if no completed active state.")] get; }

        /// <summary>
        /// Running Accumulated Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long RunningAccumulatedDuration { [System.ComponentModel.DescriptionAttribute("The running accumulated duration this state has been active (including the current active state). In milliseconds.")] get; }

        /// <summary>
        /// Running Accumulated Duration (Double)
        /// </summary>
        double RunningAccumulatedDurationDouble { [System.ComponentModel.DescriptionAttribute("The running accumulated duration this state has been active (including the current active state). In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Running Accumulated Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan RunningAccumulatedTimeSpan { [System.ComponentModel.DescriptionAttribute("The running accumulated time span this state has been active (including the current active state).")] get; }

        /// <summary>
        /// Running Average Duration
        /// </summary>
        double RunningAverageDuration { [System.ComponentModel.DescriptionAttribute("The running average duration this state has been active (including the current active state). In milliseconds.")] get; }

        /// <summary>
        /// Running Average TimeSpan
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan RunningAverageTimeSpan { [System.ComponentModel.DescriptionAttribute("The running average time span this state has been active (including the current active state).")] get; }

        /// <summary>
        /// Running Maximum Duration
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        long RunningMaximumDuration { [System.ComponentModel.DescriptionAttribute("The running maximum duration this state has been active (including the current active state). In milliseconds.")] get; }

        /// <summary>
        /// Running Maximum Duration (Double)
        /// </summary>
        double RunningMaximumDurationDouble { [System.ComponentModel.DescriptionAttribute("The running maximum duration this state has been active (including the current active state). In milliseconds, as double-precision floating point number.")] get; }

        /// <summary>
        /// Running Maximum Time Span
        /// </summary>
        [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
        System.TimeSpan RunningMaximumTimeSpan { [System.ComponentModel.DescriptionAttribute("The running maximum time span this state has been active (including the current active state).")] get; }

        #endregion
    }
#pragma warning restore 1591
}
