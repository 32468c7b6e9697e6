using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides a tool-strip item.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    internal class XXXToolStripItemProvider : ToolStripItemProviderBase
    {
        // constructor -- DefaultCtorTester -----------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="XXXToolStripItemProvider"/> class.
        /// </summary>
        public XXXToolStripItemProvider()
        {
        }

        // constructor -- DesignerInteraction ---------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="XXXToolStripItemProvider"/> class.
        /// </summary>
        /// <param name="container">Container to add the item to immediately after it's created.</param>
        public XXXToolStripItemProvider([JetBrains.Annotations.NotNull] IContainer container)
        {
            // Joining the container lets it track and dispose this provider with its other
            // components. A null container throws here, so the designer path always needs one.
            container.Add(this);
        }

        // method -------------------------------------------------------------

        /// <summary>
        /// When implemented in a descendant class, gets the tool-strip items for the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that indicates the request context. Optional.</param>
        /// <returns>
        /// The tool-strip items.
        /// </returns>
        public override System.Collections.Generic.IEnumerable<ToolStripItem> GetToolStripItems(ITypeDescriptorContext context)
        {
            List<ToolStripItem> list = new List<ToolStripItem>();
            // A new item is built on every call, so callers never share instances and each set can
            // be placed on a different strip. The caller owns the returned items, including
            // disposing them.
            ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("XXX");
            list.Add(toolStripMenuItem);
            // Returning an array copy rather than the list keeps callers from adding to or
            // removing from the working list. The result always holds exactly one item, whatever
            // the context.
            return list.ToArray();
        }
    }
}
