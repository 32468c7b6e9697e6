using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design
{
    /// <summary>
    /// A repository for "recently used" values in the Toolkit's design-time user interface.
    /// </summary>
    [ComVisible(false)]
    public static class RecentValues
    {
        /// <summary>
        /// Gets or sets the attribute ID.
        /// </summary>
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x7fffffffffffffff, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(0xfffffffeL)]
        [ValidValue(0xffffffffL)]
        public static long AttributeId { get; set; }

        /// <summary>
        /// Gets or sets the category ID.
        /// </summary>
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x7fffffffffffffff, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(0xfffffffeL)]
        [ValidValue(0xffffffffL)]
        public static long CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the condition's name.
        /// </summary>
        [CanBeNull]
        public static string ConditionName { get; set; }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static AENodeDescriptor _nodeDescriptor;

        /// <summary>
        /// Gets the node descriptor.
        /// </summary>
        [CanBeNull]
        public static AENodeDescriptor NodeDescriptor
        {
            get => _nodeDescriptor;
            set
            {
                // A new descriptor is built from value, and null clears the stored node. The
                // attribute and category IDs are held as long, but their listed valid values run
                // only from 0 through 0xFFFFFFFF, which is the unsigned 32-bit range.
                _nodeDescriptor = (value is null) ? null : new AENodeDescriptor(value);
            }
        }

        /// <summary>
        /// Gets or sets the subcondition's name.
        /// </summary>
        [CanBeNull]
        public static string SubconditionName { get; set; }
    }
}
