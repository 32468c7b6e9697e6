/*
 * Implements the generic server provider interface by passing each call, with its arguments
 * unchanged, to an inner provider given at construction, and returning whatever that provider
 * returns. Every member is virtual, so a derived class overrides only the calls it needs to
 * intercept and calls the base member to continue down the chain, as the licensing provider in
 * this document does.
 */
using BriviNex.EasyOpc.UA.NodeSpace;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation
{
    internal abstract class ForwardingUAGenericServerProvider : IUAGenericServerProvider
    {
        /// <summary>
        /// The provider all calls end up at; it is set once and never replaced, so one wrapper
        /// always forwards to the same target.
        /// </summary>
        [NotNull]
        private readonly IUAGenericServerProvider _innerGenericServerProvider;

        protected ForwardingUAGenericServerProvider([NotNull] IUAGenericServerProvider innerGenericServerProvider)
        {
            _innerGenericServerProvider = innerGenericServerProvider;
        }

        [CanBeNull]
        public virtual object GetService([NotNull] System.Type serviceType)
        {
            return _innerGenericServerProvider.GetService(serviceType);
        }

        public virtual bool AddDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            return _innerGenericServerProvider.AddDataSubscription(serverOperationContext, dataVariable,
                dataSubscription);
        }

        public virtual void ConversionError(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            UADataVariableConversionAction action, UAServiceResult serviceResult)
        {
            _innerGenericServerProvider.ConversionError(serverOperationContext, dataVariable, action, serviceResult);
        }

        public virtual void ModifyDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            _innerGenericServerProvider.ModifyDataSubscription(serverOperationContext, dataVariable, dataSubscription);
        }

        /// <summary>
        /// The out parameter is assigned by the inner provider, so an override that does not call
        /// this base member must assign attributeData itself.
        /// </summary>
        public virtual void Read(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            out UAAttributeData attributeData)
        {
            _innerGenericServerProvider.Read(serverOperationContext, dataVariable, out attributeData);
        }

        public virtual void RemoveDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            _innerGenericServerProvider.RemoveDataSubscription(serverOperationContext, dataVariable, dataSubscription);
        }

        /// <summary>
        /// The status code comes straight from the inner provider; an override can return its own
        /// code instead and skip the write entirely.
        /// </summary>
        public virtual UAStatusCode Write(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            UAAttributeData attributeData)
        {
            return _innerGenericServerProvider.Write(serverOperationContext, dataVariable, attributeData);
        }
    }
}
