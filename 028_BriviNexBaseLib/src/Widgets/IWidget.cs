/*
 * Declares the managed widget contract and also marks it as a WCF service contract. The contract
 * requires a session and ordered delivery, so a binding without either cannot host it, and calls
 * through one proxy reach the same service instance in the order they were sent.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Widgets
{
    /// <include file='CodeDoc/IWidget_T.xml' path='doc/target[@name="class"]/*' />
    /// <include file='CodeDoc/IWidget.xml' path='doc/target[@name="class"]/*' />
    [ContractClass(typeof(IWidgetContract))]
    [ComVisible(false)]
    [DeliveryRequirements(RequireOrderedDelivery = true)]
    [Description("A portable component.")]
    [ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib.Widgets", SessionMode = SessionMode.Required)]
    public interface IWidget
    {
        /// <summary>
        /// Under the testing attributes, the property accepts strings and treats null as invalid,
        /// to be rejected with ArgumentNullException.
        /// </summary>
        [NotNull]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ValidValues(typeof(String))]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        string CustomReference
        {
            // Each accessor is its own service operation, so reading and writing are separate
            // calls over the channel.
            [OperationContract]
            get;
            [OperationContract]
            set;
        }
    }
}
