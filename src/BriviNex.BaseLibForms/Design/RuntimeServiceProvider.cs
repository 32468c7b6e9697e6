/*
 * Supplies a minimal service provider and type-descriptor context for Windows Forms UI type
 * editors used outside a design surface. It answers requests for the owner window and for an
 * editor service built around that window, and no other service. It reports no container, instance
 * or property descriptor. It approves every component change and ignores change notifications.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <remarks/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class RuntimeServiceProvider : ITypeDescriptorContext, IServiceProvider
    {
        /// <remarks/>
        [NotNull]
        private static readonly Initialize<RuntimeServiceProvider> InitializeInstance = new Initialize<RuntimeServiceProvider>();

        /// <remarks/>
        public RuntimeServiceProvider()
            : this(null)
        {
        }

        /// <remarks/>
        public RuntimeServiceProvider([CanBeNull] System.Windows.Forms.IWin32Window owner)
            {
            // Owner may be null. The internal setter can replace it later, which affects every
            // service requested after that.
            Owner = owner;
        }

        /// <remarks/>
        [NotNull]
        public static RuntimeServiceProvider SharedInstance
        {
            // Every caller reads the one static InitializeInstance field, so all of them share the
            // instance it holds.
            get { return InitializeInstance.Value; }
        }

        /// <remarks/>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <remarks/>
        [CanBeNull]
        public System.Windows.Forms.IWin32Window Owner { get; internal set; }

        /// <remarks/>
        [CanBeNull]
        public object GetService([CanBeNull] Type serviceType)
        {
            if (serviceType == typeof(System.Windows.Forms.IWin32Window))
                return Owner;
            if (serviceType == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
                return new WindowsFormsEditorService(Owner);
            // Any other type, including a null serviceType, yields null.
            return null;
        }

        /// <remarks/>
        public void OnComponentChanged()
        {
        }

        /// <remarks/>
        [CanBeNull]
        public IContainer Container
        {
            get { return null; }
        }

        /// <remarks/>
        public bool OnComponentChanging()
        {
            // return false to cancel the operation
            return true;
        }

        /// <remarks/>
        [CanBeNull]
        public object Instance
        {
            get { return null; }
        }

        /// <remarks/>
        public PropertyDescriptor PropertyDescriptor
        {
            get { return null; }
        }
    }
}
