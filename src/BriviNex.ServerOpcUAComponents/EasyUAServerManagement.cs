using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Allows static management and configuration of the EasyUAServer object.
	/// </summary>
	/// <seealso cref='EasyUAServer' />
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Designable]
    [DisplayName("AlleRo Server Management")]
	[Description("Allows static management and configuration of the EasyUAServer object.")]
    [System.Runtime.InteropServices.Guid("C2D22546-2A0F-4CFE-B4C8-31B3B01B522B")]
    [ToolboxBitmap(typeof(EasyUAServerManagement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, " + AssemblyNames.UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, " + AssemblyNames.UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, " + AssemblyNames.UnitTestLib)]
    [ExceptionContractAnnotation(true)]
    public sealed class EasyUAServerManagement : EasyUAServerManagementCore
    {
		/// <summary>
		/// Initializes a new instance of EasyUAServerManagement object.
		/// </summary>
        [ThrowsNothing]
        public EasyUAServerManagement()
        {
        }

		/// <summary>
		/// Initializes a new instance of EasyUAServerManagement object.
		/// </summary>
		/// <param name="serverManagement">
		/// Source for initial configuration object properties.
		/// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServerManagement
        (
            [NotNull] EasyUAServerManagement serverManagement
        )
            : base(Always.PassThroughNonNull(serverManagement, nameof(serverManagement)))
        {
        }

		/// <summary>
		/// Initializes a new instance of EasyUAServerManagement object.
		/// </summary>
		/// <param name="container">
		/// Container to add this instance to.
		/// </param>
        /// <remarks>
        /// Used by Container to create instances of configuration components.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServerManagement
        (
            [NotNull] IContainer container
        )
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Cloning is not supported; always throws <see cref="NotSupportedException"/>.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private static EasyUAServerManagement DeepClone()
        {
            // The static method never returns, so the NotNull and ThrowsNothing attributes do not
            // describe its behavior; the error id tags the exception for lookup.
            throw (new NotSupportedException()).SetErrorId("BriviNex.{5952CDEC}");
        }

        /// <summary>
        /// A default, shared instance of the server.
        /// </summary>
        [Category("Utility")]
        [Description("A default, shared instance of the server object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Shared Instance")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        public EasyUAServer SharedInstance
        {
            // Reads the static instance from EasyUAServer, so every management object exposes the
            // same server.
            [ThrowsNothing]
            get { return EasyUAServer.SharedInstance; }
            // The setter exists so designers can write the property back; it accepts only the
            // current shared instance and changes nothing.
            [Throws(typeof(ArgumentNullException))]
            [Throws(typeof(ArgumentException))]
            set
            {
                // A null value fails here before the identity comparison below is made.
                Always.RequiresNotNull(value, nameof(value));
                // ReSharper disable once ExceptionNotThrown
                Always.Requires(value == EasyUAServer.SharedInstance, "Changing the value of EasyUAServer shared instance is not supported.");
            }
        }

        /// <summary>
        /// Creates a deep copy...
        /// </summary>
        public override object Clone()
        {
            // Always ends in NotSupportedException thrown by DeepClone.
            return DeepClone();
        }

        /// <summary>
        /// Resets the server to state after it has been constructed.
        /// </summary>
        [ThrowsNothing]
        private void ResetSharedInstance()
        {
            // Resets the one shared server, which affects every user of
            // EasyUAServer.SharedInstance.
            SharedInstance.Reset();
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref='EasyUAServerManagement.SharedInstance'/>
        /// should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeSharedInstance()
        {
            // A fresh core instance serves as the baseline of default values and is disposed when
            // the comparison ends.
            using (var defaultServer = new EasyUAServerCore())   // Default instance (has all-default values)
            {
                // Serialized only when some value differs from the defaults, so an untouched
                // shared instance writes nothing.
                return !SharedInstance.ValueEquals(defaultServer);
            }
        }
	}
}
