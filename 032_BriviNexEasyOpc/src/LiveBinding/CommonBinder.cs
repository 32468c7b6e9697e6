/*
 * Gives live binding containers a shared server descriptor template for newly added bindings and a
 * set of server families for design-time browsing. The Construct override sets up both state
 * values once the base setup is done. Contract invariants and postconditions keep the template
 * non-null. The Reset and ShouldSerialize pair follows the designer naming pattern for the
 * ServerDescriptorTemplate property.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.LiveBinding
{
    /// <summary>
    /// Base class for the live binding containers CommonDataSource and CommonObjectSource.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ToolboxItem(false)]
    public abstract class CommonBinder : MappingBinder
    {
        #region DefaultServerDescriptorTemplate

        /// <summary>
        /// Static default that ResetServerDescriptorTemplate builds each instance's starting
        /// template from, so instances do not start by holding this shared object itself.
        /// </summary>
        [NotNull]
        private static readonly ServerDescriptor DefaultServerDescriptorTemplate = ServerDescriptor.Null;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance with a specific container.
        /// </summary>
        /// <param name="container">Container this instance will be automatically added to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected CommonBinder([NotNull] IContainer container)
            : base(container)
        {
            // The base constructor has already received the container by the time this check runs,
            // because C# runs the base initializer first.
            ContractUtils.RequiresNotNull(container, "container");
        }

        /// <summary>
        /// Static invariant: the default template field is never null for the life of the type.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(DefaultServerDescriptorTemplate != null);
        }

        #endregion
        #region ServerDescriptorTemplate property

        /// <summary>
        /// The template for the initial <see cref="EasyOpcServerDescriptor"/> in the
        /// newly added DataView-es.
        /// </summary>
        /// <value>
        /// <see cref="ServerDescriptor"/> value. Never <c>null</c>.
        /// </value>
        [DefaultValue(typeof(ServerDescriptor), "")]
        [Description("Template for OPC server descriptor in newly added bindings.")]
        [NotNull]
        [PropertyBehavior(designable: true)]
        [Category("Templates")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public ServerDescriptor ServerDescriptorTemplate
        {
            get
            {
                // Getters promise a non-null descriptor with a non-null ProgId, and the exact
                // object stored in the field.
                Contract.Ensures(Contract.Result<ServerDescriptor>() != null);
                Contract.Ensures(Contract.Result<ServerDescriptor>().ProgId != null);
                Contract.Ensures(_serverDescriptorTemplate == Contract.Result<ServerDescriptor>());

                return _serverDescriptorTemplate;
            }
            set
            {
                // Null is rejected with ArgumentNullException, matching the InvalidValue attribute
                // on the property.
                ContractUtils.RequiresNotNull(value, "value");
                Contract.Ensures(_serverDescriptorTemplate == value);

                _serverDescriptorTemplate = value;
            }
        }

        #endregion
        #region Design-time related

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptorTemplate;

        protected override void Construct()
        {
            // Base setup runs first, and only then is this class's own state assigned.
            base.Construct();

            // The template is set through the property setter, so its non-null check also applies
            // to the default.
            ResetServerDescriptorTemplate();

            // Flags combine with bitwise OR, so design-time browsing covers both the server type
            // family and the enumerator family.
            ServerFamilies = ServerFamilies.ServerType | ServerFamilies.Enumerator;
        }

        /// <summary>
        /// By the designer naming pattern, this is the reset action for ServerDescriptorTemplate,
        /// and Construct also uses it to set the first value.
        /// </summary>
        protected void ResetServerDescriptorTemplate()
        {
            ServerDescriptorTemplate = new ServerDescriptor(DefaultServerDescriptorTemplate);
        }

        /// <summary>
        /// By the designer naming pattern, the property is written out only when this returns true,
        /// that is, when the template differs from the default under ServerDescriptor's inequality
        /// operator.
        /// </summary>
        protected bool ShouldSerializeServerDescriptorTemplate()
        {
            return ServerDescriptorTemplate != DefaultServerDescriptorTemplate;
        }

        /// <summary>
        /// Specifies server families used in the design-time server browsing.
        /// </summary>
        /// <remarks>
        /// Design-time only!
        /// </remarks>
        [Category("Source")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected ServerFamilies ServerFamilies { get; set; }

        #endregion

        /// <summary>
        /// Per-instance invariant; it holds once Construct has assigned the template, and the
        /// setter keeps it by rejecting null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serverDescriptorTemplate != null);
        }

    }
}
