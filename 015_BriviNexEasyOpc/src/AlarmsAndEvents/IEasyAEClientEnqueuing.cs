using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Interface IEasyAEClientEnqueuing

    /// <summary>
    /// Provides access to enqueuing for <see cref="BriviNex.EasyOpc.AlarmsAndEvents.IEasyAEClient" /> objects.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.AlarmsAndEvents.IEasyAEClient" />
    [InterfaceCompositor(typeof(EasyAEClientEnqueuingCompositor))]
    [ComVisible(false)]
    [Description("Provides access to enqueuing for IEasyAEClient objects.")]
    public interface IEasyAEClientEnqueuing
    {
        /// <summary>
        /// Capacity of the event pull queue for notifications.
        /// </summary>
        /// <value>
        /// The value of the property will automatically survive a WCF
        /// "roundtrip", i.e. if you access the object through a WCF proxy,
        /// the value will be transparently transferred to and from the server.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The capacity cannot be negative.</exception>
        /// <remarks>
        /// <note type="caution">
        /// When changing the capacity of an active queue, the expected number of items
        /// must fit the new capacity, because the possibility of not fitting all the items
        /// into the new capacity leads to unsafe situations. Decrease the capacity in advance,
        /// before the event storm, i.e. when a limited number of events is still expected.
        /// </note>
        /// </remarks>
        /// <preliminary/>
        [Description("Capacity of the event pull queue for notifications.")]
        [DataMember, PropertyBehavior(true)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValidValue(1)]
        [ValidValue(0)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        int PullNotificationQueueCapacity { get; set; }
    }

    #endregion
}
