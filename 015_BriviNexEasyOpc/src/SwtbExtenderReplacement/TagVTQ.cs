using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    /// <summary>
    /// A class encapsulating the TagVTQ.
    /// </summary>
    [ComVisible(false)]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public sealed class TagVTQ : ITagVTQ
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TagVTQ"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId)
        {
            // Every constructor checks itemId before assigning ItemID, so a null argument raises
            // ArgumentNullException under the parameter name itemId rather than the setter's
            // value.
            Contract.Requires<ArgumentNullException>(itemId != null, nameof(itemId));

            // Only the item ID is set here; Value and Error stay null, and Quality, ScanRate and
            // Deadband stay 0, with Timestamp at DateTime.MinValue.
            ItemID = itemId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagVTQ"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, [CanBeNull] object initialValue)
        {
            Contract.Requires<ArgumentNullException>(itemId != null, nameof(itemId));

            ItemID = itemId;
            // The initial value is stored as given, null included; Timestamp and Quality are left
            // at their defaults rather than being stamped.
            Value = initialValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagVTQ"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, int scanRate, float deadband)
        {
            Contract.Requires<ArgumentNullException>(itemId != null, nameof(itemId));

            ItemID = itemId;
            ScanRate = scanRate;
            // ScanRate and Deadband are stored without range checks, so negative or out-of-range
            // numbers pass through unchanged.
            Deadband = deadband;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagVTQ"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, int quality, DateTime timestamp, [CanBeNull] object initialValue, float deadband)
        {
            Contract.Requires<ArgumentNullException>(itemId != null, nameof(itemId));

            ItemID = itemId;
            // Quality is taken as any int; nothing here keeps it within 0 to 255.
            Quality = quality;
            Timestamp = timestamp;
            Value = initialValue;
            Deadband = deadband;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TagVTQ"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TagVTQ([NotNull] string itemId, [CanBeNull] Exception error)
        {
            Contract.Requires<ArgumentNullException>(itemId != null, nameof(itemId));

            ItemID = itemId;
            // Error may be null here, which gives the same state as the one-argument constructor.
            Error = error;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// <para>Read-write.</para>
        /// Float representing the Deadband value (percent) for this  E-VTQ.
        /// </summary>
        /// <value>The Deadband (percent) associated with this item.</value>
        /// <remarks>
        /// The Deadband value is a percentage value accurate to one decimal point. For example, specifying 12.4 (percent) for the Deadband property sets the actual PercentDeadband property to 12.4. You must use this value exactly (accurate to one decimal point). However, a provider may or may not support or guarantee notification of each additional one-point increment.<br/>
        /// When the Deadband is set to zero, a provider is obligated to notify the client of all VTQ changes on this item.
        /// </remarks>
        public float Deadband
        {
            // A Deadband of 0 is also the default, so instances built without a deadband ask for
            // every change.
            get;
            set;
        }

        /// <summary>
        /// <para>Read-write.</para>
        /// The error associated with this item, or null.
        /// </summary>
        public Exception Error
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Read-write.</para>
        /// String representing the item's full identifier.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ItemID
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                // The getter promises a non-null result, which holds only because every
                // constructor assigns ItemID and the setter rejects null.
                return this._itemId;
            }
            set
            {
                // Reassigning ItemID follows the same null rule as construction, so the non-null
                // guarantee on the getter survives later writes.
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                this._itemId = value;
            }
        }

        /// <summary>
        /// <para>Read-Write.</para>
        /// Return the transmission quality indicator(value from 0 - 255) for the corresponding I-VTQ item attribute.
        /// </summary>
        public int Quality
        {
            // Quality is not tied to Error; both can be set at once, and neither clears the other.
            get;
            set;
        }

        /// <summary>
        /// <para>Read-write.</para>
        /// The requested scan rate.
        /// </summary>
        /// <value>The scan rate in milliseconds used for updating this data item.</value>
        /// <remarks>
        /// The <see cref="ScanRate"/> property allows the client to specify the server polling cycle associated with this item.
        /// Note that a server may or may not support the requested scan rate, but it must provide notification when the data is actually updated in the cache.
        /// The specified timing refers to the server cache; it does not refer to device polling by the server. Some servers, however, may synchronize device polling with the cache update cycles.
        /// </remarks>
        public int ScanRate
        {
            // ScanRate stays 0 unless the three-argument constructor or the setter assigns it.
            get;
            set;
        }

        /// <summary>
        /// <para>Read-Write.</para>
        /// Return the timestamp for the corresponding I-VTQ item attribute.
        /// </summary>
        public DateTime Timestamp
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Read-Write.</para>
        /// Value of Read, Write or ReadOnWrite operation for this I-VTQ.
        /// </summary>
        public object Value
        {
            get;
            set;
        }

        #endregion

        #region Private Fields

        private string _itemId;

        #endregion
    }
}
