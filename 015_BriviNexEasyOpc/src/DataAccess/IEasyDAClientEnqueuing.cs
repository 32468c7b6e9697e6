using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Interface IEasyDAClientEnqueuing

    /// <summary>
    /// Provides access to enqueuing for <see cref="BriviNex.EasyOpc.DataAccess.IEasyDAClient" /> objects.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.DataAccess.IEasyDAClient" />
    [ServiceContract(SessionMode = SessionMode.Required,
    Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess")]
    [DeliveryRequirements(RequireOrderedDelivery = true)]
    [InterfaceCompositor(typeof(EasyDAClientEnqueuingCompositor))]
    [ComVisible(false)]
    [Description("Provides access to enqueuing for IEasyDAClient objects.")]
    public interface IEasyDAClientEnqueuing
    {
        /// <summary>
        /// Capacity of the event pull queue for item changes.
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
        [Description("Capacity of the event pull queue for item changes.")]
        [DataMember, PropertyBehavior(true)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValidValue(1)]
        [ValidValue(0)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        int PullItemChangedQueueCapacity { [OperationContract]get; [OperationContract]set; }
    }

    #endregion
}
