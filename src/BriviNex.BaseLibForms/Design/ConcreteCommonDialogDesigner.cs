namespace BriviNex.BaseLib.Forms.Design
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.ComponentModel.Design;
    using BriviNex.BaseLib.ComponentModel.Extensions;
    using BriviNex.BaseLib.Forms.Design.Extensions;
    using BriviNex.BaseLib.Testing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Design-time settings for a concrete class derived from <see cref="CommonDialog"/>.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ConcreteCommonDialogDesigner : FormsComponentDesigner
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConcreteCommonDialogDesigner()
        {
            // The verb is created once and reused by the cached Verbs collection.
            _testDialogVerb = new CommandVerb(Resource1.ConcreteCommonDialogDesigner_Verbs_TestDialog, TestDialog,
                OnCommandVerbUnexpectedError);
        }

        /// <summary>
        /// Gets a reference to the component being designer.
        /// </summary>
        [CanBeNull]
        public CommonDialog CommonDialog
        {
            // A component that is not a CommonDialog throws InvalidCastException. A null component
            // gives null.
            get { return (CommonDialog)Component; }
        }

        /// <summary>
        /// If <c>true</c>, the <see cref="Verbs"/> collection will contain the reference to the <see cref="CommandVerb"/> object
        /// for the "Test dialog" verb.
        /// </summary>
        public virtual bool SupportsTestDialog
        {
            // Read only when Verbs is first built. Changing the answer after that does not add or
            // remove the verb.
            get { return true; }
        }

        /// <summary>Gets the design-time action lists supported by the component associated with the designer.</summary>
        /// <returns>The design-time action lists supported by the component associated with the designer.</returns>
        [ItemNotNull]
        [NotNull]
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // Optimization
                if (_verbs == null)
                {
                    // The collection is built on the first read and reused. The verb is appended
                    // only once.
                    _verbs = base.Verbs;
                    if (SupportsTestDialog)
                        _verbs.Add(_testDialogVerb);
                }
                return _verbs;
            }
        }

        /// <summary>Verifies that the object invariant holds true for this instance.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void TestDialog()
        {
            // The dialog runs modally on the designed component itself. Closing it can update its
            // properties, for example a chosen file name, so the change is reported afterwards.
            CommonDialog.ShowDialog();
            CommonDialog.NotifyDesignerOfChange();
        }

        [NotNull]
        private readonly CommandVerb _testDialogVerb;
        [CanBeNull]
        [ItemNotNull]
        private DesignerVerbCollection _verbs;
    }
}
