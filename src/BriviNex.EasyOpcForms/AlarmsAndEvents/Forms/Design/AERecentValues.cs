/*
 * Static, process-wide store of the last values picked in the Alarms & Events designer editors,
 * read as starting points on the next edit. The attribute and category ids are checked on every
 * write, while the condition and subcondition names take any string or null. The node descriptor
 * setter stores a newly constructed descriptor instead of the instance passed in. Because the
 * members are static, every editor instance reads and writes the same values, and the ids start at
 * zero, which the editors take to mean no value.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design
{
    /// <summary>
    /// Holds single values that are made available for designers by default.
    /// </summary>
    #region Attribute declarations
    #endregion
    internal static class AERecentValues
    {
        #region Static

        /// <summary>
        /// Attribute id.
        /// </summary>
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MinValue + 0)]
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MinValue + 1)]
        [BriviNex.BaseLib.Testing.ValidValue(
            1000L)]
        [BriviNex.BaseLib.Testing.ValidValue(
            99999999L)]
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MaxValue - 1)]
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MaxValue)]

        [BriviNex.BaseLib.Testing.InvalidValue(
            System.Int64.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            System.Int32.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            -2000, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            -1, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            (long)System.UInt32.MaxValue + 1, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            System.Int64.MaxValue, typeof(System.ArgumentOutOfRangeException))]

        public static long AttributeId
        {
            // Returns the last stored id, 0 until a first successful set.
            get { return _attributeId; }
            set
            {
                // The test attributes above list 0 through UInt32.MaxValue as valid, and -1 and
                // UInt32.MaxValue + 1 as cases that must throw. A rejected value throws before the
                // field changes, so the previous id survives, and the exception names "value" and
                // carries the rejected number.
                if (!AEUtilities.IsValidAttributeId(value))
                    throw new System.ArgumentOutOfRangeException("value", value, null);
                _attributeId = value;
            }
        }

        /// <summary>
        /// Backing field, written only after the setter's check passes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static long _attributeId;

        /// <summary>
        /// Category identifier.
        /// </summary>
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MinValue + 0)]
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MinValue + 1)]
        [BriviNex.BaseLib.Testing.ValidValue(
            1000L)]
        [BriviNex.BaseLib.Testing.ValidValue(
            99999999L)]
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MaxValue - 1)]
        [BriviNex.BaseLib.Testing.ValidValue(
            (long)System.UInt32.MaxValue)]

        [BriviNex.BaseLib.Testing.InvalidValue(
            System.Int64.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            System.Int32.MinValue, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            -2000, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            -1, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            (long)System.UInt32.MaxValue + 1, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(
            System.Int64.MaxValue, typeof(System.ArgumentOutOfRangeException))]

        public static long CategoryId
        {
            // Returns 0 until a category is set; the attribute, condition and subcondition editors
            // start their category lookup from this value.
            get { return _categoryId; }
            set
            {
                // Same rule as AttributeId, using the category check: a rejected value throws
                // ArgumentOutOfRangeException and the stored id stays as it was.
                if (!AEUtilities.IsValidCategoryId(value))
                    throw new System.ArgumentOutOfRangeException("value", value, null);
                _categoryId = value;
            }
        }

        /// <summary>
        /// Backing field, changed only after a category id passes the check.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static long _categoryId;
        
        /// <summary>
        /// Condition name.
        /// </summary>
        [CanBeNull]
        public static string ConditionName
        {
            // Unvalidated and nullable, so the condition editor may store null here from its
            // dialog; the subcondition editor uses it as its starting condition name.
            get;
            set;
        }

        /// <summary>
        /// Holds the descriptor built in the NodeDescriptor setter; it is never the caller's own
        /// instance.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static AENodeDescriptor _nodeDescriptor;

        /// <summary>
        /// Node descriptor.
        /// </summary>
        [CanBeNull]
        public static AENodeDescriptor NodeDescriptor
        {
            get
            {
                // Returns the stored instance itself, so each read sees the same object.
                return _nodeDescriptor;
            }
            set
            {
                // A null value stays null; otherwise a new descriptor is built from the given one,
                // which means a later reassignment of the caller's reference does not affect what
                // is stored.
                _nodeDescriptor = (value == null ? null : new AENodeDescriptor(value));
            }
        }

        /// <summary>
        /// Subcondition name.
        /// </summary>
        [CanBeNull]
        public static string SubconditionName
        {
            // Written by the subcondition editor after a drop-down pick; no validation, and null
            // is allowed.
            get;
            set;
        }

        #endregion
    }
}
