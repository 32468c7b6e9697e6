using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Runtime.CompilerServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Application
{
    /// <summary>
    /// Allows management of the OPC UA Windows Forms application.
    /// </summary>
    [System.ComponentModel.Description("Allows management of the OPC UA Windows Forms application.")]
    [Designable]
    [DisplayName("AlleRo Forms Application")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SerializableAttribute]
    [Guid("976CB872-E783-4A7C-8D35-06D5892FD3FA")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxBitmap(typeof(EasyUAApplication))]
    public sealed class EasyUAFormsApplication : EasyUAApplication
    {
        #region Types

        /// <summary>
        /// Routes thread messages to one SystemMenu so that choosing its added command can be
        /// detected and acted on.
        /// </summary>
        private class MessageFilter : System.Windows.Forms.IMessageFilter
        {
            #region Constructor

            public MessageFilter([NotNull] SystemMenu systemMenu)
            {
                _systemMenu = systemMenu;
            }

            #endregion

            #region Private Fields

            [NotNull]
            private readonly SystemMenu _systemMenu;

            #endregion

            #region IMessageFilter Members

            /// <summary>
            /// Application.AddMessageFilter installs this filter on the thread that runs the form's
            /// message loop, and it sees every message on that thread, not only those for this
            /// form. SystemMenu decides which messages are its own. Returning true swallows the
            /// message so it is not dispatched.
            /// </summary>
            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                return _systemMenu.HandleMessage(ref m);
            }

            #endregion
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAFormsApplication"/> class.
        /// </summary>
        public EasyUAFormsApplication()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAFormsApplication"/> class based on another instance.
        /// </summary>
        /// <remarks>
        /// This is a copy constructor, used for implementing the <see cref="ICloneable.Clone"/> method.
        /// </remarks>
        public EasyUAFormsApplication([NotNull] EasyUAFormsApplication formsApplication)
            : base(formsApplication.PassThroughNonNull(nameof(formsApplication)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAFormsApplication"/>.
        /// </summary>
        /// <param name="container"> The <see cref="IContainer"/> to which this component will add itself. </param>
        /// <exception cref="ArgumentNullException"> <i>container</i> is a <see langword="null"/> reference. </exception>
        public EasyUAFormsApplication([NotNull] IContainer container)
            : base(container.PassThroughNonNull(nameof(container)))
        {
            container.RequiresNotNull(nameof(container));
        }

        //--------------------------------------------------------------------------------
        // Serialization
        //--------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAFormsApplication"/> class with serialized data.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        private EasyUAFormsApplication([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region Public Properties

        //================================================================================
        // Singleton

        /// <summary>
        /// Gets the singleton instance of <see cref="EasyUAFormsApplication"/>.
        /// </summary>
        /// <remarks>
        /// This property is useful when an instance of <see cref="EasyUAFormsApplication"/> is needed
        /// in a context where you cannot pass a component reference - for example as a default property value
        /// in a user control or user component class.
        /// </remarks>
        [NotNull]
        public static EasyUAFormsApplication Instance => LazyInstance.Value;

        #endregion

        #region Public Methods

        //================================================================================
        // System menu

        /// <summary>
        /// Adds the OPC UA application to a system menu of the specified form.
        /// </summary>
        /// <param name="form">
        /// The <see cref="System.Windows.Forms.Form"/> to which to add the OPC UA application
        /// to the system menu.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void AddToSystemMenu([NotNull] System.Windows.Forms.Form form)
        {
            form.RequiresNotNull(nameof(form));
            // State
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Defaults: certificate management is included, changing the private key password is
            // not.
            AddToSystemMenu(form, true, false);
        }

        /// <summary>
        /// Adds the OPC UA application to a system menu of the specified form, including optional OPC UA commands.
        /// </summary>
        /// <param name="form">
        /// The <see cref="System.Windows.Forms.Form"/> to which to add the OPC UA application to the system menu.
        /// </param>
        /// <param name="allowPullCertificateManagement">
        /// If <see langword="true"/>, OPC UA Certificate Management functionality will be included in the system menu.
        /// Note that this value affects the system menu when it is inserted in the first place;
        /// subsequent changes have no effect.
        /// </param>
        /// <param name="allowChangePrivateKeyPassword">
        /// If <see langword="true"/>, Change Private Key Password functionality will be included in the system menu.
        /// Note that this value affects the system menu when it is inserted in the first place;
        /// subsequent changes have no effect.
        /// </param>
        /// <seealso cref="AddToSystemMenu(System.Windows.Forms.Form)"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void AddToSystemMenu(
            [NotNull] System.Windows.Forms.Form form,
            bool allowPullCertificateManagement,
            bool allowChangePrivateKeyPassword)
        {
            form.RequiresNotNull(nameof(form));
            // State
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The first registration of a form wins. Later calls for the same form return here, so
            // any flags they pass are ignored. The table is static, so this holds across all
            // instances, not just this one.
            if (SystemMenuTable.ContainsKey(form))
            {
                return; // We are already there.
            }

            // Invoke if needed, to allow multiple forms being opened from multiple threads.
            form.InvokeIfRequired(() =>
            {
                // Create a SystemMenu object.
                var systemMenu = new SystemMenu(form);
                // Now, just put a command in it.
                systemMenu.AddCommand(
                    "&Administer OPC UA Application...",
                    () => OnAdministerOpcUAApplication(form, allowPullCertificateManagement, allowChangePrivateKeyPassword),
                    true
                    );

                // Do not forget to add a message filter so that clicking a menu item works...
                var messageFilter = new MessageFilter(systemMenu);
                System.Windows.Forms.Application.AddMessageFilter(messageFilter);
                form.Disposed += (sender, args) => System.Windows.Forms.Application.RemoveMessageFilter(messageFilter);

                // Store.
                SystemMenuTable.Add(form, systemMenu);
            });
        }

        /// <summary>
        /// Implements the <see cref="ICloneable"/> interface.
        /// </summary>
        /// <returns>See <see cref="ICloneable"/>.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Copies through the copy constructor, so what gets copied is decided by the base class.
        /// </summary>
        [NotNull]
        private EasyUAFormsApplication DeepClone()
        {
            return new EasyUAFormsApplication(this);
        }

        /// <summary>
        /// Handles the request from system menu to administer the OPC UA application.
        /// </summary>
        private void OnAdministerOpcUAApplication(
            [NotNull] System.Windows.Forms.Form form,
            bool allowPullCertificateManagement,
            bool allowChangePrivateKeyPassword)
        {
            // BeginInvoke only queues the dialog on the form's thread. The menu message finishes
            // being filtered before the dialog opens, instead of the dialog running inside the
            // message filter. Each request wraps the shared client in a new selector.
            form.BeginInvoke
            (
                new System.Windows.Forms.MethodInvoker(
                () => this.UIAdministerApplication
                (
                    form,
                    new EasyUAClientSelector(EasyUAClient.SharedInstance),
                    allowPullCertificateManagement,
                    allowChangePrivateKeyPassword
                ))
            );
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// For the singleton instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly System.Lazy<EasyUAFormsApplication> LazyInstance =
            new System.Lazy<EasyUAFormsApplication>();

        /// <summary>
        /// Keys are held weakly, so a form that is garbage-collected drops out without explicit
        /// removal. Each SystemMenu stays alive exactly as long as its form.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly
            ConditionalWeakTable<System.Windows.Forms.Form, SystemMenu>
            SystemMenuTable = new ConditionalWeakTable<System.Windows.Forms.Form, SystemMenu>();

        #endregion
    }
}
