using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Engine;
using DAUtilitiesBase = BriviNex.EasyOpc.DataAccess.DAUtilities;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Represents the OPC Data Access client.
    /// </summary>
    [Serializable]
    // ReSharper disable once BadNamespaceForComAttribute
    [Guid("6B0B5307-BCB6-4953-A832-BFCF952F7561")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAClient))]
    [ComSourceInterfaces(typeof(DEasyDAClientEvents))]
    [ComVisible(true)]
    [MembersFrom(typeof(_NotifyingWidget))]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorInstanceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [InstancesAttribute("BriviNex.EasyOpcFactory.DataAccess.EasyDAClientInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    [Designable]
    [DisplayName("Easy OPC-DA Client")]
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
    [ToolboxBitmap(typeof(EasyDAClient))]
    [CLSCompliant(true)]
    public sealed class EasyDAClient : EasyDAClientCore, _EasyDAClient
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyDAClient() // "new()", for COM
        {
            // Only a COM activation gets a licensing context. It is tagged with the COM interface
            // type, so licensing can tell COM use apart from .NET use. Instances created from .NET
            // code keep their default context.
            if (Globals.ActivatedByCom(1))
                ((ILicensingContextHolder)this).Context = LicensingContextExtension.AddContextType(
                    LicensingContext.Empty, typeof(ComTypes._EasyDAClient));
        }

        /// <summary>
        /// Constructor of a copy.
        /// </summary>
        /// <param name="client">An entity to copy from.</param>
        /// <exception cref="ArgumentNullException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     <paramref name="client"/> is <see langword="null" />.
        ///     <span class="VersionInfo">Version 3.5</span>
        /// </div>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyDAClient([NotNull] EasyDAClient client)
            : base(client.PassThroughNonNull(nameof(client)))
        {
        }

        /// <summary>
        /// Constructor taking the <see cref="IConfiguration"/> object.
        /// </summary>
        /// <param name="configuration">The configuration object.</param>
        /// <exception cref="ArgumentNullException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     <paramref name="configuration"/> is <see langword="null" />.
        ///     <span class="VersionInfo">Version 5.45</span>
        /// </div>
        /// </exception>
        [CLSCompliant(false)]
        [Throws(typeof(ArgumentNullException))]
        public EasyDAClient([NotNull] IConfiguration configuration)
            : base(configuration.PassThroughNonNull(nameof(configuration)))
        {
        }

        /// <summary>
        /// Constructor taking the <see cref="IContainer"/> object as a parameter.
        /// Useful with Visual Studio designer.
        /// </summary>
        /// <param name="container">The container to add this object to.</param>
        /// <exception cref="ArgumentNullException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     <paramref name="container"/> is <see langword="null" />.
        ///     <span class="VersionInfo">Version 3.5</span>
        /// </div>
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyDAClient([NotNull] IContainer container)
            : base(container.PassThroughNonNull(nameof(container)))
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private EasyDAClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="EasyDAClient"/> class.
        /// </summary>
        /// <returns>The new instance.</returns>
        [ThrowsNothing]
        [NotNull]
        public static EasyDAClient Create()
        {
            // Gives COM and scripting hosts a factory that runs the same default constructor,
            // including the COM activation check.
            return new EasyDAClient();
        }

        #endregion

        /// <summary>
        /// Accessor to a shared instance of the <see cref="EasyDAClient"/> object.
        /// </summary>
        /// <value>The shared instance of the <see cref="EasyDAClient"/> object.</value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static EasyDAClient SharedInstance
        {
            [ThrowsNothing]
            get
            {
                // The Lazy default creates the instance on first access through the parameterless
                // constructor, with thread-safe initialization, so concurrent first readers share
                // one instance.
                return LazySharedInstance.Value;
            }
        }

        #region Internal implementation - privates

        /// <summary>
        /// Lazy initialization helper for the <see cref="SharedInstance"/> property.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy<EasyDAClient> LazySharedInstance
            = new Lazy<EasyDAClient>();

        #endregion

        #region Clone

        /// <summary>
        /// Creates a cloned copy of this instance.
        /// </summary>
        /// <returns>The cloned copy.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so whatever the base copy constructor
            // carries over also defines what a clone holds.
            return this.DeepClone();
        }

        /// <summary>
        /// Creates a cloned copy of this instance.
        /// </summary>
        /// <returns>The cloned copy.</returns>
        [ThrowsNothing]
        [NotNull]
        EasyDAClient DeepClone()
        {
            return new EasyDAClient(this);
        }

        #endregion

        #region Explicit COM interface object members

        /// <summary>
        /// Gets the type of this instance.
        /// </summary>
        Type _EasyDAClient.GetType()
        {
            // The COM interface exposes GetType explicitly. base.GetType() returns the runtime
            // type, EasyDAClient.
            return base.GetType();
        }

        /// <summary>
        /// Resets this instance of the component to its default state.
        /// </summary>
        void _EasyDAClient.Reset()
        {
            // This maps the COM Reset call onto the base reset, which returns the component to its
            // default state.
            base.Reset();
        }

        #endregion

        #region Property access

        /// <summary>
        /// Resets the <see cref="SharedInstance"/> property.
        /// </summary>
        [ThrowsNothing]
        void ResetSharedInstance()
        {
            // This resets the state of the shared instance; the instance itself is not replaced.
            EasyDAClient.SharedInstance.Reset();
        }

        /// <summary>
        /// Used internally.
        /// </summary>
        [ThrowsNothing]
        bool ShouldSerializeSharedInstance()
        {
            // A fresh EasyDAClientCore is built only to compare with, and it is disposed right
            // away. ReferenceEquals between two distinct objects is false, so this method always
            // returns true.
            using (var defaultValue = new EasyDAClientCore())
                return (!ReferenceEquals(EasyDAClient.SharedInstance, defaultValue));
        }

        #region Explicit COM interface property implementation

        /// <seealso cref="ComTypes._EasyDAClient"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClient.DisplayString => this.ToString();

        /// <seealso cref="ComTypes._EasyDAClient"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _AliasProvider _EasyDAClient.AliasProvider
        {
            get => (_AliasProvider)this.AliasProvider;
            // The null check runs before the cast, so a null value gets ArgumentNullException. A
            // non-null object that does not implement IAliasProvider throws InvalidCastException
            // instead.
            set => this.AliasProvider = (IAliasProvider)value.PassThroughNonNull(nameof(value));
        }

        /// <seealso cref="ComTypes._EasyDAClient"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyDAClient.CustomReference
        {
            [ThrowsNothing]
            get => this.CustomReference;
            [ThrowsNothing]
            set => this.CustomReference = value ?? "";
        }

        /// <seealso cref="ComTypes._EasyDAClient"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAInstanceParameters))]
        EasyDAInstanceParameters _EasyDAClient.InstanceParameters
        {
            get => this.InstanceParameters;
            set
            {
                // Null is rejected here, as the InvalidValue attribute declares with
                // ArgumentNullException, so the core property never receives null from COM.
                value.RequiresNotNull(nameof(value));
                this.InstanceParameters = value;
            }
        }

        /// <seealso cref="ComTypes._EasyDAClient"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [PropertyBehavior(true)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        EasyDAAdaptableParameters _EasyDAClient.IsolatedParameters
        {
            get => this.IsolatedParameters;
            set
            {
                // Same null rule as InstanceParameters: null throws ArgumentNullException, and the
                // current parameters stay in place.
                value.RequiresNotNull(nameof(value));
                this.IsolatedParameters = value;
            }
        }

        /// <seealso cref="ComTypes._EasyDAClient"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ValueLimits(0, int.MaxValue)]
        int _EasyDAClient.PullItemChangedQueueCapacity
        {
            get => this.PullItemChangedQueueCapacity;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // The capacity must be zero or more, matching ValueLimits(0, int.MaxValue). A
                // negative value throws ArgumentOutOfRangeException, and the stored capacity is
                // left unchanged.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                this.PullItemChangedQueueCapacity = value;
            }
        }

        #endregion

        #endregion

        #region COM interface methods (explicit implementation)

        /// <summary>
        /// This method browses for OPC items.
        /// </summary>
        /// <param name="serverDescriptor">Description of the server to browse.</param>
        /// <param name="nodeDescriptor">Description of the node to browse.</param>
        /// <returns>An array of strings containing the OPC access paths of OPC items.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to or the operation requested is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        object[] _EasyDAClient.BrowseAccessPaths(object serverDescriptor, object nodeDescriptor)
        {
            // Checking nulls before the casts below means a null argument throws
            // ArgumentNullException, not a NullReferenceException. Wrong types still throw
            // InvalidCastException.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));

            this.ComMethodProlog();
            try
            {
                // The strongly typed result is boxed into object[] because COM callers receive a
                // variant array.
                return this.BrowseAccessPaths((ServerDescriptor)serverDescriptor, (DANodeDescriptor) nodeDescriptor)
                    .Cast<object>()
                    .ToArray();
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method browses for OPC items.
        /// </summary>
        /// <param name="serverDescriptor">Description of the server to browse.</param>
        /// <param name="nodeDescriptor">Description of the node to browse.</param>
        /// <returns>A list of strings containing the OPC access paths of OPC items.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.BrowseAccessPathList(
            object serverDescriptor,
            object nodeDescriptor)
        {
            // Same null preconditions as BrowseAccessPaths, checked again here so the error names
            // the argument before the delegated call.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));

            // The call goes back through the COM interface method, so that method's null checks,
            // prolog and exception unwrap also apply. As a result the prolog runs twice for this
            // call.
            this.ComMethodProlog();
            return new ElasticVector(((ComTypes._EasyDAClient) this)
                .BrowseAccessPaths(serverDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// This method browses for OPC branches.
        /// </summary>
        /// <param name="machineName">The name of the machine where the server resides.</param>
        /// <param name="serverClass">The programmatic identifier of the server to connect to.</param>
        /// <param name="parentItemId">Item ID of the parent item.</param>
        /// <returns>A collection containing the description of the branches.</returns>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        DANodeElementCollection _EasyDAClient.BrowseBranches(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string parentItemId)
        {
            this.ComMethodProlog();
            try
            {
                // Null strings from COM become empty strings before delegation. An empty machine
                // name means the local machine, as the parameter documentation states.
                return this.BrowseBranches(machineName ?? "", serverClass ?? "", parentItemId ?? "");
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method browses for OPC leaves.
        /// </summary>
        /// <param name="machineName">The name of the machine where the server resides.
        /// For a local server, pass an empty string.</param>
        /// <param name="serverClass">The programmatic identifier of the server to connect to.</param>
        /// <param name="parentItemId">Item ID of the parent item.</param>
        /// <returns>A collection containing the description of back-end OPC items.</returns>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        DANodeElementCollection _EasyDAClient.BrowseLeaves(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string parentItemId)
        {
            this.ComMethodProlog();
            try
            {
                // The same null-to-empty mapping as BrowseBranches applies to all three strings.
                return this.BrowseLeaves(machineName ?? "", serverClass ?? "", parentItemId ?? "");
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method browses for OPC items or branches.
        /// </summary>
        /// <param name="serverDescriptor">Description of the server to browse.</param>
        /// <param name="parentNodeDescriptor">Description of the parent node to browse.</param>
        /// <param name="browseParameters">Additional parameters for browsing.</param>
        /// <returns>A collection containing the description of either branches or OPC items.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        DANodeElementCollection _EasyDAClient.BrowseNodes(
            object serverDescriptor,
            object parentNodeDescriptor,
            object browseParameters)
        {
            // All three descriptors are required. A null value fails here, before any connection
            // to the server is attempted.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            parentNodeDescriptor.RequiresNotNull(nameof(parentNodeDescriptor));
            browseParameters.RequiresNotNull(nameof(browseParameters));

            this.ComMethodProlog();
            try
            {
                return this.BrowseNodes(
                    (ServerDescriptor) serverDescriptor,
                    (DANodeDescriptor) parentNodeDescriptor,
                    (DABrowseParameters) browseParameters);
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method browses for properties that are available for an item.
        /// </summary>
        /// <param name="serverDescriptor">Description of the server to connect to.</param>
        /// <param name="nodeDescriptor">Description of the node to browse.</param>
        /// <returns>A collection containing the description of the properties.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to or the requested item ID is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        DAPropertyElementCollection _EasyDAClient.BrowseProperties(
            object serverDescriptor,
            object nodeDescriptor)
        {
            // Both descriptors must be non-null; a wrong type throws InvalidCastException at the
            // casts below.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));

            this.ComMethodProlog();
            try
            {
                return this.BrowseProperties((ServerDescriptor) serverDescriptor, (DANodeDescriptor) nodeDescriptor);
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method obtains a list of available OPC Data Access servers on a specific computer.
        /// </summary>
        /// <param name="location">The network name with optional scheme components to locate the server machine.
        /// For a local machine, pass a blank string.</param>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        /// <returns>A collection of elements that describe servers.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        ServerElementCollection _EasyDAClient.BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location)
        {
            this.ComMethodProlog();
            try
            {
                // A null location becomes a blank string, which the parameter documentation
                // defines as the local machine.
                return this.BrowseServers(location ?? "");
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method changes the subscription to the item.
        /// </summary>
        /// <param name="handle">The handle used to identify the subscription to the item to change.</param>
        /// <param name="requestedUpdateRate">The update rate, in milliseconds (ms),
        /// which is requested from the OPC server.</param>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Specification of the server to connect to or the requested item ID is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     Opening of the connection to the server failed.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void _EasyDAClient.ChangeItemSubscription(int handle, int requestedUpdateRate)
        {
            // The update rate is validated before the message pump runs and before it is converted
            // to DAGroupParameters.
            DAUtilitiesBase.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));

            this.ComMethodProlog();
            this.ChangeItemSubscription(handle, (DAGroupParameters)requestedUpdateRate);
        }

        /// <summary>
        /// This method changes the parameters of multiple item subscriptions, given in a list.
        /// </summary>
        /// <param name="argumentsList">The list of arguments.</param>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation requested is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void _EasyDAClient.ChangeItemSubscriptionList(IList argumentsList)
        {
            // Null list elements are rejected here. The list is then copied to an array and sent
            // through the COM array method, which checks the elements again.
            argumentsList.RequiresAllNotNull(nameof(argumentsList));

            this.ComMethodProlog();
            var array = argumentsList.Cast<object>().ToArray();
            ((ComTypes._EasyDAClient)this).ChangeMultipleItemSubscriptions(array);
        }

        /// <summary>
        /// This method changes the parameters of multiple item subscriptions, given in an array.
        /// </summary>
        /// <param name="argumentsArray">The array of subscriptions to be changed; each element must be an
        /// instance of <see cref="DAHandleGroupArguments"/>.</param>
        /// <exception cref="OpcOperationException">
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation requested is invalid.
        /// </div>
        /// <div class="CaptionedContent">
        ///     <span class="Caption">condition</span>
        ///     The operation failed on the server, due to an error in the other than the client (caller).
        /// </div>
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void _EasyDAClient.ChangeMultipleItemSubscriptions(object argumentsArray)
        {
            // The argument must be a COM variant array, so casting to object[] fails for any other
            // shape. Each element must be a DAHandleGroupArguments, or Cast throws when the array
            // is materialized.
            argumentsArray.RequiresNotNull(nameof(argumentsArray));
            ((object[])argumentsArray).RequiresAllNotNull(nameof(argumentsArray));

            this.ComMethodProlog();
            this.ChangeMultipleItemSubscriptions(
                ((object[])argumentsArray).Cast<DAHandleGroupArguments>().ToArray());
        }

        /// <summary>
        /// This method allows getting values of multiple OPC item properties, in a single call.
        /// </summary>
        /// <param name="argumentsArray">The array of the property arguments.</param>
        /// <returns>An array of results, one for each element of the arguments array.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object[] _EasyDAClient.GetMultiplePropertyValues(object argumentsArray)
        {
            // Elements must be DAPropertyArguments. The results stay in the same order as the
            // arguments and are boxed for COM.
            argumentsArray.RequiresNotNull(nameof(argumentsArray));
            ((object[])argumentsArray).RequiresAllNotNull(nameof(argumentsArray));

            this.ComMethodProlog();
            return this.GetMultiplePropertyValues(
                ((object[]) argumentsArray).Cast<DAPropertyArguments>().ToArray())
                .Cast<object>()
                .ToArray();
        }

        /// <summary>
        /// This method allows getting the value of an OPC item property, in a single request.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item ID in the server's address space.</param>
        /// <param name="propertyId">The ID of a property to query.</param>
        /// <returns>The value of the property.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="OpcOperationException">
        /// The request cannot be performed due to an environmental problem, e.g.
        /// the connection to the server could not be established, or the server failed to perform
        /// the operation requested.
        /// </exception>
        object _EasyDAClient.GetPropertyValue(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId,
            int propertyId)
        {
            this.ComMethodProlog();
            try
            {
                // The COM signature carries the property ID as a signed int. The cast to uint
                // keeps the bit pattern, so negative inputs map to large IDs; for example, -1
                // becomes 4294967295. They are not rejected.
                return this.GetPropertyValue(machineName ?? "", serverClass ?? "", itemId ?? "", (DAPropertyId)(uint)propertyId);
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method allows getting values of multiple OPC item properties, given in a list.
        /// </summary>
        /// <param name="argumentsList">The list of arguments.</param>
        /// <returns>A list of the results.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.GetPropertyValueList(IList argumentsList)
        {
            // Unlike the array form, a list element of the wrong type throws InvalidCastException
            // inside ToArray, before any server call.
            argumentsList.RequiresAllNotNull(nameof(argumentsList));

            this.ComMethodProlog();
            var resultArray = this.GetMultiplePropertyValues(argumentsList.Cast<DAPropertyArguments>().ToArray());
            return new ElasticVector(resultArray);
        }

        /// <summary>
        /// This method gets a service dynamically, by its type's simple name or FullName.
        /// </summary>
        /// <param name="serviceTypeName">The simple name or full name of the service type.</param>
        /// <returns>An instance of the service, if available; <see langword="null"/> otherwise.</returns>
        object _EasyDAClient.GetServiceByName(string serviceTypeName)
        {
            this.ComMethodProlog();
            try
            {
                // A null name is turned into an empty string. What an empty name finds depends on
                // the core lookup.
                return this.GetServiceByName(serviceTypeName ?? "");
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method reads value of an OPC item.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.
        /// This is a network name, Universal naming convention (UNC) name, or blank for the local machine.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item ID in the server's address space.</param>
        /// <returns>The value, timestamp, and quality of an OPC item that has been read.</returns>
        /// <exception cref="OpcOperationException">
        /// The request cannot be performed due to an environmental problem, e.g.
        /// the connection to the server could not be established, or the server failed to perform
        /// the operation requested.
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        DAVtq _EasyDAClient.ReadItem(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId)
        {
            this.ComMethodProlog();
            try
            {
                // Null strings become empty strings, as in the other single-item calls.
                return this.ReadItem(machineName ?? "", serverClass ?? "", itemId ?? "");
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method allows reading of multiple OPC items in a single call.
        /// </summary>
        /// <param name="argumentsList">Arguments for the requested read operation.</param>
        /// <returns>A list of results, containing the value, timestamp and quality of the OPC items read,
        /// in the same order as the elements of the <paramref name="argumentsList"/> argument.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.ReadItemList(IList argumentsList)
        {
            // Elements must be DAReadItemArguments. The result vector keeps the input order.
            argumentsList.RequiresAllNotNull(nameof(argumentsList));

            this.ComMethodProlog();
            var returnValue = this.ReadMultipleItems(argumentsList.Cast<DAReadItemArguments>().ToArray());
            return new ElasticVector(returnValue);
        }

        /// <summary>
        /// This method reads the value of an OPC item. Unlike <see cref="_EasyDAClient.ReadItem(string,string,string)"/>,
        /// this method returns just the item's value, but not the timestamp or quality.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.
        /// This is a network name, Universal naming convention (UNC) name, or blank for the local machine.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item ID in the server's address space.</param>
        /// <returns>The value of the OPC item.</returns>
        /// <exception cref="OpcOperationException">
        /// The request cannot be performed due to an environmental problem, e.g.
        /// the connection to the server could not be established, or the server failed to perform
        /// the operation requested.
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object _EasyDAClient.ReadItemValue(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId)
        {
            this.ComMethodProlog();
            try
            {
                // Returns only the value, without timestamp or quality; null strings are mapped to
                // empty strings.
                return this.ReadItemValue(machineName ?? "", serverClass ?? "", itemId ?? "");
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method allows reading of multiple OPC item values in a single call.
        /// </summary>
        /// <param name="argumentsList">The list of arguments for the requested read operation.</param>
        /// <returns>A list of the OPC item values read.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.ReadItemValueList(IList argumentsList)
        {
            // Same element-type rule as ReadItemList, but only the values are returned.
            argumentsList.RequiresAllNotNull(nameof(argumentsList));

            this.ComMethodProlog();
            var resultArray = this.ReadMultipleItemValues(argumentsList.Cast<DAReadItemArguments>().ToArray());
            return new ElasticVector(resultArray);
        }

        /// <summary>
        /// This method allows reading of multiple OPC items in a single call.
        /// </summary>
        /// <param name="argumentsArray">An array of arguments for the requested read
        /// operation.</param>
        /// <returns>An array of results, containing the value, timestamp and quality of the OPC items read.
        /// The array will always have the same number of elements as there were
        /// elements in the <paramref name="argumentsArray"/> argument.
        /// The order of results will be the same as the order of values
        /// in the <paramref name="argumentsArray"/> argument.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object[] _EasyDAClient.ReadMultipleItems(object argumentsArray)
        {
            // Null checks come first, then the cast to object[]; the results are boxed in input
            // order.
            argumentsArray.RequiresNotNull(nameof(argumentsArray));
            ((object[])argumentsArray).RequiresAllNotNull(nameof(argumentsArray));

            this.ComMethodProlog();
            var returnValue = this.ReadMultipleItems(((object[])argumentsArray).Cast<DAReadItemArguments>().ToArray());
            return returnValue.Cast<object>().ToArray();
        }

        /// <summary>
        /// This method allows reading of multiple OPC item values in a single call.
        /// </summary>
        /// <param name="argumentsArray">An array of arguments for the requested read
        /// operation.</param>
        /// <returns>An array of OPC item values.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object[] _EasyDAClient.ReadMultipleItemValues(object argumentsArray)
        {
            argumentsArray.RequiresNotNull(nameof(argumentsArray));
            ((object[])argumentsArray).RequiresAllNotNull(nameof(argumentsArray));

            this.ComMethodProlog();
            // This calls the extension method explicitly, so the value-only overload is chosen
            // over any member with the same name.
            var returnValue = IEasyDAClientExtension.ReadMultipleItemValues(this,
                ((object[])argumentsArray).Cast<DAReadItemArguments>().ToArray());
            return returnValue.Cast<object>().ToArray();
        }

        /// <summary>
        /// This method subscribes to an OPC item.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.
        /// This is a network name, Universal naming convention (UNC) name, or blank for the local machine.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item identifier in the server's address space.</param>
        /// <param name="requestedUpdateRate">The update rate, in milliseconds (ms), which is requested from the OPC server.</param>
        /// <returns>A subscription handle which can be used for removing the subscription.
        /// This handle is passed to the ItemChanged event.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        int _EasyDAClient.SubscribeItem(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId,
            int requestedUpdateRate)
        {
            // The rate is validated before the pump runs and before the subscription is created.
            DAUtilitiesBase.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));

            this.ComMethodProlog();
            // Returns the subscription handle; the same handle is later used to unsubscribe and
            // appears in ItemChanged events.
            return this.SubscribeItem(machineName ?? "", serverClass ?? "", itemId ?? "", requestedUpdateRate);
        }

        /// <summary>
        /// Allows subscribing to multiple OPC items in a single call.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsList">List of parameters
        ///   to be used when adding  subscriptions to the items.</param>
        /// <returns>A list of handles returned by the item subscription requests,
        ///   in the same order of item subscriptions as for the argumentsList parameter.
        /// </returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.SubscribeItemList(IList itemSubscriptionArgumentsList)
        {
            // Elements must be EasyDAItemSubscriptionArguments. The handles come back boxed and in
            // input order.
            itemSubscriptionArgumentsList.RequiresAllNotNull(nameof(itemSubscriptionArgumentsList));

            this.ComMethodProlog();
            return new ElasticVector(
                this.SubscribeMultipleItems(itemSubscriptionArgumentsList.Cast<EasyDAItemSubscriptionArguments>().ToArray())
                    .Cast<object>()
                    .ToArray());
        }

        /// <summary>
        /// Allows subscribing to multiple OPC items in a single method call.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">An array of element descriptions to be used when adding
        ///   the item change subscriptions.</param>
        /// <returns>An array of handles returned by the item subscription requests,
        ///   in the same order of item subscriptions as for the argumentsArray parameter.
        /// </returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object[] _EasyDAClient.SubscribeMultipleItems(object itemSubscriptionArgumentsArray)
        {
            // Each array element must be EasyDAItemSubscriptionArguments; the handles are returned
            // in the same order.
            itemSubscriptionArgumentsArray.RequiresNotNull(nameof(itemSubscriptionArgumentsArray));
            ((object[])itemSubscriptionArgumentsArray).RequiresAllNotNull(nameof(itemSubscriptionArgumentsArray));

            this.ComMethodProlog();
            var returnValue = this.SubscribeMultipleItems(
                ((object[])itemSubscriptionArgumentsArray).Cast<EasyDAItemSubscriptionArguments>().ToArray());
            return returnValue.Cast<object>().ToArray();
        }

        /// <summary>
        /// Allows unsubscribing from previous subscription of OPC items in a single call.
        /// </summary>
        /// <param name="handlesToUnsubscribe">The handles to OPC item subscriptions that are to be unsubscribed.
        /// The handles are returned from <see cref="_EasyDAClient.SubscribeItemList"/> and indicated
        /// in ItemChanged events.</param>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void _EasyDAClient.UnsubscribeItemList(IList handlesToUnsubscribe)
        {
            // The list is copied into an array and passed to the array form, which converts each
            // handle to int.
            handlesToUnsubscribe.RequiresAllNotNull(nameof(handlesToUnsubscribe));

            this.ComMethodProlog();
            var array = handlesToUnsubscribe.Cast<object>().ToArray();
            ((ComTypes._EasyDAClient) this).UnsubscribeMultipleItems(array);
        }

        /// <summary>
        /// Allows unsubscribing from previous subscription of OPC items in a single call.
        /// </summary>
        /// <param name="handlesToUnsubscribe">An array the handles to OPC item subscriptions  that are to be unsubscribed.
        /// The handles are returned from <see cref="_EasyDAClient.SubscribeItemList"/> and indicated
        /// in ItemChanged events.</param>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void _EasyDAClient.UnsubscribeMultipleItems(object handlesToUnsubscribe)
        {
            handlesToUnsubscribe.RequiresNotNull(nameof(handlesToUnsubscribe));

            this.ComMethodProlog();
            // Handles arrive as a COM variant array of boxed values. Each one is converted with
            // the invariant culture, so strings and other numeric types are accepted. Values that
            // cannot be converted, or are out of range, throw during enumeration, possibly after
            // earlier handles were taken. Unlike the other array methods, elements are not checked
            // for null first; Convert.ToInt32 turns a null element into 0.
            this.UnsubscribeMultipleItems(((object[])handlesToUnsubscribe).Select<object, int>(o => Convert.ToInt32(o, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// This method unsubscribes from an OPC item.
        /// </summary>
        /// <param name="handle">The handle of the subscription to remove.</param>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void _EasyDAClient.UnsubscribeItem(int handle)
        {
            this.ComMethodProlog();
            // The handle is passed straight to the core without any check of its own.
            this.UnsubscribeItem(handle);
        }

        /// <summary>
        /// This method writes value, quality and timestamp to an OPC item.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item ID in the server's address space.</param>
        /// <param name="value">The value to write to the OPC item.</param>
        /// <param name="timestamp">The timestamp of the item being written.</param>
        /// <param name="quality">The quality of the OPC item being written.</param>
        /// <exception cref="OpcOperationException">
        /// The request cannot be performed due to an environmental problem, e.g.
        /// the connection to the server could not be established, or the server failed to perform
        /// the operation requested.
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void  _EasyDAClient.WriteItem(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId,
            object value,
            DateTime timestamp,
            DAQualities quality)
        {
            this.ComMethodProlog();
            try
            {
                // The timestamp is routed through OADateRoundtrip with DateTimeKind.Utc. A COM
                // DATE has no kind, so the value is treated as UTC before it reaches the core
                // write. The quality enum is cast to the DAQuality struct and is not range-checked
                // here.
                this.WriteItem(machineName ?? "", serverClass ?? "", itemId ?? "", value,
                    OADateRoundtrip.Take(timestamp, DateTimeKind.Utc), (DAQuality)quality);
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// This method allows writing of multiple OPC items in a single call.
        /// </summary>
        /// <param name="argumentsList">Arguments for the requested write
        /// operation.</param>
        /// <returns>A list of results, one for each OPC item written.
        /// The list will always have the same number of elements as there were
        /// elements in the <paramref name="argumentsList"/> argument.
        /// The order of results will be the same as the order of values
        /// in the <paramref name="argumentsList"/> argument.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.WriteItemList(IList argumentsList)
        {
            // Elements must be DAItemVtqArguments. There is one result per element, in input
            // order.
            argumentsList.RequiresAllNotNull(nameof(argumentsList));

            this.ComMethodProlog();
            var resultArray = this.WriteMultipleItems(argumentsList.Cast<DAItemVtqArguments>().ToArray());
            return new ElasticVector(resultArray.Cast<object>().ToArray());
        }

        /// <summary>
        /// This method writes value to an OPC item.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item ID in the server's address space.</param>
        /// <param name="value">The value to write to the OPC item.</param>
        /// <exception cref="OpcOperationException">
        /// The request cannot be performed due to an environmental problem, e.g.
        /// the connection to the server could not be established, or the server failed to perform
        /// the operation requested.
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        void  _EasyDAClient.WriteItemValue(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId,
            object value)
        {
            this.ComMethodProlog();
            try
            {
                // The value is passed unchanged; only the strings are null-mapped.
                this.WriteItemValue(machineName ?? "", serverClass ?? "", itemId ?? "", value);
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        /// <summary>
        /// Allow writing multiple OPC item values in a single call.
        /// </summary>
        /// <param name="argumentsList">Arguments for the requested write
        /// operation.</param>
        /// <returns>A list of results of the write request.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        _ElasticVector _EasyDAClient.WriteItemValueList(IList argumentsList)
        {
            // Elements must be DAItemValueArguments; the results keep the input order.
            argumentsList.RequiresAllNotNull(nameof(argumentsList));

            this.ComMethodProlog();
            var returnValue = this.WriteMultipleItemValues(argumentsList.Cast<DAItemValueArguments>().ToArray());
            return new ElasticVector(returnValue);
        }

        /// <summary>
        /// Allow writing multiple OPC items in a single call.
        /// </summary>
        /// <param name="argumentsArray">List of arguments for the requested write
        /// operation.</param>
        /// <returns>An array of elements, each containing an error code for the corresponding element written.
        /// The array will always have the same number of elements as there were
        /// elements in the <paramref name="argumentsArray"/> argument.
        /// The order of results will be the same as the order of values
        /// in the <paramref name="argumentsArray"/> argument.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object[] _EasyDAClient.WriteMultipleItems(object argumentsArray)
        {
            // As in the list form, there is one result per element, boxed for COM.
            argumentsArray.RequiresNotNull(nameof(argumentsArray));
            ((object[])argumentsArray).RequiresAllNotNull(nameof(argumentsArray));

            this.ComMethodProlog();
            var returnValue = this.WriteMultipleItems(((object[])argumentsArray).Cast<DAItemVtqArguments>().ToArray());
            return returnValue.Cast<object>().ToArray();
        }

        /// <summary>
        /// Allow writing multiple OPC item values in a single call.
        /// </summary>
        /// <param name="argumentsArray">Arguments for the requested write
        /// operation.</param>
        /// <returns>Result of the write request.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        object[] _EasyDAClient.WriteMultipleItemValues(object argumentsArray)
        {
            // Elements must be DAItemValueArguments; the results are returned boxed as a variant
            // array.
            argumentsArray.RequiresNotNull(nameof(argumentsArray));
            ((object[])argumentsArray).RequiresAllNotNull(nameof(argumentsArray));

            this.ComMethodProlog();
            var returnValue = this.WriteMultipleItemValues(((object[])argumentsArray).Cast<DAItemValueArguments>().ToArray());
            return returnValue.Cast<object>().ToArray();
        }

        /// <summary>
        /// Picks up the instance that triggered the last raising of the <c>ItemChanged</c> event, without using COM events.
        /// </summary>
        /// <param name="millisecondsTimeout">The time-out in milliseconds or -1 for infinite time-out.</param>
        /// <returns>The event instance or <see langword="null"/> if the time-out was hit.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        EasyDAItemChangedEventArgs _EasyDAClient.PullItemChanged(int millisecondsTimeout)
        {
            // The time-out is validated before the message pump runs, so an invalid value fails
            // without pumping. The same order (validate, then pump) holds in every method in this
            // region.
            Always.Requires(millisecondsTimeout.IsValidTimeout(), nameof(millisecondsTimeout));

            this.ComMethodProlog();
            return this.PullItemChanged(millisecondsTimeout);
        }

        /// <summary>
        /// Picks up the instances that triggered the last raising of the <c>ItemChanged</c> event, without using COM events.
        /// </summary>
        /// <param name="maximumCount">Maximum number of instances to obtain.</param>
        /// <param name="millisecondsTimeout">The time-out in milliseconds or -1 for infinite time-out.</param>
        /// <returns>The list of the instances or <see langword="null"/> if the time-out was hit.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// A parameter value is invalid.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector _EasyDAClient.PullItemChangeList(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            int millisecondsTimeout)
        {
            // At least one change must be requested; zero or a negative count is rejected before
            // any waiting starts.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // The time-out must pass IsValidTimeout, and the documentation allows -1 for infinite.
            // This check passes no exception type, unlike the maximumCount check above it.
            Always.Requires(millisecondsTimeout.IsValidTimeout(), nameof(millisecondsTimeout));

            this.ComMethodProlog();
            var resultArray = this.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
            // A null result from the core means the time-out elapsed, and it is passed on as null,
            // not as an empty vector. COM callers must test for Nothing before reading any
            // entries.
            if (resultArray == null)
                return null;
            return new ElasticVector(resultArray);
        }

        /// <summary>
        /// Picks up the instances that triggered the last raising of the <c>ItemChanged</c> event, without using COM events.
        /// </summary>
        /// <param name="maximumCount">Maximum number of instances to obtain.</param>
        /// <param name="millisecondsTimeout">The time-out in milliseconds or -1 for infinite time-out.</param>
        /// <returns>The array of the instances or <see langword="null"/> if the time-out was hit.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// A parameter value is invalid.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] _EasyDAClient.PullMultipleItemChanges(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            int millisecondsTimeout)
        {
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            Always.Requires(millisecondsTimeout.IsValidTimeout(), nameof(millisecondsTimeout));

            this.ComMethodProlog();
            var resultArray = this.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
            // Same time-out rule as the list variant: null is passed through unchanged, so callers
            // can tell "nothing arrived in time" apart from an empty batch.
            if (resultArray == null)
                return null;
            return resultArray.Cast<object>().ToArray();
        }

        /// <summary>
        /// This method waits for values of multiple OPC items.
        /// </summary>
        /// <param name="itemGroupArgumentsList">Parameters related to a group of items.</param>
        /// <param name="minimumQuality">The minimum quality accepted as a good result.</param>
        /// <param name="millisecondsTimeout">The time-out in milliseconds or -1 for infinite time-out.</param>
        /// <returns>A list of the item values.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="ArgumentOutOfRangeException">
        /// A parameter value is invalid.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        _ElasticVector _EasyDAClient.WaitForMultipleItemValueList(
            IList itemGroupArgumentsList,
            object minimumQuality,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // The quality and the time-out are both required. Here an invalid time-out throws
            // ArgumentOutOfRangeException explicitly.
            itemGroupArgumentsList.RequiresAllNotNull(nameof(itemGroupArgumentsList));
            minimumQuality.RequiresNotNull(nameof(minimumQuality));
            Always.Requires<ArgumentOutOfRangeException>(millisecondsTimeout.IsValidTimeout(), nameof(millisecondsTimeout));

            this.ComMethodProlog();
            var requestArray = itemGroupArgumentsList.Cast<DAItemGroupArguments>().ToList();
            // The minimumQuality object is cast to DAQuality. Any other type throws
            // InvalidCastException after the pump has run.
            var returnValue = IEasyDAClientExtension2.WaitForMultipleItemValues(this, requestArray, (DAQuality)minimumQuality, millisecondsTimeout);
            return new ElasticVector(returnValue);
        }

        /// <summary>
        /// This method waits for values of multiple OPC items.
        /// </summary>
        /// <param name="itemGroupArgumentsArray">Parameters related to a group of items.</param>
        /// <param name="minimumQuality">The minimum quality accepted as a good result.</param>
        /// <param name="millisecondsTimeout">The time-out in milliseconds or -1 for infinite time-out.</param>
        /// <returns>An array of the item values.</returns>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="ArgumentOutOfRangeException">
        /// A parameter value is invalid.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        object[] _EasyDAClient.WaitForMultipleItemValues(
            object itemGroupArgumentsArray,
            object minimumQuality,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // Checks run in this order: the array is not null, no element is null, the quality is
            // not null, and the time-out is valid. All of them run before any pumping or waiting.
            itemGroupArgumentsArray.RequiresNotNull(nameof(itemGroupArgumentsArray));
            ((object[]) itemGroupArgumentsArray).RequiresAllNotNull(nameof(itemGroupArgumentsArray));
            minimumQuality.RequiresNotNull(nameof(minimumQuality));
            Always.Requires<ArgumentOutOfRangeException>(millisecondsTimeout.IsValidTimeout(), nameof(millisecondsTimeout));

            this.ComMethodProlog();
            var requestArray = ((object[])itemGroupArgumentsArray).Cast<DAItemGroupArguments>().ToList();
            var returnValue = IEasyDAClientExtension2.WaitForMultipleItemValues(this, requestArray, (DAQuality)minimumQuality, millisecondsTimeout);
            return returnValue.Cast<object>().ToArray();
        }

        /// <summary>
        /// This method waits for an item in an OPC server to change in a way that satisfies certain criteria.
        /// </summary>
        /// <param name="machineName">The name of the machine where the OPC server resides.</param>
        /// <param name="serverClass">The programmatic identifier of the OPC server.</param>
        /// <param name="itemId">The OPC item ID in the server's address space.</param>
        /// <param name="requestedUpdateRate">The update rate, in milliseconds (ms), which is requested from the OPC server.</param>
        /// <param name="millisecondsTimeout">The time-out in milliseconds or -1 for infinite time-out.</param>
        /// <returns>The value of the item which satisfied the criteria.</returns>
        /// <exception cref="OpcOperationException">
        /// The request cannot be performed due to an environmental problem, e.g.
        /// the connection to the server could not be established, or the server failed to perform
        /// the operation requested.
        /// </exception>
        /// <seealso cref="ComTypes._EasyDAClient"/>
        /// <exception cref="ArgumentOutOfRangeException">
        /// A parameter value is invalid.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        object _EasyDAClient.WaitForItemValue(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            string serverClass,
            string itemId,
            int requestedUpdateRate,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // Both the rate and the time-out are validated before the pump, so invalid input never
            // starts a subscription.
            DAUtilitiesBase.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            Always.Requires<ArgumentOutOfRangeException>(millisecondsTimeout.IsValidTimeout(), nameof(millisecondsTimeout));

            this.ComMethodProlog();
            try
            {
                // An empty or null itemId becomes an item descriptor built from an empty string,
                // with no separate check. The update rate becomes DAGroupParameters through a
                // conversion operator. Only OperationException is unwrapped; the argument checks
                // above throw before the try block, so they reach the caller unchanged.
                return IEasyDAClientExtension2.WaitForItemValue(this, machineName ?? "", serverClass ?? "", (DAItemDescriptor)(itemId ?? ""), 
                    (DAGroupParameters)requestedUpdateRate, millisecondsTimeout);
            }
            catch (OperationException e) { throw e.InnerException.GetBaseException(); }
        }

        #endregion

        #region COM Helpers

        // Pumps COM messages when the instance parameters request it.
        private void ComMethodProlog()
        {
            // Runs before every COM-facing member forwards its call. When ComPumpMessages is set,
            // it drives the COM background message loop so that callers on a thread without a
            // message pump still get their calls and events delivered. The cast to
            // EasyInstanceParameters assumes InstanceParameters is always of that type; any other
            // type fails here with an InvalidCastException.
            if (((EasyInstanceParameters)this.InstanceParameters).ComPumpMessages)
            {
                Globals.ComBackgroundMessageLoop();
            }
        }
        #endregion

    }
}
