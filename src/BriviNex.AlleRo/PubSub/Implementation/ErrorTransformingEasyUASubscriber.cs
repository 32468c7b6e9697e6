/*
 * Base for subscribers that act as their own IExceptionTransformer. GetService hands out this
 * object for that interface. For other services, it asks the attribute-based interface factory for
 * a proxy over the inner service, with this object as transformer, and falls back to the plain
 * service when no proxy is made. Dataset message event args coming back from the inner subscriber
 * have any exception replaced by the result of TransformException. Subclasses implement
 * TransformException, and GetDataItem gives them lazy access to the message's subscription
 * descriptor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Transformation;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// Abstract AlleRo subscriber class that handles various kinds of exceptions.
    /// </summary>
    internal abstract class ErrorTransformingEasyUASubscriber : DelegatingEasyUASubscriber, IExceptionTransformer
    {
        // ----------------------------------------------------------------------
        //
        //  Construction
        //
        // ----------------------------------------------------------------------

        protected ErrorTransformingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
            : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber))) { }

        // ----------------------------------------------------------------------
        //
        //  IExceptionTransformer implementation
        //
        // ----------------------------------------------------------------------

        public abstract Exception TransformException(
            FunctionalList<Exception> reverseExceptionPath,
            Func<object, object> getDataItemFunction, 
            int operandCount,
            [CallerMemberName] string methodOrEventName = "");

        // ----------------------------------------------------------------------
        //
        //  DelegatingEasyUASubscriber overrides
        //
        // ----------------------------------------------------------------------

        [CanBeNull]
        private static object GetDataItem(
            [NotNull] IEasyUASubscriber subscriber,
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments,
            [NotNull] object key)
        {
            // Non-string keys become null here. They fall through with every unrecognized string
            // and return null.
            switch (key as string)
            {
                case "DataSetSubscriptionDescriptor": return subscribeDataSetArguments.DataSetSubscriptionDescriptor;
            }

            return null;
        }

        protected override bool DataSetSubscriptionDescriptorTransformationCanFail => false;

        protected override bool DoesInterceptDataSetMessage => true;

        protected override bool DoesTransformBackDataSetMessageEventArgsExceptArguments => true;

        protected override object GetService(Type serviceType, bool isRequired)
        {
            // Returning this object lets anyone resolving IExceptionTransformer from this
            // subscriber reach the override of TransformException.
            if (serviceType == typeof(IExceptionTransformer))
                return this;

            var nextService = base.GetService(serviceType, isRequired);
            // When no further service exists, null is passed on and nothing is wrapped.
            if (nextService == null)
                return null;

            // The proxy exposes the requested interface over the inner service and uses this
            // object as exception transformer.
            var transformedService = AttributeBasedTransformedInterfaceFactory.Instance.Create(
                        serviceType, new [] { serviceType }, typeof(IExceptionTransformer), nextService, this, this);

            // If the factory gives no proxy, the caller still gets the untransformed inner
            // service.
            return transformedService ?? nextService;
        }

        protected override EasyUADataSetMessageEventArgs TransformBackDataSetMessageEventArgsExceptArguments(EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
        {
            // The base transformation runs first, so exception processing works on the args the
            // base produced.
            dataSetMessageEventArgs = base.TransformBackDataSetMessageEventArgsExceptArguments(dataSetMessageEventArgs);
            // The name is passed explicitly. If it were omitted, CallerMemberName would fill in
            // "ProcessDataSetMessageEventArgs" instead of the event name.
            ProcessDataSetMessageEventArgs(dataSetMessageEventArgs, "DataSetMessage");
            return dataSetMessageEventArgs;
        }

        private void ProcessDataSetMessageEventArgs([NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs, [NotNull] string methodOrEventName)
        {
            var exception = dataSetMessageEventArgs.Exception;
            // Args without an exception are returned untouched.
            if (exception != null)
            {
                // The path has a single element, so its head and last item are the same exception.
                // The count of -1 means no bracketed count appears in the operation name. The
                // lambda reads the descriptor from this message's Arguments only when a
                // transformer asks for it.
                dataSetMessageEventArgs.Exception = TransformException(
                    FunctionalList.One(exception),
                    key => GetDataItem(this.InnerSubscriber, dataSetMessageEventArgs.Arguments, key),
                    -1,
                    methodOrEventName);
            }
        }
    }
}
