/*
 * Sets up the base collection editor for PluginSetupCollection by assigning its parameters once,
 * in the constructor: a clone attempt is enabled, add and remove are allowed, ordering is off, and
 * the dialog gets the "Large" size factor and a fixed title.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    #region Public Types

    /// <summary>
    /// Editor form for the PluginSetupCollection class.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
        Justification = "Built-in .NET interface name (ICollection) needs not to be propagated")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PluginSetupCollectionEditor : CollectionEditor2
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public PluginSetupCollectionEditor()
            : base(typeof(PluginSetupCollection))
        {
            // These assignments run after the base constructor has finished, so they replace any
            // values CollectionEditor2 gave these parameters.
            this.Parameters.AttemptToClone = true;
            this.Parameters.SizeFactorName = "Large";
            this.Parameters.SupportAddRemove = true;
            this.Parameters.SupportOrdering = false;
            this.Parameters.Title = "Plug-in Setup Collection Editor";
        }

        #endregion
    }

    #endregion
}
