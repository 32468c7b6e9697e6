/*
 * Keeps timing statistics for one state of an automaton: how often the state was entered and left,
 * when this happened, and how long each visit lasted. Code inside the assembly drives it with the
 * internal Enter, SetCurrent and Leave calls. Enter opens a visit and records its start.
 * SetCurrent moves the current tick and time forward while the visit lasts. Leave closes the visit
 * and folds its length into the last-cycle, minimum, maximum and accumulated figures. Eighteen
 * stored values with private setters hold all state, using -1 for unset ticks and durations and
 * MinValueUtc for unset times; every other public property is computed from them on each read, and
 * the same eighteen values are copied, compared, and written out and read back by both binary
 * serialization and XML.
 */
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Contains statistics for a state automaton.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.ComponentModel.Description("Contains statistics for a state automaton.")]
    [System.CLSCompliant(true)]
    [System.ComponentModel.DisplayName("Automaton State Statistics")]
    [System.Runtime.InteropServices.Guid("68D5A89E-EB17-4697-931A-BC63E7C3F061")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(BriviNex.BaseLib.Algorithms.ComTypes._AutomatonStateStatistics))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public sealed class AutomatonStateStatistics : BriviNex.BaseLib.Info,
      BriviNex.BaseLib.Algorithms.ComTypes._AutomatonStateStatistics
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AutomatonStateStatistics()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="automatonStateStatistics">Object to copy data from.</param>
        public AutomatonStateStatistics([JetBrains.Annotations.NotNull] AutomatonStateStatistics automatonStateStatistics)
        {
            // The source is checked for null before any of its properties is read.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(automatonStateStatistics, nameof(automatonStateStatistics));

            // Every stored value goes through its private setter, so each of the six DateTime
            // values passes through the same UTC conversion it got on first assignment. All
            // eighteen stored members are value types, so the new instance shares no state with
            // the source, which is what lets Clone call this constructor for a deep copy. Computed
            // properties are not copied because they are derived again on each read.
            this.AccumulatedDuration = automatonStateStatistics.AccumulatedDuration;
            this.CurrentActiveEnterTick = automatonStateStatistics.CurrentActiveEnterTick;
            this.CurrentActiveEnterTime = automatonStateStatistics.CurrentActiveEnterTime;
            this.CurrentActiveTick = automatonStateStatistics.CurrentActiveTick;
            this.CurrentActiveTime = automatonStateStatistics.CurrentActiveTime;
            // EnterCount and LeaveCount together decide IsActive, so both must be copied for the
            // copy to report the same active status, the same current duration and the same
            // running figures as the source.
            this.EnterCount = automatonStateStatistics.EnterCount;
            this.FirstEnterTick = automatonStateStatistics.FirstEnterTick;
            this.FirstEnterTime = automatonStateStatistics.FirstEnterTime;
            this.LastCycleDuration = automatonStateStatistics.LastCycleDuration;
            this.LastCycleEnterTick = automatonStateStatistics.LastCycleEnterTick;
            this.LastCycleEnterTime = automatonStateStatistics.LastCycleEnterTime;
            this.LastCycleLeaveTick = automatonStateStatistics.LastCycleLeaveTick;
            this.LastCycleLeaveTime = automatonStateStatistics.LastCycleLeaveTime;
            this.LastEnterTick = automatonStateStatistics.LastEnterTick;
            this.LastEnterTime = automatonStateStatistics.LastEnterTime;
            this.LeaveCount = automatonStateStatistics.LeaveCount;
            this.MaximumDuration = automatonStateStatistics.MaximumDuration;
            this.MinimumDuration = automatonStateStatistics.MinimumDuration;
        }

        /// <summary>
        /// For internal use only: When the object is deserialized, read all fields for which the setter is private.
        /// </summary>
        private AutomatonStateStatistics([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
          : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(info, nameof(info)), context)
        {

            // Field initializers have already run when this body starts, and every stored value is
            // then overwritten. The key strings must match the names GetObjectData adds exactly,
            // because SerializationInfo looks values up by name and throws SerializationException
            // for a name it does not hold. The null check on info happens inside the
            // base-constructor argument, so a null info never reaches the base constructor.
            AccumulatedDuration = info.GetInt64("AccumulatedDuration");

            CurrentActiveTick = info.GetInt64("CurrentActiveTick");
            // DateTime entries come back through the GetObject<T> extension from the imported
            // serialization extensions namespace, and each result then passes through the property
            // setter's UTC conversion like any other assignment.
            CurrentActiveTime = info.GetObject<System.DateTime>("CurrentActiveTime");

            CurrentActiveEnterTick = info.GetInt64("CurrentActiveEnterTick");
            CurrentActiveEnterTime = info.GetObject<System.DateTime>("CurrentActiveEnterTime");

            // The two counters are stored as Int32 and read with GetInt32 to match the int values
            // GetObjectData adds; ticks and durations are all Int64.
            EnterCount = info.GetInt32("EnterCount");

            FirstEnterTick = info.GetInt64("FirstEnterTick");
            FirstEnterTime = info.GetObject<System.DateTime>("FirstEnterTime");

            LastCycleDuration = info.GetInt64("LastCycleDuration");

            LastCycleEnterTick = info.GetInt64("LastCycleEnterTick");
            LastCycleEnterTime = info.GetObject<System.DateTime>("LastCycleEnterTime");

            LastCycleLeaveTick = info.GetInt64("LastCycleLeaveTick");
            LastCycleLeaveTime = info.GetObject<System.DateTime>("LastCycleLeaveTime");

            LastEnterTick = info.GetInt64("LastEnterTick");
            LastEnterTime = info.GetObject<System.DateTime>("LastEnterTime");
            LeaveCount = info.GetInt32("LeaveCount");
            MaximumDuration = info.GetInt64("MaximumDuration");
            MinimumDuration = info.GetInt64("MinimumDuration");
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==
          ([JetBrains.Annotations.CanBeNull] AutomatonStateStatistics left, [JetBrains.Annotations.CanBeNull] AutomatonStateStatistics right)
        {
            // The static object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the overridden Equals(object), so this operator
            // compares all stored values rather than references.
            return object.Equals(left, right);
        }


        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=
          ([JetBrains.Annotations.CanBeNull] AutomatonStateStatistics left, [JetBrains.Annotations.CanBeNull] AutomatonStateStatistics right)
        {
            // Written as the exact negation of the same call, so == and != never disagree,
            // including when either operand is null.
            return !object.Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The accumulated duration this state has been active (excluding the current active state). In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 11, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Accumulated Duration")]
        [System.ComponentModel.Description("The accumulated duration this state has been active (excluding the current active state). In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Accumulated Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long AccumulatedDuration
        {
            // Grows only inside the private Leave, by the length of each visit as it closes, and
            // never shrinks. A visit still in progress is not included until it is left. Example:
            // completed visits of 250 and 500 ms give 750.
            [JetBrains.Annotations.Pure]
            get
            {
                return this._accumulatedDuration;
            }
            private set
            {
                this._accumulatedDuration = value;
            }
        }


        /// <summary>
        /// The accumulated duration this state has been active (excluding the current active state). In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 11, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Accumulated Duration Double")]
        [System.ComponentModel.Description("The accumulated duration this state has been active (excluding the current active state). In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Accumulated Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double AccumulatedDurationDouble
        {
            // The long is widened to double implicitly. Values up to 2^53 ms, about 285,000 years,
            // convert exactly.
            get
            {
                return this.AccumulatedDuration;
            }
        }


        /// <summary>
        /// The accumulated time span this state has been active (excluding the current active state).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19)]
        [System.ComponentModel.DisplayName("Accumulated Time Span")]
        [System.ComponentModel.Description("The accumulated time span this state has been active (excluding the current active state).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Accumulated Time Span", AutoGenerateField = true, Order = 12)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan AccumulatedTimeSpan
        {
            get
            {
                // TimeSpan.FromMilliseconds takes a double, so the long total is widened first.
                // The result is zero before the first Leave, and
                // ShouldSerializeAccumulatedTimeSpan treats that zero span as its default.
                return System.TimeSpan.FromMilliseconds(this.AccumulatedDuration);
            }
        }


        /// <summary>
        /// The average duration this state has been active (excluding the current active state). In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue(-1.0)]
        [System.ComponentModel.DisplayName("Average Duration")]
        [System.ComponentModel.Description("The average duration this state has been active (excluding the current active state). In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Average Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double AverageDuration
        {
            get
            {
                // Divides the completed-visit total by LeaveCount, the number of visits closed so
                // far, in floating point so fractions survive. Example: 750 ms over 2 leaves gives
                // 375.0, and 1000 ms over 3 gives about 333.33. With no completed visit the
                // divisor is zero; dividing doubles would give NaN or infinity, so -1.0 is
                // returned as a no-data marker instead.
                return this.LeaveCount != 0
                  ? (double)(this.AccumulatedDuration) / (double)(this.LeaveCount)
                  : -1.0;
            }
        }


        /// <summary>
        /// The average time span this state has been active (excluding the current active state).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19)]
        [System.ComponentModel.DisplayName("Average Time Span")]
        [System.ComponentModel.Description("The average time span this state has been active (excluding the current active state).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Average Time Span", AutoGenerateField = true, Order = 13)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan AverageTimeSpan
        {
            get
            {
                // Converts AverageDuration directly, so the -1.0 no-data marker becomes a span of
                // minus one millisecond, the same value as Timeout.InfiniteTimeSpan, rather than
                // zero.
                return System.TimeSpan.FromMilliseconds(this.AverageDuration);
            }
        }


        /// <summary>
        /// The duration of the current active state; zero if not active. In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Current Active Duration")]
        [System.ComponentModel.Description("The duration of the current active state; zero if not active. In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long CurrentActiveDuration
        {
            get
            {
                // Measures from the enter tick fixed by Enter to the tick last passed to
                // SetCurrent. Nothing here reads a clock, so the value stays the same until
                // SetCurrent or Leave runs again. Example: entered at tick 1000, then
                // SetCurrent(1180), gives 180. When IsActive is false the guard returns 0 without
                // looking at the current ticks, which hold -1 before the first Enter and after
                // each Leave.
                return this.IsActive
                  ? this.CurrentActiveTick - this.CurrentActiveEnterTick
                  : 0;
            }
        }


        /// <summary>
        /// The duration of the current active state; zero if not active. In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Current Active Duration Double")]
        [System.ComponentModel.Description("The duration of the current active state; zero if not active. In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        public double CurrentActiveDurationDouble
        {
            get
            {
                // Widens CurrentActiveDuration to double, so it is 0.0 whenever the state is
                // inactive.
                return this.CurrentActiveDuration;
            }
        }


        /// <summary>
        /// The current tick; -1 if not active.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Current Active Tick")]
        [System.ComponentModel.Description("The current tick; -1 if not active.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Tick", AutoGenerateField = false, Order = 0)]
        public long CurrentActiveTick
        {
            // Written by SetCurrent, which Enter and the tick-taking Leave both call first. The
            // private Leave copies it into LastCycleLeaveTick and then resets it to -1.
            [JetBrains.Annotations.Pure]
            get
            {
                return this._currentActiveTick;
            }
            private set
            {
                this._currentActiveTick = value;
            }
        }


        /// <summary>
        /// The current tick; -1 if not active. As double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Current Active Tick Double")]
        [System.ComponentModel.Description("The current tick; -1 if not active. As double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Tick Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double CurrentActiveTickDouble
        {
            get
            {
                // The -1 kept while inactive comes through as -1.0; no other conversion is
                // applied.
                return this.CurrentActiveTick;
            }
        }


        /// <summary>
        /// The current time; minimum DateTime value if not active. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Current Active Time")]
        [System.ComponentModel.Description("The current time; minimum DateTime value if not active. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Time", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime CurrentActiveTime
        {
            // Set together with CurrentActiveTick in SetCurrent from the same call's arguments,
            // and cleared to MinValueUtc in the private Leave, so the tick and the time describe
            // the same moment. The setter routes every assigned value through
            // ToUniversalTimePreservingLimits, whichever path assigns it: SetCurrent, the copy
            // constructor, binary deserialization or ReadXmlElement.
            [JetBrains.Annotations.Pure]
            get
            {
                return this._currentActiveTime;
            }
            private set
            {
                this._currentActiveTime =
                  BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToUniversalTimePreservingLimits(value);
            }
        }


        /// <summary>
        /// The current time; minimum DateTime value if not active. In local time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Current Active Time Local")]
        [System.ComponentModel.Description("The current time; minimum DateTime value if not active. In local time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Time Local", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime CurrentActiveTimeLocal
        {
            get
            {
                // Recomputed from the stored UTC value on every read. No local value is stored or
                // serialized, only the UTC one.
                return BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToLocalTimePreservingLimits(this.CurrentActiveTime);
            }
        }


        /// <summary>
        /// The time span of the current active state; zero if not active. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19)]
        [System.ComponentModel.DisplayName("Current Active Time Span")]
        [System.ComponentModel.Description("The time span of the current active state; zero if not active. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Time Span", AutoGenerateField = true, Order = 11)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan CurrentActiveTimeSpan
        {
            get
            {
                // Zero whenever the state is inactive, because CurrentActiveDuration is 0 then;
                // ShouldSerializeCurrentActiveTimeSpan tests for exactly that zero span.
                return System.TimeSpan.FromMilliseconds(this.CurrentActiveDuration);
            }
        }


        /// <summary>
        /// The tick when the state has currently become active; -1 if not active.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Current Active Enter Tick")]
        [System.ComponentModel.Description("The tick when the state has currently become active; -1 if not active.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Enter Tick", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long CurrentActiveEnterTick
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Set only by Enter, to the tick passed in. While a visit is open, its difference
                // from CurrentActiveTick is the visit's length so far. The private Leave copies it
                // into LastCycleEnterTick before resetting it to -1.
                return this._currentActiveEnterTick;
            }
            private set
            {
                this._currentActiveEnterTick = value;
            }
        }


        /// <summary>
        /// The tick when the state has currently become active; -1 if not active. As double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Current Active Enter Tick Double")]
        [System.ComponentModel.Description("The tick when the state has currently become active; -1 if not active. As double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Enter Tick Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double CurrentActiveEnterTickDouble
        {
            get
            {
                // The -1 marker for an inactive state comes through as -1.0.
                return this.CurrentActiveEnterTick;
            }
        }


        /// <summary>
        /// The time when the state has currently become active; minimum DateTime value if not active. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Current Active Enter Time")]
        [System.ComponentModel.Description("The time when the state has currently become active; minimum DateTime value if not active. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Enter Time", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime CurrentActiveEnterTime
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Enter assigns this from its raw dateTime argument, so it goes only through the
                // setter's conversion. CurrentActiveTime, by contrast, first receives
                // dateTime.ToUniversalTime() in SetCurrent and is then converted by its setter.
                return this._currentActiveEnterTime;
            }
            private set
            {
                this._currentActiveEnterTime =
                  BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToUniversalTimePreservingLimits(value);
            }
        }


        /// <summary>
        /// The time when the state has currently become active; minimum DateTime value if not active. In local time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Current Active Enter Time Local")]
        [System.ComponentModel.Description("The time when the state has currently become active; minimum DateTime value if not active. In local time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Current Active Enter Time Local", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime CurrentActiveEnterTimeLocal
        {
            get
            {
                // Derived on read from the stored UTC enter time; MinValueUtc while inactive maps
                // to the local form that ShouldSerializeCurrentActiveEnterTimeLocal compares with
                // MinValueLocal.
                return BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToLocalTimePreservingLimits(this.CurrentActiveEnterTime);
            }
        }


        /// <summary>
        /// Number of times the state has been entered (transitioned into).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 6)]
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.DisplayName("Enter Count")]
        [System.ComponentModel.Description("Number of times the state has been entered (transitioned into).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Enter Count", AutoGenerateField = true, Order = 1)]
        public int EnterCount
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Raised by one in each Enter and never lowered. Compared with LeaveCount it
                // defines IsActive, RunningAverageDuration divides by it, and GetHashCode mixes it
                // in. It is an int, so what happens past 2,147,483,647 entries depends on whether
                // the build uses checked arithmetic.
                return this._enterCount;
            }
            private set
            {
                this._enterCount = value;
            }
        }


        /// <summary>
        /// The tick when the state was entered (transitioned into) the first time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("First Enter Tick")]
        [System.ComponentModel.Description("The tick when the state was entered (transitioned into) the first time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "First Enter Tick", AutoGenerateField = false, Order = 0)]
        public long FirstEnterTick
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Stays -1 until the first Enter, which copies CurrentActiveTick into it after
                // SetCurrent has run. Enter tests for -1 to recognise a state that has never been
                // entered, so if a caller passes -1 as the tick, the value still reads as unset
                // and the next Enter writes it again.
                return this._firstEnterTick;
            }
            private set
            {
                this._firstEnterTick = value;
            }
        }


        /// <summary>
        /// The tick when the state was entered (transitioned into) the first time. As double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("First Enter Tick Double")]
        [System.ComponentModel.Description("The tick when the state was entered (transitioned into) the first time. As double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "First Enter Tick Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double FirstEnterTickDouble
        {
            get
            {
                // -1 before the first Enter comes through as -1.0.
                return this.FirstEnterTick;
            }
        }


        /// <summary>
        /// The time when the state was entered (transitioned into) the first time; minimum DateTime if never entered. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("First Enter Time")]
        [System.ComponentModel.Description("The time when the state was entered (transitioned into) the first time; minimum DateTime if never entered. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "First Enter Time", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime FirstEnterTime
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Copied from CurrentActiveTime in the same Enter step as FirstEnterTick, so it
                // holds the value already converted in SetCurrent. Neither Enter nor Leave changes
                // it after that first visit.
                return this._firstEnterTime;
            }
            private set
            {
                this._firstEnterTime =
                  BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToUniversalTimePreservingLimits(value);
            }
        }


        /// <summary>
        /// The time when the state was entered (transitioned into) the first time; minimum DateTime if never entered. In local time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12)]
        [System.ComponentModel.DisplayName("First Enter Time Local")]
        [System.ComponentModel.Description("The time when the state was entered (transitioned into) the first time; minimum DateTime if never entered. In local time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "First Enter Time Local", AutoGenerateField = true, Order = 4)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime FirstEnterTimeLocal
        {
            get
            {
                // Derived on read from the stored UTC first-enter time; nothing local is kept.
                return BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToLocalTimePreservingLimits(this.FirstEnterTime);
            }
        }


        /// <summary>
        /// Determines whether the state is currently active (transitioned into but not yet transitioned from).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 6, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.DisplayName("Is Active")]
        [System.ComponentModel.Description("Determines whether the state is currently active (transitioned into but not yet transitioned from).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Is Active", AutoGenerateField = false, Order = 0)]
        public bool IsActive
        {
            get
            {
                // Computed from the two counters, not stored: more Enter calls than Leave calls
                // means a visit is open. Example: after Enter, Leave and Enter the counts are 2
                // and 1, so it is true; after one more Leave they are 2 and 2, so it is false.
                // CurrentActiveDuration, and through it every running figure, depends on this
                // test.
                return this.EnterCount > this.LeaveCount;
            }
        }


        /// <summary>
        /// The duration of the last active state (excluding the current active state); -1 if no completed active state. In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Cycle Duration")]
        [System.ComponentModel.Description("The duration of the last active state (excluding the current active state); -1 if no completed active state. In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long LastCycleDuration
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Set only in the private Leave, to the length of the visit just closed, and -1
                // until the first Leave. From that value Leave also updates MinimumDuration,
                // MaximumDuration and AccumulatedDuration.
                return this._lastCycleDuration;
            }
            private set
            {
                this._lastCycleDuration = value;
            }
        }


        /// <summary>
        /// The duration of the last active state (excluding the current active state); -1 if no completed active state. In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Cycle Duration Double")]
        [System.ComponentModel.Description("The duration of the last active state (excluding the current active state); -1 if no completed active state. In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double LastCycleDurationDouble
        {
            get
            {
                // The -1 held before any completed visit comes through as -1.0.
                return this.LastCycleDuration;
            }
        }


        /// <summary>
        /// The tick when the state was entered (transitioned into) the last time (excluding the current active state); -1 if no completed active state.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Cycle Enter Tick")]
        [System.ComponentModel.Description("The tick when the state was entered (transitioned into) the last time (excluding the current active state); -1 if no completed active state.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Enter Tick", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long LastCycleEnterTick
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Copied from CurrentActiveEnterTick in the private Leave, so it changes only when
                // a visit closes. During an open visit it still describes the previous visit,
                // while LastEnterTick already holds the current visit's start.
                return this._lastCycleEnterTick;
            }
            private set
            {
                this._lastCycleEnterTick = value;
            }
        }


        /// <summary>
        /// The tick when the state was entered (transitioned into) the last time (excluding the current active state); -1 if no completed active state. As double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Cycle Enter Tick Double")]
        [System.ComponentModel.Description("The tick when the state was entered (transitioned into) the last time (excluding the current active state); -1 if no completed active state. As double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Enter Tick Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double LastCycleEnterTickDouble
        {
            get
            {
                // -1 before the first completed visit comes through as -1.0.
                return this.LastCycleEnterTick;
            }
        }


        /// <summary>
        /// The time when the state was entered (transitioned into) the last time (excluding the current active state); minimum DateTime value if no completed active state. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Last Cycle Enter Time")]
        [System.ComponentModel.Description("The time when the state was entered (transitioned into) the last time (excluding the current active state); minimum DateTime value if no completed active state. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Enter Time", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime LastCycleEnterTime
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Copied with LastCycleEnterTick from the current enter time when a visit closes.
                // The value was converted when first stored and goes through the setter's
                // conversion again here.
                return this._lastCycleEnterTime;
            }
            private set
            {
                this._lastCycleEnterTime =
                  BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToUniversalTimePreservingLimits(value);
            }
        }


        /// <summary>
        /// The time when the state was entered (transitioned into) the last time (excluding the current active state); minimum DateTime value if no completed active state. In local time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12)]
        [System.ComponentModel.DisplayName("Last Cycle Enter Time Local")]
        [System.ComponentModel.Description("The time when the state was entered (transitioned into) the last time (excluding the current active state); minimum DateTime value if no completed active state. In local time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Enter Time Local", AutoGenerateField = true, Order = 5)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime LastCycleEnterTimeLocal
        {
            get
            {
                // Derived on read from the stored UTC value; MinValueUtc before the first
                // completed visit maps to the local form that its ShouldSerialize method compares
                // with MinValueLocal.
                return BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToLocalTimePreservingLimits(this.LastCycleEnterTime);
            }
        }


        /// <summary>
        /// The tick when the state was left (transitioned from) the last time; -1 if never transitioned from.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Cycle Leave Tick")]
        [System.ComponentModel.Description("The tick when the state was left (transitioned from) the last time; -1 if never transitioned from.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Leave Tick", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long LastCycleLeaveTick
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Copied from CurrentActiveTick in the private Leave, just after the tick-taking
                // Leave has set that tick through SetCurrent, so it equals the tick passed to
                // Leave. For a Leave made while a visit is open, this value minus
                // LastCycleEnterTick equals LastCycleDuration.
                return this._lastCycleLeaveTick;
            }
            private set
            {
                this._lastCycleLeaveTick = value;
            }
        }


        /// <summary>
        /// The tick when the state was left (transitioned from) the last time; -1 if never transitioned from. As double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Cycle Leave Tick Double")]
        [System.ComponentModel.Description("The tick when the state was left (transitioned from) the last time; -1 if never transitioned from. As double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Leave Tick Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double LastCycleLeaveTickDouble
        {
            get
            {
                // The -1 held before the first Leave comes through as -1.0.
                return this.LastCycleLeaveTick;
            }
        }


        /// <summary>
        /// The time when the state was left (transitioned from) the last time; minimum DateTime if never transitioned from. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Last Cycle Leave Time")]
        [System.ComponentModel.Description("The time when the state was left (transitioned from) the last time; minimum DateTime if never transitioned from. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Leave Time", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime LastCycleLeaveTime
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Copied from CurrentActiveTime in the private Leave, so it is the leave time in
                // the form SetCurrent stored it.
                return this._lastCycleLeaveTime;
            }
            private set
            {
                this._lastCycleLeaveTime =
                  BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToUniversalTimePreservingLimits(value);
            }
        }


        /// <summary>
        /// The time when the state was left (transitioned from) the last time; minimum DateTime if never transitioned from. In local time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12)]
        [System.ComponentModel.DisplayName("Last Cycle Leave Time Local")]
        [System.ComponentModel.Description("The time when the state was left (transitioned from) the last time; minimum DateTime if never transitioned from. In local time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Leave Time Local", AutoGenerateField = true, Order = 6)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime LastCycleLeaveTimeLocal
        {
            get
            {
                // Derived on read from the stored UTC leave time.
                return BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToLocalTimePreservingLimits(this.LastCycleLeaveTime);
            }
        }


        /// <summary>
        /// The time span of the last active state (excluding the current active state). Timeout.InfiniteTimeSpan if no completed active state.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19)]
        [System.ComponentModel.DisplayName("Last Cycle Time Span")]
        [System.ComponentModel.Description("The time span of the last active state (excluding the current active state). Timeout.InfiniteTimeSpan if no completed active state.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Cycle Time Span", AutoGenerateField = true, Order = 7)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan LastCycleTimeSpan
        {
            get
            {
                // The -1 marker in LastCycleDuration converts to a span of minus one millisecond,
                // which equals Timeout.InfiniteTimeSpan; ShouldSerializeLastCycleTimeSpan compares
                // against exactly that value.
                return System.TimeSpan.FromMilliseconds(this.LastCycleDuration);
            }
        }


        /// <summary>
        /// The tick when the state was entered (transitioned into) the last time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Enter Tick")]
        [System.ComponentModel.Description("The tick when the state was entered (transitioned into) the last time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Enter Tick", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long LastEnterTick
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Overwritten by every Enter with the tick passed in. Unlike
                // CurrentActiveEnterTick, Leave does not reset it, so it keeps the latest start
                // after the visit closes. GetHashCode mixes it in.
                return this._lastEnterTick;
            }
            private set
            {
                this._lastEnterTick = value;
            }
        }


        /// <summary>
        /// The tick when the state was entered (transitioned into) the last time. As double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Last Enter Tick Double")]
        [System.ComponentModel.Description("The tick when the state was entered (transitioned into) the last time. As double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Enter Tick Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double LastEnterTickDouble
        {
            get
            {
                // -1 before the first Enter comes through as -1.0.
                return this.LastEnterTick;
            }
        }


        /// <summary>
        /// The time when the state was entered (transitioned into) the last time; minimum DateTime if never entered. In UTC.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Last Enter Time")]
        [System.ComponentModel.Description("The time when the state was entered (transitioned into) the last time; minimum DateTime if never entered. In UTC.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Enter Time", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime LastEnterTime
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Set from the raw dateTime argument in Enter, like CurrentActiveEnterTime, and
                // kept when the visit closes.
                return this._lastEnterTime;
            }
            private set
            {
                this._lastEnterTime =
                  BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToUniversalTimePreservingLimits(value);
            }
        }


        /// <summary>
        /// The time when the state was entered (transitioned into) the last time; minimum DateTime if never entered. In local time.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 12)]
        [System.ComponentModel.DisplayName("Last Enter Time Local")]
        [System.ComponentModel.Description("The time when the state was entered (transitioned into) the last time; minimum DateTime if never entered. In local time.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Last Enter Time Local", AutoGenerateField = true, Order = 10)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:HH:mm:ss.fff}")]
        public System.DateTime LastEnterTimeLocal
        {
            get
            {
                // Derived on read from the stored UTC value.
                return BriviNex.BaseLib.Extensions.Internal.DateTimeExtension.ToLocalTimePreservingLimits(this.LastEnterTime);
            }
        }


        /// <summary>
        /// Number of times the state has been left (transition from).
        /// </summary>
        [System.ComponentModel.DisplayName("Leave Count")]
        [System.ComponentModel.Description("Number of times the state has been left (transition from).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Leave Count", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DefaultValue(0)]
        public int LeaveCount
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Raised by one in each private Leave, after the closed cycle's values have been
                // taken. AverageDuration divides by it, and IsActive compares it with EnterCount.
                return this._leaveCount;
            }
            private set
            {
                this._leaveCount = value;
            }
        }


        /// <summary>
        /// The maximum duration this state has been active (excluding the current active state); 0 if no completed active state. In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Maximum Duration")]
        [System.ComponentModel.Description("The maximum duration this state has been active (excluding the current active state); 0 if no completed active state. In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Maximum Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long MaximumDuration
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Starts at 0 and can only grow, through Math.Max in the private Leave. Any
                // completed visit that lasts at least 0 ms replaces the start value once it is
                // longer: a first visit of 120 ms sets it to 120, and a later one of 90 ms leaves
                // it at 120.
                return this._maximumDuration;
            }
            private set
            {
                this._maximumDuration = value;
            }
        }


        /// <summary>
        /// The maximum duration this state has been active (excluding the current active state); 0 if no completed active state. In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Maximum Duration Double")]
        [System.ComponentModel.Description("The maximum duration this state has been active (excluding the current active state); 0 if no completed active state. In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Maximum Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double MaximumDurationDouble
        {
            get
            {
                // Widened to double; 0.0 before any completed visit.
                return this.MaximumDuration;
            }
        }


        /// <summary>
        /// The maximum time span this state has been active (excluding the current active state); zero if no completed active state.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19)]
        [System.ComponentModel.DisplayName("Maximum Time Span")]
        [System.ComponentModel.Description("The maximum time span this state has been active (excluding the current active state); zero if no completed active state.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Maximum Time Span", AutoGenerateField = true, Order = 13)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan MaximumTimeSpan
        {
            get
            {
                // A zero span before any completed visit, which is the value
                // ShouldSerializeMaximumTimeSpan treats as its default.
                return System.TimeSpan.FromMilliseconds(this.MaximumDuration);
            }
        }


        /// <summary>
        /// The minimum duration this state has been active (excluding the current active state); -1 if no completed active state. In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Minimum Duration")]
        [System.ComponentModel.Description("The minimum duration this state has been active (excluding the current active state); -1 if no completed active state. In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Minimum Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long MinimumDuration
        {
            [JetBrains.Annotations.Pure]
            get
            {
                // Starts at -1 instead of 0, because Math.Min against 0 would keep it at 0 for
                // good. The private Leave replaces the -1 with the first cycle length and from
                // then on keeps the smaller value. Example: cycles of 300, 120 and 450 ms move it
                // from -1 to 300, then 120, and it stays at 120.
                return this._minimumDuration;
            }
            private set
            {
                this._minimumDuration = value;
            }
        }


        /// <summary>
        /// The minimum duration this state has been active (excluding the current active state); -1 if no completed active state. In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)-1)]
        [System.ComponentModel.DisplayName("Minimum Duration Double")]
        [System.ComponentModel.Description("The minimum duration this state has been active (excluding the current active state); -1 if no completed active state. In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Minimum Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double MinimumDurationDouble
        {
            get
            {
                // The -1 held before any completed visit comes through as -1.0.
                return this.MinimumDuration;
            }
        }


        /// <summary>
        /// The minimum time span this state has been active (excluding the current active state); Timeout.InfiniteTimeSpan if no completed active state.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19)]
        [System.ComponentModel.DisplayName("Minimum Time Span")]
        [System.ComponentModel.Description("The minimum time span this state has been active (excluding the current active state); Timeout.InfiniteTimeSpan if no completed active state.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Minimum Time Span", AutoGenerateField = true, Order = 12)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan MinimumTimeSpan
        {
            get
            {
                // -1 converts to a span of minus one millisecond, which equals
                // Timeout.InfiniteTimeSpan, the value ShouldSerializeMinimumTimeSpan tests for.
                return System.TimeSpan.FromMilliseconds(this.MinimumDuration);
            }
        }


        /// <summary>
        /// The running accumulated duration this state has been active (including the current active state). In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 11, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Running Accumulated Duration")]
        [System.ComponentModel.Description("The running accumulated duration this state has been active (including the current active state). In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Accumulated Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long RunningAccumulatedDuration
        {
            get
            {
                // Adds the open visit's length, as of the last SetCurrent, to the completed total.
                // Example: 750 ms completed plus an open visit entered at tick 1000 with a current
                // tick of 1180 gives 930. When inactive it equals AccumulatedDuration, because
                // CurrentActiveDuration is 0.
                return this.AccumulatedDuration + this.CurrentActiveDuration;
            }
        }


        /// <summary>
        /// The running accumulated duration this state has been active (including the current active state). In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 11, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Running Accumulated Duration Double")]
        [System.ComponentModel.Description("The running accumulated duration this state has been active (including the current active state). In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Accumulated Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double RunningAccumulatedDurationDouble
        {
            get
            {
                // Widened to double from the long sum.
                return this.RunningAccumulatedDuration;
            }
        }


        /// <summary>
        /// The running accumulated time span this state has been active (including the current active state).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Running Accumulated Time Span")]
        [System.ComponentModel.Description("The running accumulated time span this state has been active (including the current active state).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Accumulated TimeSpan", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan RunningAccumulatedTimeSpan
        {
            get
            {
                // Built from the long sum; zero before any time has been counted, which is what
                // its ShouldSerialize method tests for.
                return System.TimeSpan.FromMilliseconds(this.RunningAccumulatedDuration);
            }
        }


        /// <summary>
        /// The running average duration this state has been active (including the current active state). In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue(-1.0)]
        [System.ComponentModel.DisplayName("Running Average Duration")]
        [System.ComponentModel.Description("The running average duration this state has been active (including the current active state). In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Average Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double RunningAverageDuration
        {
            get
            {
                // Divides by EnterCount rather than LeaveCount, because the open visit is counted
                // in the sum above and so must also be counted in the divisor. Example: 750 ms
                // over 3 completed visits plus an open visit at 50 ms gives 800 / 4 = 200.0. Once
                // every Enter has been matched by a Leave the two counts are equal, and the result
                // matches AverageDuration. Before any Enter it returns -1.0.
                return this.EnterCount != 0
                  ? (double)(this.RunningAccumulatedDuration) / (double)(this.EnterCount)
                  : -1.0;
            }
        }


        /// <summary>
        /// The running average time span this state has been active (including the current active state).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Running Average Time Span")]
        [System.ComponentModel.Description("The running average time span this state has been active (including the current active state).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Average Time Span", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan RunningAverageTimeSpan
        {
            get
            {
                // The -1.0 no-data value becomes a span of minus one millisecond, the value
                // ShouldSerializeRunningAverageTimeSpan compares against as
                // Timeout.InfiniteTimeSpan.
                return System.TimeSpan.FromMilliseconds(this.RunningAverageDuration);
            }
        }


        /// <summary>
        /// The running maximum duration this state has been active (including the current active state). In milliseconds.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Running Maximum Duration")]
        [System.ComponentModel.Description("The running maximum duration this state has been active (including the current active state). In milliseconds.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Maximum Duration", AutoGenerateField = false, Order = 0)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public long RunningMaximumDuration
        {
            get
            {
                // Takes the larger of the open visit so far and the longest completed visit, so a
                // visit that is already longer than any earlier one shows up before it ends.
                // Example: with MaximumDuration 400 and an open visit at 520 the result is 520.
                // When inactive the current part is 0, so the result equals MaximumDuration
                // whenever that is not negative.
                return System.Math.Max(this.CurrentActiveDuration, this.MaximumDuration);
            }
        }


        /// <summary>
        /// The running maximum duration this state has been active (including the current active state). In milliseconds, as double-precision floating point number.
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 10, RefinementRank = 100)]
        [System.ComponentModel.DefaultValue((long)0)]
        [System.ComponentModel.DisplayName("Running Maximum Duration Double")]
        [System.ComponentModel.Description("The running maximum duration this state has been active (including the current active state). In milliseconds, as double-precision floating point number.")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Maximum Duration Double", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Browsable(false)]
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.UnitOfMeasure("ms")]
        public double RunningMaximumDurationDouble
        {
            get
            {
                // Widened to double from the long result.
                return this.RunningMaximumDuration;
            }
        }


        /// <summary>
        /// The running maximum time span this state has been active (including the current active state).
        /// </summary>
        [BriviNex.BaseLib.ComponentModel.DataAnnotations.ColumnDisplay(MaximumWidth = 19, RefinementRank = 100)]
        [System.ComponentModel.DisplayName("Running Maximum Time Span")]
        [System.ComponentModel.Description("The running maximum time span this state has been active (including the current active state).")]
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Running Maximum Time Span", AutoGenerateField = false, Order = 0)]
        [System.ComponentModel.DataAnnotations.DisplayFormat(DataFormatString = "{0:G}")]
        public System.TimeSpan RunningMaximumTimeSpan
        {
            get
            {
                // Built from the long result; zero until a visit has lasted longer than 0 ms.
                return System.TimeSpan.FromMilliseconds(this.RunningMaximumDuration);
            }
        }


        #endregion

        #region Public methods

        /// <summary>
        /// <see cref="System.Object.Equals(object)" />
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument never equals an instance.
            if (ReferenceEquals(null, obj) == true)
                return false;
            // The same reference is equal without comparing any values.
            if (ReferenceEquals(this, obj) == true)
                return true;
            // Requires the exact runtime type. Because the class is sealed, this admits only
            // AutomatonStateStatistics instances, not objects of other types that convert to it.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast cannot fail after the type test; the private overload then compares the
            // base state and all eighteen stored values.
            return Equals((AutomatonStateStatistics)obj);
        }

        /// <summary>
        /// <see cref="System.Object.GetHashCode" />
        /// </summary>
        public override int GetHashCode()
        {
            // Uses only the base hash, EnterCount and LastEnterTick, a subset of what Equals
            // compares, so equal instances still get equal hashes as long as the base class keeps
            // its own Equals and GetHashCode consistent. Because * binds tighter than ^, the base
            // hash is multiplied by 397 and XORed with EnterCount, and that result is multiplied
            // by 397 again and XORed with the tick's hash. Both inputs change on every Enter, so
            // an instance stored as a dictionary key or set member must not be entered while it is
            // stored.
            return (base.GetHashCode() * 397 ^ this.EnterCount) * 397 ^ this.LastEnterTick.GetHashCode();
        }


        /// <summary>
        /// Returns a deep copy of the current object.
        /// </summary>
        public override object Clone()
        {
            // Goes through the copy constructor by way of DeepClone. Every stored member is a
            // value type, so the returned object shares no mutable state with this one.
            return DeepClone();
        }


        /// <summary>
        /// <see cref="System.Runtime.Serialization.ISerializable.GetObjectData" />
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
        {
            // info is checked before base.GetObjectData is given it.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(info, nameof(info));

            // Base entries are written first, just as the deserialization constructor hands info
            // to the base constructor before it reads the keys below.
            base.GetObjectData(info, context);

            // Each key string must match the one the deserialization constructor reads, because
            // SerializationInfo stores and finds values by name. The order of the AddValue calls
            // does not affect reading.
            info.AddValue("AccumulatedDuration", this.AccumulatedDuration);
            info.AddValue("CurrentActiveTick", this.CurrentActiveTick);
            // DateTime values are added as stored, already converted by the UTC setters, so the
            // Local properties need no entries of their own.
            info.AddValue("CurrentActiveTime", this.CurrentActiveTime);
            info.AddValue("CurrentActiveEnterTick", this.CurrentActiveEnterTick);
            info.AddValue("CurrentActiveEnterTime", this.CurrentActiveEnterTime);
            info.AddValue("EnterCount", this.EnterCount);
            info.AddValue("FirstEnterTick", this.FirstEnterTick);
            info.AddValue("FirstEnterTime", this.FirstEnterTime);
            info.AddValue("LastCycleDuration", this.LastCycleDuration);
            info.AddValue("LastCycleEnterTick", this.LastCycleEnterTick);
            info.AddValue("LastCycleEnterTime", this.LastCycleEnterTime);
            info.AddValue("LastCycleLeaveTick", this.LastCycleLeaveTick);
            info.AddValue("LastCycleLeaveTime", this.LastCycleLeaveTime);
            info.AddValue("LastEnterTick", this.LastEnterTick);
            info.AddValue("LastEnterTime", this.LastEnterTime);
            // The counters go in as int, matching the GetInt32 reads; only stored values are
            // added, and every derived property is rebuilt from them after reading.
            info.AddValue("LeaveCount", this.LeaveCount);
            info.AddValue("MaximumDuration", this.MaximumDuration);
            info.AddValue("MinimumDuration", this.MinimumDuration);
            // Keep in sync with Read and the fields themselves.
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Private ShouldSerialize methods named after a property follow the System.ComponentModel
        /// convention: property descriptors find them by reflection to decide whether a property
        /// differs from its default. This one reports a value worth keeping once any completed
        /// visit has added time.
        /// </summary>
        private bool ShouldSerializeAccumulatedTimeSpan()
        {
            return this.AccumulatedTimeSpan != System.TimeSpan.FromMilliseconds(0.0);
        }


        /// <summary>
        /// Compares the average span against an exact zero span.
        /// </summary>
        private bool ShouldSerializeAverageTimeSpan()
        {
            return this.AverageTimeSpan != System.TimeSpan.FromMilliseconds(0.0);
        }


        /// <summary>
        /// Compares the stored UTC value with the same MinValueUtc that the field initializer and
        /// the private Leave store, so it is false whenever no visit is open.
        /// </summary>
        private bool ShouldSerializeCurrentActiveTime()
        {
            return this.CurrentActiveTime != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        }


        /// <summary>
        /// The local form is compared with MinValueLocal rather than MinValueUtc, because the
        /// getter has already converted the stored value before this test.
        /// </summary>
        private bool ShouldSerializeCurrentActiveTimeLocal()
        {
            return this.CurrentActiveTimeLocal != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueLocal;
        }


        /// <summary>
        /// Returns false exactly when CurrentActiveDuration is 0, which covers every moment the
        /// state is inactive and the instant right after Enter.
        /// </summary>
        private bool ShouldSerializeCurrentActiveTimeSpan()
        {
            return this.CurrentActiveTimeSpan != System.TimeSpan.FromMilliseconds(0.0);
        }


        /// <summary>
        /// False whenever no visit is open, because the private Leave and the field initializer
        /// both store MinValueUtc here.
        /// </summary>
        private bool ShouldSerializeCurrentActiveEnterTime()
        {
            return this.CurrentActiveEnterTime != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        }


        /// <summary>
        /// Same test on the converted local value, against MinValueLocal.
        /// </summary>
        private bool ShouldSerializeCurrentActiveEnterTimeLocal()
        {
            return this.CurrentActiveEnterTimeLocal != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueLocal;
        }


        /// <summary>
        /// False until the first Enter fills the first-enter time.
        /// </summary>
        private bool ShouldSerializeFirstEnterTime()
        {
            return this.FirstEnterTime != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        }


        /// <summary>
        /// Same test on the local form, against MinValueLocal.
        /// </summary>
        private bool ShouldSerializeFirstEnterTimeLocal()
        {
            return this.FirstEnterTimeLocal != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueLocal;
        }


        /// <summary>
        /// False until the first Leave copies an enter time into the last-cycle values.
        /// </summary>
        private bool ShouldSerializeLastCycleEnterTime()
        {
            return this.LastCycleEnterTime != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        }


        /// <summary>
        /// Same test on the local form, against MinValueLocal.
        /// </summary>
        private bool ShouldSerializeLastCycleEnterTimeLocal()
        {
            return this.LastCycleEnterTimeLocal != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueLocal;
        }


        /// <summary>
        /// False until the first Leave records a leave time.
        /// </summary>
        private bool ShouldSerializeLastCycleLeaveTime()
        {
            return this.LastCycleLeaveTime != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        }


        /// <summary>
        /// Same test on the local form, against MinValueLocal.
        /// </summary>
        private bool ShouldSerializeLastCycleLeaveTimeLocal()
        {
            return this.LastCycleLeaveTimeLocal != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueLocal;
        }


        /// <summary>
        /// Tests against Timeout.InfiniteTimeSpan because that is the span the -1 marker in
        /// LastCycleDuration converts to.
        /// </summary>
        private bool ShouldSerializeLastCycleTimeSpan()
        {
            return this.LastCycleTimeSpan != System.Threading.Timeout.InfiniteTimeSpan;
        }


        /// <summary>
        /// False until the first Enter; Leave does not clear this value, so it stays true
        /// afterwards.
        /// </summary>
        private bool ShouldSerializeLastEnterTime()
        {
            return this.LastEnterTime != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        }


        /// <summary>
        /// Same test on the local form, against MinValueLocal.
        /// </summary>
        private bool ShouldSerializeLastEnterTimeLocal()
        {
            return this.LastEnterTimeLocal != BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueLocal;
        }


        /// <summary>
        /// False while MaximumDuration is still 0, including before any completed visit.
        /// </summary>
        private bool ShouldSerializeMaximumTimeSpan()
        {
            return this.MaximumTimeSpan != System.TimeSpan.FromMilliseconds(0.0);
        }


        /// <summary>
        /// False while MinimumDuration still holds its -1 start value, which converts to
        /// Timeout.InfiniteTimeSpan.
        /// </summary>
        private bool ShouldSerializeMinimumTimeSpan()
        {
            return this.MinimumTimeSpan != System.Threading.Timeout.InfiniteTimeSpan;
        }


        /// <summary>
        /// False until a completed or open visit has added time to the running total.
        /// </summary>
        private bool ShouldSerializeRunningAccumulatedTimeSpan()
        {
            return this.RunningAccumulatedTimeSpan != System.TimeSpan.FromMilliseconds(0.0);
        }


        /// <summary>
        /// False before any Enter, when RunningAverageDuration is -1.0 and converts to
        /// Timeout.InfiniteTimeSpan.
        /// </summary>
        private bool ShouldSerializeRunningAverageTimeSpan()
        {
            return this.RunningAverageTimeSpan != System.Threading.Timeout.InfiniteTimeSpan;
        }


        /// <summary>
        /// False until either the open visit or a completed one has lasted longer than 0 ms.
        /// </summary>
        private bool ShouldSerializeRunningMaximumTimeSpan()
        {
            return this.RunningMaximumTimeSpan != System.TimeSpan.FromMilliseconds(0.0);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// EnterCount is raised first, so IsActive is already true when the rest of the method
        /// runs. The start is recorded both as the current visit's enter and as the most recent
        /// enter, and then SetCurrent makes it the current snapshot, so CurrentActiveDuration is 0
        /// right after Enter because both ticks equal tick. SetCurrent must run before the
        /// first-enter check, because the first-enter values are copied from CurrentActiveTick and
        /// CurrentActiveTime rather than from the arguments.
        /// </summary>
        internal void Enter(long tick, System.DateTime dateTime)
        {
            this.EnterCount += 1;
            this.CurrentActiveEnterTick = tick;
            this.CurrentActiveEnterTime = dateTime;
            this.LastEnterTick = tick;
            this.LastEnterTime = dateTime;
            this.SetCurrent(tick, dateTime);
            // -1 is the never-entered value from the field initializer. Only the first Enter finds
            // it, so later visits leave the first-enter tick and time unchanged.
            if (this.FirstEnterTick == -1)
            {
                this.FirstEnterTick = this.CurrentActiveTick;
                this.FirstEnterTime = this.CurrentActiveTime;
            }
        }


        /// <summary>
        /// SetCurrent runs first so the private Leave measures the visit up to this tick: entered
        /// at 1000 and left at 1250, the closed cycle lasts 250. There is no IsActive test here; on
        /// an inactive state CurrentActiveDuration is 0, so a 0 ms cycle is recorded and LeaveCount
        /// still rises.
        /// </summary>
        internal void Leave(long tick, System.DateTime dateTime)
        {
            this.SetCurrent(tick, dateTime);
            this.Leave();
        }


        /// <summary>
        /// Moves the current snapshot forward without opening or closing a visit. Calling it is
        /// what makes CurrentActiveDuration and the running figures advance, because none of them
        /// reads a clock. DateTime.ToUniversalTime treats a Local or Unspecified value as local
        /// time and leaves a Utc value unchanged, and the setter then applies its own conversion.
        /// There is no IsActive test either: while inactive it still sets the current tick and
        /// time, but CurrentActiveDuration stays 0 because of its guard.
        /// </summary>
        internal void SetCurrent(long tick, System.DateTime dateTime)
        {
            this.CurrentActiveTick = tick;
            this.CurrentActiveTime = dateTime.ToUniversalTime();
        }

        #endregion

        #region Private methods

        /// <summary />
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            // Recomputed on every read. Each XML element below is read and written with this
            // namespace, so reading and writing agree as long as both go through it.
            get
            {
                return BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace<AutomatonStateStatistics>(this);
            }
        }


        /// <summary>
        /// Used by Clone; the copy constructor overwrites every stored value after the field
        /// initializers have run.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private AutomatonStateStatistics DeepClone()
        {
            return new AutomatonStateStatistics(this);
        }


        /// <summary>
        /// Requires base.Equals(other) first and then compares all eighteen stored values. Computed
        /// properties are not compared because they follow from these. DateTime == compares tick
        /// counts only and ignores Kind, so two times with equal tick counts but different Kind
        /// compare equal.
        /// </summary>
        private bool Equals([JetBrains.Annotations.NotNull] AutomatonStateStatistics other)
        {
            return
              base.Equals(other)
              && this.AccumulatedDuration == other.AccumulatedDuration
              && this.CurrentActiveEnterTick == other.CurrentActiveEnterTick
              && this.CurrentActiveEnterTime == other.CurrentActiveEnterTime
              && this.CurrentActiveTick == other.CurrentActiveTick
              && this.CurrentActiveTime == other.CurrentActiveTime
              && this.EnterCount == other.EnterCount
              && this.FirstEnterTick == other.FirstEnterTick
              && this.FirstEnterTime == other.FirstEnterTime
              && this.LastCycleDuration == other.LastCycleDuration
              && this.LastCycleEnterTick == other.LastCycleEnterTick
              && this.LastCycleEnterTime == other.LastCycleEnterTime
              && this.LastCycleLeaveTick == other.LastCycleLeaveTick
              && this.LastCycleLeaveTime == other.LastCycleLeaveTime
              && this.LastEnterTick == other.LastEnterTick
              && this.LastEnterTime == other.LastEnterTime
              && this.LeaveCount == other.LeaveCount
              && this.MaximumDuration == other.MaximumDuration
              && this.MinimumDuration == other.MinimumDuration;
        }


        private void Leave()
        {
            // The open visit is copied into the last-cycle values before anything is reset,
            // because the reset below overwrites the current enter and current tick and time these
            // copies come from.
            this.LastCycleEnterTick = this.CurrentActiveEnterTick;
            this.LastCycleEnterTime = this.CurrentActiveEnterTime;
            this.LastCycleLeaveTick = this.CurrentActiveTick;
            this.LastCycleLeaveTime = this.CurrentActiveTime;

            // The length must be read here, while LeaveCount is still lower and IsActive can be
            // true; after the LeaveCount increment below, CurrentActiveDuration would return 0.
            // Example: enter tick 1000 and current tick 1250 give 250.
            this.LastCycleDuration = this.CurrentActiveDuration;
            // -1 means there was no earlier completed cycle, so the first length is taken as it
            // is; after that the smaller of the two values is kept.
            this.MinimumDuration = (this.MinimumDuration == -1)
              ? this.LastCycleDuration
              : System.Math.Min(this.LastCycleDuration, this.MinimumDuration);
            // Needs no special case, because the start value 0 is never larger than a cycle of 0
            // ms or more.
            this.MaximumDuration = System.Math.Max(this.LastCycleDuration, this.MaximumDuration);
            // Once every Enter has been matched, this increment makes IsActive false.
            this.LeaveCount += 1;

            // The current values go back to the same markers the field initializers use, so the
            // current-visit properties of a closed visit read the same as those of a state that
            // has never been entered.
            this.CurrentActiveEnterTick = -1;
            this.CurrentActiveEnterTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
            this.CurrentActiveTick = -1;
            this.CurrentActiveTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;

            // Added last, from LastCycleDuration, because CurrentActiveDuration would now return
            // 0. Example: 750 before plus a 250 cycle gives 1000.
            this.AccumulatedDuration += this.LastCycleDuration;
        }

        #endregion

        #region ISerializable overridables

        /// <summary>
        /// <see cref="BriviNex.BaseLib.SerializableObject.ReadXmlElement(System.Xml.XmlReader)" />
        /// </summary>
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them, because XmlReader
            // only moves forward. Each fallback value is the one the matching field initializer
            // uses and the one WriteXmlElement passes as its default, so the -1 and MinValueUtc
            // markers keep their meaning across a write and read. Time values are read in
            // round-trip form and then pass through the setters' UTC conversion.
            this.AccumulatedDuration = reader.ReadElementContentAsLongWithDefault("AccumulatedDuration", this.XmlNs, 0);
            this.CurrentActiveTick = reader.ReadElementContentAsLongWithDefault("CurrentActiveTick", this.XmlNs, -1);
            this.CurrentActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("CurrentActiveTime", this.XmlNs, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            this.CurrentActiveEnterTick = reader.ReadElementContentAsLongWithDefault("CurrentActiveEnterTick", this.XmlNs, -1);
            this.CurrentActiveEnterTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("CurrentActiveEnterTime", this.XmlNs, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            // The two counters fall back to 0, so IsActive reads false when both are absent.
            this.EnterCount = reader.ReadElementContentAsIntWithDefault("EnterCount", this.XmlNs, 0);
            this.FirstEnterTick = reader.ReadElementContentAsLongWithDefault("FirstEnterTick", this.XmlNs, -1);
            this.FirstEnterTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("FirstEnterTime", this.XmlNs, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            // Falls back to -1, not 0, matching the no-completed-visit marker that
            // LastCycleTimeSpan and its ShouldSerialize method rely on.
            this.LastCycleDuration = reader.ReadElementContentAsLongWithDefault("LastCycleDuration", this.XmlNs, -1);
            this.LastCycleEnterTick = reader.ReadElementContentAsLongWithDefault("LastCycleEnterTick", this.XmlNs, -1);
            this.LastCycleEnterTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("LastCycleEnterTime", this.XmlNs, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            this.LastCycleLeaveTick = reader.ReadElementContentAsLongWithDefault("LastCycleLeaveTick", this.XmlNs, -1);
            this.LastCycleLeaveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("LastCycleLeaveTime", this.XmlNs, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            this.LastEnterTick = reader.ReadElementContentAsLongWithDefault("LastEnterTick", this.XmlNs, -1);
            this.LastEnterTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("LastEnterTime", this.XmlNs, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            this.LeaveCount = reader.ReadElementContentAsIntWithDefault("LeaveCount", this.XmlNs, 0);
            // MaximumDuration falls back to 0 but MinimumDuration to -1, matching their different
            // start values and the different update rules the private Leave applies to each.
            this.MaximumDuration = reader.ReadElementContentAsLongWithDefault("MaximumDuration", this.XmlNs, 0);
            this.MinimumDuration = reader.ReadElementContentAsLongWithDefault("MinimumDuration", this.XmlNs, -1);
            // Keep in sync with GetObjectData and the fields themselves
        }


        /// <summary>
        /// <see cref="BriviNex.BaseLib.SerializableObject.WriteXmlElement(System.Xml.XmlWriter)" />
        /// </summary>
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Writes only the eighteen stored values; derived values are rebuilt after reading.
            // The last argument of each call is the same default ReadXmlElement falls back to, and
            // the element order matches the read order there.
            writer.WriteElementStringAsLongWithDefault("AccumulatedDuration", this.XmlNs, this.AccumulatedDuration, 0);
            writer.WriteElementStringAsLongWithDefault("CurrentActiveTick", this.XmlNs, this.CurrentActiveTick, -1);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("CurrentActiveTime", this.XmlNs, this.CurrentActiveTime, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            writer.WriteElementStringAsLongWithDefault("CurrentActiveEnterTick", this.XmlNs, this.CurrentActiveEnterTick, -1);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("CurrentActiveEnterTime", this.XmlNs, this.CurrentActiveEnterTime, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            writer.WriteElementStringAsIntWithDefault("EnterCount", this.XmlNs, this.EnterCount, 0);
            writer.WriteElementStringAsLongWithDefault("FirstEnterTick", this.XmlNs, this.FirstEnterTick, -1);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("FirstEnterTime", this.XmlNs, this.FirstEnterTime, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            writer.WriteElementStringAsLongWithDefault("LastCycleDuration", this.XmlNs, this.LastCycleDuration, -1);
            writer.WriteElementStringAsLongWithDefault("LastCycleEnterTick", this.XmlNs, this.LastCycleEnterTick, -1);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("LastCycleEnterTime", this.XmlNs, this.LastCycleEnterTime, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            writer.WriteElementStringAsLongWithDefault("LastCycleLeaveTick", this.XmlNs, this.LastCycleLeaveTick, -1);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("LastCycleLeaveTime", this.XmlNs, this.LastCycleLeaveTime, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            writer.WriteElementStringAsLongWithDefault("LastEnterTick", this.XmlNs, this.LastEnterTick, -1);
            writer.WriteElementStringAsDateTimeRoundtripWithDefault("LastEnterTime", this.XmlNs, this.LastEnterTime, BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc);
            // Counters use the int writer to match the int reader on the other side.
            writer.WriteElementStringAsIntWithDefault("LeaveCount", this.XmlNs, this.LeaveCount, 0);
            writer.WriteElementStringAsLongWithDefault("MaximumDuration", this.XmlNs, this.MaximumDuration, 0);
            writer.WriteElementStringAsLongWithDefault("MinimumDuration", this.XmlNs, this.MinimumDuration, -1);
        }

        #endregion

        #region ComTypes._AutomatonStateStatistics Members

        /// <summary>
        /// Hidden from the debugger. It gives COM clients the text from ToString, which this class
        /// does not override.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string BriviNex.BaseLib.Algorithms.ComTypes._AutomatonStateStatistics.DisplayString
        {
            get { return this.ToString(); }
        }


        /// <summary>
        /// Explicit implementation, so COM callers get the class type through the interface while
        /// C# calls to GetType still reach object.GetType. Both give the same type because the
        /// class is sealed.
        /// </summary>
        System.Type BriviNex.BaseLib.Algorithms.ComTypes._AutomatonStateStatistics.GetType()
        {
            return typeof(AutomatonStateStatistics);
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Field initializers define the never-entered state: 0 for the totals, counters and
        /// maximum, -1 for ticks, LastCycleDuration and MinimumDuration, and MinValueUtc for times.
        /// They run before every constructor body, including the copy and deserialization
        /// constructors, which then overwrite them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _accumulatedDuration;
        /// <summary>
        /// -1 marks no open visit; the private Leave resets it to this value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _currentActiveTick = -1;
        /// <summary>
        /// Stored in converted UTC form; the Local property is derived from it on each read.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _currentActiveTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _currentActiveEnterTick = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _currentActiveEnterTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        /// <summary>
        /// Never lowered; compared with the leave counter to decide IsActive.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _enterCount;
        /// <summary>
        /// -1 marks a state that has never been entered and is the value Enter tests for.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _firstEnterTick = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _firstEnterTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        /// <summary>
        /// -1 rather than 0, so a completed cycle of 0 ms can still be told apart from no completed
        /// cycle.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _lastCycleDuration = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _lastCycleEnterTick = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _lastCycleEnterTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _lastCycleLeaveTick = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _lastCycleLeaveTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        /// <summary>
        /// -1 until the first Enter; it is not reset when a visit closes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _lastEnterTick = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.DateTime _lastEnterTime = BriviNex.BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc;
        /// <summary>
        /// Raised only in the private Leave.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _leaveCount;
        /// <summary>
        /// Starts at 0, which the Math.Max update in Leave can start from directly.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _maximumDuration;
        /// <summary>
        /// Starts at -1 so the first completed cycle is taken as it is rather than compared with 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private long _minimumDuration = -1;

        #endregion
    }
}
