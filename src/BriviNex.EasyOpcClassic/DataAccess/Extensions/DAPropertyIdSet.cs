using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Represents a collection of <see cref="DAPropertyId"/>.
    /// </summary>
    /// <completionlist cref="DAPropertyIds"/>
    [Serializable]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once RedundantExtendsListEntry
    public class DAPropertyIdSet : HashSet<DAPropertyId>
    {
        /// <summary>
        /// Constructs a default property set.
        /// </summary>

        public DAPropertyIdSet()
        {
        }

        /// <summary>
        /// Clone constructor.
        /// </summary>

        public DAPropertyIdSet([NotNull] IEnumerable<DAPropertyId> collection)
            : base(Always.PassThroughNonNull(collection, nameof(collection)).Select(id => new DAPropertyId(id)))
        {
        }

        /// <summary>
        /// Constructor from property ID values (the predefined sets below are written with them).
        /// </summary>
        public DAPropertyIdSet([NotNull] IEnumerable<DAPropertyIds> collection)
            : base(Always.PassThroughNonNull(collection, nameof(collection)).Select(id => new DAPropertyId(id)))
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>

        protected DAPropertyIdSet([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base call has already checked info through PassThroughNonNull, so this repeats
            // the same precondition inside the body.
            Always.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Gets a set of property IDs specific for alarms and events.
        /// </summary>
        /// <value>
        /// A set containing <see cref="DAPropertyIds.ConditionStatus"/>, <see cref="DAPropertyIds.AlarmQuickHelp"/>,
        /// <see cref="DAPropertyIds.AlarmAreaList"/>, <see cref="DAPropertyIds.PrimaryAlarmArea"/>,
        /// <see cref="DAPropertyIds.ConditionLogic"/>, <see cref="DAPropertyIds.LimitExceeded"/>,
        /// <see cref="DAPropertyIds.Deadband"/>, <see cref="DAPropertyIds.HighHighLimit"/>,
        /// <see cref="DAPropertyIds.HighLimit"/>, <see cref="DAPropertyIds.LowLimit"/>, <see cref="DAPropertyIds.LowLowLimit"/>,
        /// <see cref="DAPropertyIds.ChangeRateLimit"/>, <see cref="DAPropertyIds.DeviationLimit"/>,
        /// and <see cref="DAPropertyIds.SoundFile"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet AlarmAndEventsSet => new(new[]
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
            DAPropertyIds.SoundFile
        });

        /// <summary>
        /// Gets a set of basic property IDs.
        /// </summary>
        /// <value>
        /// A set of property IDs representing union of
        /// <see cref="VtqSet"/> and <see cref="BasicSetNoVtq"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet BasicSet => BasicSetNoVtq + VtqSet;

        /// <summary>
        /// Gets a set of basic property IDs excluding the VTQ identifiers.
        /// </summary>
        /// <value>
        /// A set containing <see cref="DAPropertyIds.DataType"/>, <see cref="DAPropertyIds.AccessRights"/>,
        /// <see cref="DAPropertyIds.ScanRate"/>, <see cref="DAPropertyIds.EUType"/>, and <see cref="DAPropertyIds.EUInfo"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet BasicSetNoVtq => new(new[]
        {
            DAPropertyIds.DataType,
            DAPropertyIds.AccessRights,
            DAPropertyIds.ScanRate,
            DAPropertyIds.EUType,
            DAPropertyIds.EUInfo
        });

        /// <summary>
        /// Gets a set of property IDs specific for DA 3.0 Business extension.
        /// </summary>
        /// <value>
        /// A set containing <see cref="DAPropertyIds.EUUnits"/>, <see cref="DAPropertyIds.Description"/>,
        /// <see cref="DAPropertyIds.HighEU"/>, <see cref="DAPropertyIds.LowEU"/>, <see cref="DAPropertyIds.HighIR"/>,
        /// <see cref="DAPropertyIds.LowIR"/>, <see cref="DAPropertyIds.CloseLabel"/>, <see cref="DAPropertyIds.OpenLabel"/>,
        /// and <see cref="DAPropertyIds.TimeZone"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet ExtensionSet => new(new[]
        {
            DAPropertyIds.EUUnits,
            DAPropertyIds.Description,
            DAPropertyIds.HighEU,
            DAPropertyIds.LowEU,
            DAPropertyIds.HighIR,
            DAPropertyIds.LowIR,
            DAPropertyIds.CloseLabel,
            DAPropertyIds.OpenLabel,
            DAPropertyIds.TimeZone
        });

        /// <summary>
        /// Gets a set of property IDs defined in the OPC Foundation specifications.
        /// </summary>
        /// <value>
        /// A set containing sum of <see cref="BasicSet"/> and <see cref="RecommendedSet"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet OpcFoundationSet => BasicSet + RecommendedSet;

        /// <summary>
        /// Gets a set of property IDs recommended by the OPC Foundation specifications.
        /// </summary>
        /// <value>
        /// A set containing sum of <see cref="ExtensionSet"/> and <see cref="AlarmAndEventsSet"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet RecommendedSet => ExtensionSet + AlarmAndEventsSet;

        /// <summary>
        /// Gets a set of VTQ identifiers.
        /// </summary>
        /// <value>
        /// A set containing <see cref="DAPropertyIds.Value"/>, <see cref="DAPropertyIds.Quality"/>,
        /// and <see cref="DAPropertyIds.Timestamp"/>.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet VtqSet => new(new[]
        {
            DAPropertyIds.Value,
            DAPropertyIds.Quality,
            DAPropertyIds.Timestamp
        });

        /// <summary>
        /// Determines whether two specified <see cref="DAPropertyIdSet"/> are different.
        /// </summary>
        /// <param name="left">The left-side operand, or <b>null</b>.</param>
        /// <param name="right">The right-side operand, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="DAPropertyIdSet"/> are different; otherwise <b>false</b>.
        /// </returns>
        /// <seealso cref="Equals(DAPropertyIdSet,DAPropertyIdSet)"/>
        public static bool operator !=(
            [ItemNotNull, CanBeNull] DAPropertyIdSet left,
            [ItemNotNull, CanBeNull] DAPropertyIdSet right)
        {
            // Either operand may be null, but a non-null set must hold no null elements; the same
            // rule applies in == and Equals.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Defined as the negation of == so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Determines the union of two sets.
        /// </summary>
        /// <param name="first">The first set.</param>
        /// <param name="second">The second set.</param>
        /// <returns>Union of the two sets.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="first"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="second"/> is <b>null</b>.</exception>
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet operator +(
            [NotNull] [ItemNotNull] DAPropertyIdSet first,
            [NotNull] [ItemNotNull] DAPropertyIdSet second)
        {
            // Both operands must be non-null and hold no null elements; the union is built by Add,
            // which checks the same rules.
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));

            // Returns a new set, so neither operand is modified; the predefined groups can be
            // combined without side effects.
            return Add(first, second);
        }

        /// <summary>
        /// Determines whether two specified <see cref="DAPropertyIdSet"/> are the same.
        /// </summary>
        /// <param name="left">The left-side operand, or <b>null</b>.</param>
        /// <param name="right">The right-side operand, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="DAPropertyIdSet"/> are the same; otherwise <b>false</b>.
        /// </returns>
        /// <seealso cref="Equals(DAPropertyIdSet,DAPropertyIdSet)"/>
        public static bool operator ==(
            [ItemNotNull, CanBeNull] DAPropertyIdSet left,
            [ItemNotNull, CanBeNull] DAPropertyIdSet right)
        {
            // Null operands are allowed here, unlike in +, because equality of null with null is
            // defined.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Calls the static Equals, which handles nulls before comparing contents.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines the union of two sets.
        /// </summary>
        /// <param name="first">The first set.</param>
        /// <param name="second">The second set.</param>
        /// <returns>Union of the two sets.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="first"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="second"/> is <b>null</b>.</exception>
        [NotNull]
        [ItemNotNull]
        public static DAPropertyIdSet Add(
            [NotNull] [ItemNotNull] DAPropertyIdSet first,
            [NotNull] [ItemNotNull] DAPropertyIdSet second)
        {
            // Same preconditions as operator +, since callers may use this method directly instead
            // of the operator.
            Always.RequiresAllNotNull(first, nameof(first));
            Always.RequiresAllNotNull(second, nameof(second));

            // The clone constructor copies each id through new DAPropertyId, so the result shares
            // no id instances with either input. Duplicates collapse: VtqSet (3) plus
            // BasicSetNoVtq (5) gives 8 ids.
            return new DAPropertyIdSet(first.Union(second));
        }

        /// <summary>
        /// Determines whether the specified <see cref="DAPropertyIdSet"/> instances are considered equal.
        /// </summary>
        /// <param name="left">The left-side operand, or <b>null</b>.</param>
        /// <param name="right">The right-side operand, or <b>null</b>.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="DAPropertyIdSet"/> objects are equal; otherwise <b>false</b>.
        /// </returns>
        /// <seealso cref="M:Equals(System.Object)"/>
        public static bool Equals(
            [ItemNotNull, CanBeNull] DAPropertyIdSet left,
            [ItemNotNull, CanBeNull] DAPropertyIdSet right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Covers both operands being null, and the same instance, without walking the
            // elements.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // Casting to object avoids calling the overloaded ==, which would call back into this
            // method without end.
            if ((object)left == null || (object)right == null)
            {
                return false;
            }
            // Goes to the override below, which compares by content instead of by reference.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object">Object</see> is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="Object">Object</see> to compare with the current object.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="Object">Object</see> is equal to the current object; otherwise, <see langword="false"/>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // If parameter is null return false.
            if (obj == null || GetType() != obj.GetType())
            {
                // Requires the exact runtime type, so a derived set never equals a base set with
                // the same ids.
                return false;
            }

            var set = (DAPropertyIdSet)obj;
            // SetEquals ignores order, so sets holding the same ids compare equal whatever order
            // they were added in.
            return SetEquals(set);
        }

        /// <summary>
        /// Serves as a hash function.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        /// <seealso cref="Object.GetHashCode"/>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // XOR does not depend on order, which matches SetEquals: equal sets give equal hash
            // codes whatever their enumeration order. An empty set hashes to 0.
            var result = 0;
            foreach (var id in this)
            {
                result ^= id.GetHashCode();
            }

            return result;
        }
    }
}
