using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

// ReSharper disable AccessToModifiedClosure

namespace BriviNex.EasyOpc.LiveBinding
{
    /// <summary>
    /// A component that can be bound to a list object in order to simplify binding it to controls.
    /// </summary>
    /// <remarks>
    /// To gather list entries, server descriptors specified in the <see cref="CommonBinder.Bindings"/> collection are used.
    /// </remarks>
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [CLSCompliant(true)]
    public abstract class CommonBinder : MappingBinder
    {
        /// <summary>
        /// Default value of the <see cref="ServerDescriptorTemplate"/> property.
        /// </summary>
        [NotNull]
        private static readonly ServerDescriptor DefaultServerDescriptorTemplate = ServerDescriptor.Null;

        // The constructors that the derived binders call.
        protected CommonBinder()
        {
        }

        protected CommonBinder([NotNull] IContainer container)
            : base(container)
        {
        }

        /// <inheritdoc/>
        protected override void Construct()
        {
            // Default values for properties
            base.Construct();
            ResetServerDescriptorTemplate();

            this.ServerFamilies = ServerFamilies.All;
        }

        #region Private Methods

        /// <summary>
        /// Resets the <see cref="ServerDescriptorTemplate"/> property to default value.
        /// </summary>
        private void ResetServerDescriptorTemplate()
        {
            ServerDescriptorTemplate = new ServerDescriptor(DefaultServerDescriptorTemplate);
        }

        /// <summary>
        /// Determines whether the <see cref="ServerDescriptorTemplate"/> property needs to be serialized.
        /// </summary>
        /// <returns>True if the <see cref="ServerDescriptorTemplate"/> property needs to be serialized.</returns>
        private bool ShouldSerializeServerDescriptorTemplate()
        {
            return ServerDescriptorTemplate != DefaultServerDescriptorTemplate;
        }

        #endregion

        #region Contract Invariant Methods

#if CONTRACTS_FULL

        /// <summary>
        /// Contract invariant object.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
        private void ObjectInvariant()
        {
            // ReSharper disable ImplicitlyCapturedClosure

            Contract.Invariant(DefaultServerDescriptorTemplate != null);

            Contract.Invariant(this._serverDescriptorTemplate != null);

            // ReSharper restore ImplicitlyCapturedClosure
        }

#endif

        #endregion

        #region Private Fields

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptorTemplate;

        #endregion

        #region Public Properties

        /// <summary>
        /// Template for OPC server descriptor in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC server descriptor in newly added bindings.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [DefaultValue(typeof(ServerDescriptor), "")]
        [PropertyBehavior(true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptorTemplate
        {
            get
            {
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);

                return this._serverDescriptorTemplate;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                this._serverDescriptorTemplate = value;
            }
        }

        /// <summary>
        /// OPC server families.
        /// </summary>
        [Browsable(false)]
        [Category("Source")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected ServerFamilies ServerFamilies
        {
            get { return this._serverFamilies; }
            set { this._serverFamilies = value; }
        }

        private ServerFamilies _serverFamilies;

        #endregion
    }
}
