using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// An almost thorough implementation of <see cref="IEasyDAClient"/> that delegates all the calls,
    /// adding licensing information.
    /// </summary>
    [PublicAPI]
    [DesignableAttribute(false)]
    [InheritTesters(false)]
    internal class LicensingEasyDAClient : DelegatingEasyDAClient, ILicenseInfoProvider
    {
        #region Constructor and Finalizer

        /// <summary>
        /// instance supplies the licensing context and identity for every check made by this
        /// wrapper.
        /// </summary>
        public LicensingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] EasyDAClientCore instance)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Instance is not null-checked here, even though every license check dereferences it.
            this.Instance = instance;

            // The COM interface license is evaluated at most once, on first need, and the result,
            // either an exception or null, is then cached for the wrapper's lifetime.
            this._lazyComInterfaceLicensingException = new Lazy<LicensingException>(() =>
            {
                LicensingException exception = this.TryCheckComInterfaceLicense();
                // A found exception is frozen before caching because the same instance is handed
                // to every later failing call.
                return exception == null ? null : exception.Freeze();
            });

            ((ILicensing)this._commonLicensing).Start();
            ((ILicensing)this._commonLicensing).ActivateLicenses();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a copy, so other handlers sharing the original event args keep their data.
        /// </summary>
        [NotNull]
        private static EasyDAItemChangedEventArgs InvalidateEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs, [NotNull] Exception exception)
        {
            // Drop the original value and quality (avoid publishing any unlicensed data)
            var newEventArgs = new EasyDAItemChangedEventArgs(eventArgs);
            // The license failure takes the place of any original error, so the subscriber sees
            // why no data came with the event.
            newEventArgs.Exception = exception;
            // The value, timestamp and quality are removed, so no data reaches the subscriber
            // while the license is not valid.
            newEventArgs.Vtq = null;

            // Only the local parameter is reassigned. The caller's reference still points to the
            // unchanged original.
            eventArgs = newEventArgs;

            return eventArgs;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Public Properties

        [NotNull]
        public EasyDAClientCore Instance { get; }

        #endregion

        #region Implementation of IEasyDAClient

        /// <summary>
        /// Performs synchronous multiple-item read operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="DAVtqResult"/>.</returns>
        [NotNull, ItemNotNull]
        public override DAVtqResult[] ReadMultipleItems([NotNull, ItemNotNull] DAReadItemArguments[] argumentsArray)
        {
            // Read and write calls do not throw on a license failure. Each input item gets a
            // result that carries the exception, and the inner client is never called.
            Exception exception = this.TryCheckLicense();
            if (exception != null)
            {
                // One result per argument, in the same order, each keeping its caller State. An
                // empty input gives an empty array.
                return (from arguments in argumentsArray
                        select new DAVtqResult(arguments.State, exception)).ToArray();
            }

            // Reached only while the license is valid.
            return base.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Performs synchronous multiple property value get operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="ValueResult"/>.</returns>
        [NotNull, ItemNotNull]
        public override ValueResult[] GetMultiplePropertyValues([NotNull, ItemNotNull] DAPropertyArguments[] argumentsArray)
        {
            Exception exception = this.TryCheckLicense();
            if (exception != null)
            {
                return (
                    from arguments in argumentsArray select new ValueResult(arguments.State, exception)).ToArray();
            }

            return base.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Performs synchronous multiple-item write operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="OperationResult"/>.</returns>
        [NotNull, ItemNotNull]
        public override OperationResult[] WriteMultipleItems([NotNull, ItemNotNull] DAItemVtqArguments[] argumentsArray)
        {
            Exception exception = this.TryCheckLicense();
            if (exception != null)
            {
                return (from arguments in argumentsArray
                        select new OperationResult(arguments.State, exception)).ToArray();
            }

            return base.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Performs synchronous multiple item value write operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="OperationResult"/>.</returns>
        [NotNull]
        [ItemNotNull]
        public override OperationResult[] WriteMultipleItemValues(
            [NotNull] [ItemNotNull] DAItemValueArguments[] argumentsArray)
        {
            Exception exception = this.TryCheckLicense();
            if (exception != null)
            {
                return (from arguments in argumentsArray
                        select new OperationResult(arguments.State, exception)).ToArray();
            }

            return base.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Browses OPC servers on the local machine, or on the machine with the specified remote <paramref name="location"/> (computer name).
        /// </summary>
        /// <param name="location">String that represents a network path to the remote computer (UNC name or DNS name), or to the local machine (empty string or <see langword="null"/>).</param>
        /// <param name="technologies">Determines which technologies the client will accept.</param>
        /// <returns>Collection of <see cref="ServerElement"/> elements.</returns>
        /// <seealso cref="ServerExplorer.BrowseServers(String, OpcTechnologies)"/>
        [NotNull]
        [ItemNotNull]
        public override ServerElementCollection BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] [CanBeNull] string location,
            OpcTechnologies technologies)
        {
            // Unlike read and write, browse calls throw on a license failure, because the
            // collections they return have no per-item error slot.
            this.PerformLicenseCheck();
            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses child nodes of a node in OPC-DA server address space.
        /// </summary>
        /// <param name="serverDescriptor">An <see cref="ServerDescriptor"/> that identifies the OPC server.</param>
        /// <param name="parentNodeDescriptor">
        /// An <see cref="DANodeDescriptor"/> that identifies the parent node. If you specify <value>null</value>,
        /// the browsing would be rooted, i.e. child nodes of the root would be returned.
        /// </param>
        /// <param name="browseParameters">An <see cref="DABrowseParameters"/> object that determines parameters of the browse operation.</param>
        /// <returns>Collection of <see cref="DANodeElement"/> elements.</returns>
        /// <seealso cref="AddressSpaceBrowser.BrowseNodes(ServerDescriptor, DANodeDescriptor, DABrowseParameters)"/>
        [NotNull]
        [ItemNotNull]
        public override DANodeElementCollection BrowseNodes([NotNull] [ValueProvider("ServerExplorer.BrowseServers")]
            ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
        {
            this.PerformLicenseCheck();
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Browses access paths of a node in OPC-DA server address space.
        /// </summary>
        /// <param name="serverDescriptor">An <see cref="ServerDescriptor"/> that identifies the OPC server.</param>
        /// <param name="nodeDescriptor">An <see cref="DANodeDescriptor"/> that identifies the node.</param>
        /// <returns>An array of strings.</returns>
        /// <seealso cref="AddressSpaceBrowser.BrowseAccessPaths(ServerDescriptor, DANodeDescriptor)"/>
        [JetBrains.Annotations.NotNull]
        [ItemNotNull]
        public override string[] BrowseAccessPaths(
            [NotNull] [ValueProvider("ServerExplorer.BrowseServers")]
            ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            this.PerformLicenseCheck();
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Returns access properties of an item in OPC-DA server address space.
        /// </summary>
        /// <param name="serverDescriptor">An <see cref="ServerDescriptor"/> that identifies the OPC server.</param>
        /// <param name="nodeDescriptor">An <see cref="DANodeDescriptor"/> that identifies the node.</param>
        /// <returns>Collection of <see cref="DAPropertyElement"/> elements.</returns>
        /// <seealso cref="AddressSpaceBrowser.BrowseProperties(ServerDescriptor, DANodeDescriptor)"/>
        [NotNull]
        [ItemNotNull]
        public override DAPropertyElementCollection BrowseProperties(
            [NotNull] [ValueProvider("ServerExplorer.BrowseServers")]
            ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            this.PerformLicenseCheck();
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        #endregion

        #region Implementation of ILicenseInfoProvider

        [Description("Provides dictionary of license data fields and their values.")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [NotNull]
        public StringObjectDictionary LicenseInfo => this._commonLicensing.GetLicenseInfo(((ILicensingContextHolder)Instance).Context);

        #endregion

        #region Overrides of DelegatingEasyDAClient

        /// <summary>
        /// Enables the per-event transform below, so every forwarded item change is checked against
        /// the license.
        /// </summary>
        protected override bool DoesTransformBackItemChangedEventArgsExceptArguments => true;

        /// <summary>
        /// Subscription arguments are not transformed in a way that can fail. Only the outgoing
        /// events are changed.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

        #endregion

        #region Overrides of DelegatingEasyDAClient

        /// <summary>
        /// Returns an object that provides custom services.
        /// </summary>
        /// <param name="serviceType">The type of service requested.</param>
        /// <returns>
        /// An object that provides custom services; <see langword="null"/>, if the method has no
        /// custom service associated with it.
        /// </returns>
        protected override object GetService(Type serviceType)
        {
            // Answers for the license info provider with this wrapper itself. Every other service
            // type is left to the base class.
            if (serviceType == typeof(ILicenseInfoProvider))
            {
                return this;
            }

            return base.GetService(serviceType);
        }

        #endregion

        #region Licensing override

        /// <summary>
        /// Runs for every change notification, so a license that becomes invalid during a
        /// subscription blanks the events from then on.
        /// </summary>
        protected override EasyDAItemChangedEventArgs TransformBackItemChangedEventArgsExceptArguments(EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            Exception exception = this.TryCheckLicense();
            if (exception != null)
            {
                return InvalidateEventArgs(itemChangedEventArgs, exception);
            }

            return itemChangedEventArgs;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns a license failure into an OpcException so that it reaches the caller thrown, not
        /// as a return value.
        /// </summary>
        private void PerformLicenseCheck()
        {
            Exception exception = this.TryCheckLicense();
            if (exception != null)
            {
                throw OpcException.Create(exception);
            }
        }

        [CanBeNull]
        private LicensingException TryCheckComInterfaceLicense()
        {
            // Checks the ComInterface option for the instance's type. Null means the option is
            // granted.
            return EasyOpcCapabilities.Current.TryValidateLicenseOption(this.Instance.GetType(), this.Instance,
                "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "{3E3DDB4E}");
        }

        [CanBeNull]
        private LicensingException TryCheckLicense()
        {
            // Both checks below use the context of the same instance.
            LicensingContext context = ((ILicensingContextHolder)this.Instance).Context;

            // The general license is checked first. When it fails, its exception is returned and
            // the COM interface check is not made.
            LicensingException exception = this._commonLicensing.TryCheckLicenseValidity(this.Instance, context);
            if (exception != null)
            {
                return exception;
            }

            // The COM interface license is required only when the context comes from the
            // COM-facing client type.
            if (context.ContextTypes.Contains(typeof(_EasyDAClient)))
            {
                // Comes from the lazy cache, so a COM interface result found once is not evaluated
                // again.
                return this._lazyComInterfaceLicensingException.Value;
            }

            return null;
        }

        #endregion

        #region Private Fields

        [NotNull]
        private readonly Lazy<LicensingException> _lazyComInterfaceLicensingException;

        /// <summary>
        /// Created during field initialization, which runs before the constructor body that starts
        /// it and activates its licenses.
        /// </summary>
        [NotNull]
        private readonly ICommonLicensing _commonLicensing = Easy.Internal.EasyOpc.Consumer.CommonLicensingProvider.GetCommonLicensing(
            Easy.Internal.EasyOpc.Consumer.ResolvedLicensingComponentName, new[] { "Multipurpose" }, "EasyDAClient",
            EasyDAClientCore.SharedServiceProvider);

        #endregion
    }
}
