using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    #region Class DAPropertyIdSet

    /// <summary>
    /// Set of <see cref="DAPropertyId"/> instances.
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class DAPropertyIdSet : HashSet<DAPropertyId>
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAPropertyIdSet()
        {
            // Intentionally left empty.
        }

        /// <summary>
        /// Constructor from a collection of <see cref="DAPropertyId"/> instances.
        /// </summary>
        /// <param name="collection">
        /// Collection of <see cref="DAPropertyId"/> instances.
        /// </param>
        public DAPropertyIdSet([NotNull] IEnumerable<DAPropertyId> collection)
            : base(Always.PassThroughNonNull(collection, nameof(collection)).Select(id => new DAPropertyId(id))) 
        {
            // Intentionally left empty.
        }

        /// <summary>
        /// Protected constructor for serialization support.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected DAPropertyIdSet([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Named Sets

        /// <summary>
        /// Alarm and Events Set as defined by OPC Foundation specifications.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet AlarmAndEventsSet
        {
            get
            {
                // Every access builds a fresh set, so a caller may add to or remove from the
                // result without affecting any other caller. The collection constructor also
                // copies each id.
                return new DAPropertyIdSet(
                new DAPropertyId[]
                {
                    DAPropertyIds.ConditionStatus,
                    DAPropertyIds.AlarmQuickHelp,
                    DAPropertyIds.AlarmAreaList,
                    DAPropertyIds.PrimaryAlarmArea,
                    DAPropertyIds.ConditionLogic,
                    DAPropertyIds.LimitExceeded,
                    DAPropertyIds.Deadband,
                    DAPropertyIds.HighHighLimit,
                    DAPropertyIds.HighLimit,
                    DAPropertyIds.LowLimit,
                    DAPropertyIds.LowLowLimit,
                    DAPropertyIds.ChangeRateLimit,
                    DAPropertyIds.DeviationLimit,
                    DAPropertyIds.SoundFile,
                });
            }
        }

        /// <summary>
        /// Basic Set as defined by OPC Foundation specifications.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet BasicSet
        {
            get
            {
                // Union of the five non-VTQ ids and the three VTQ ids, up to 8 members. Duplicates
                // collapse because this is a set.
                return BasicSetNoVtq + VtqSet;
            }
        }

        /// <summary>
        /// Basic Set but without VTQ properties as defined by OPC Foundation specifications.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet BasicSetNoVtq
        {
            get
            {
                // Built anew on each access, like the other named sets. This set and VtqSet
                // together form BasicSet.
                return new DAPropertyIdSet(
                new DAPropertyId[]
                {
                    DAPropertyIds.DataType,
                    DAPropertyIds.AccessRights,
                    DAPropertyIds.ScanRate,
                    DAPropertyIds.EUType,
                    DAPropertyIds.EUInfo,
                });
            }
        }

        /// <summary>
        /// Extension Set as defined by OPC Foundation specifications.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet ExtensionSet
        {
            get
            {
                return new DAPropertyIdSet(
                new DAPropertyId[]
                {
                    DAPropertyIds.EUUnits,
                    DAPropertyIds.Description,
                    DAPropertyIds.HighEU,
                    DAPropertyIds.LowEU,
                    DAPropertyIds.HighIR,
                    DAPropertyIds.LowIR,
                    DAPropertyIds.CloseLabel,
                    DAPropertyIds.OpenLabel,
                    DAPropertyIds.TimeZone,
                });
            }
        }

        /// <summary>
        /// OPC Foundation Set as defined by OPC Foundation specifications.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet OpcFoundationSet
        {
            get
            {
                // Composed from BasicSet (up to 8 ids) and RecommendedSet (up to 23 ids), up to 31
                // ids in all. Every nested getter builds its own new sets, so this access
                // allocates several intermediate sets.
                return BasicSet + RecommendedSet;
            }
        }

        /// <summary>
        /// Recommended Set of properties.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet RecommendedSet
        {
            get
            {
                // The 9 extension ids plus the 14 alarm ids, up to 23 if none coincide.
                return ExtensionSet + AlarmAndEventsSet;
            }
        }

        /// <summary>
        /// VTQ set as defined by OPC Foundation specifications.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static DAPropertyIdSet VtqSet
        {
            get
            {
                return new DAPropertyIdSet(
                    new DAPropertyId[]
                    {
                        DAPropertyIds.Value,
                        DAPropertyIds.Quality,
                        DAPropertyIds.Timestamp,
                    });
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([ElementsNotNull] [CanBeNull] DAPropertyIdSet left, [ElementsNotNull] [CanBeNull] DAPropertyIdSet right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            // Delegates to ==, so both operators always agree, including on null operands.
            return !(left == right);
        }

        #endregion

        #region Addition

        /// <summary>
        /// Addition operator.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        public static DAPropertyIdSet operator +([ElementsNotNull] [NotNull] DAPropertyIdSet first, [ElementsNotNull] [NotNull] DAPropertyIdSet second)
        {
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));
            // Same result as the Add method. Neither operand is modified.
            return Add(first, second);
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([ElementsNotNull] [CanBeNull] DAPropertyIdSet left, [ElementsNotNull] [CanBeNull] DAPropertyIdSet right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            // Overload resolution binds this to the static Equals(DAPropertyIdSet,
            // DAPropertyIdSet) below, not to object.Equals. The null handling therefore lives in
            // one place.
            return Equals(left, right);
        }

        /// <summary>
        /// Method version of the addition operator.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        public static DAPropertyIdSet Add([ElementsNotNull] [NotNull] DAPropertyIdSet first, [ElementsNotNull] [NotNull] DAPropertyIdSet second)
        {
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));
            // Union skips ids already taken from first. The result is a new set that neither input
            // shares.
            return new DAPropertyIdSet(first.Union(second));
        }

        /// <summary>
        /// Method version of the equality operator.
        /// </summary>
        public static bool Equals([ElementsNotNull] [CanBeNull] DAPropertyIdSet left, [ElementsNotNull] [CanBeNull] DAPropertyIdSet right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            // Covers two nulls and the same instance.
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            // Both are non-null here; the virtual override decides, including the exact-type
            // check.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>        
        public override bool Equals([CanBeNull] object obj)
        {
            // Based on https://stackoverflow.com/questions/9506754/c-sharp-overloading-the-operator
            if ((obj == null) || !(GetType() == obj.GetType()))
                return false;
            DAPropertyIdSet other = (DAPropertyIdSet)obj;
            // SetEquals ignores order and duplicates, so sets built in different orders or by
            // different unions compare equal.
            return SetEquals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        public override int GetHashCode()
        {
            // An empty set hashes to 0.
            int result = 0;
            foreach (DAPropertyId id in this)
            {
                // XOR does not depend on order, which keeps the hash consistent with the
                // order-insensitive SetEquals. The hash changes whenever the contents change, so a
                // set must not be mutated while it is a key in a hash-based collection.
                result ^= id.GetHashCode();
            }

            return result;
        }

        #endregion

    }

    #endregion
}
