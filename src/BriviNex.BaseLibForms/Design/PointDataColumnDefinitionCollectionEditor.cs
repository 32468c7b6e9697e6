using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Connectivity.Data;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    #region Public Types

    /// <summary>
    /// Provides a basic user interface for editing collections of the <see cref="PointDataColumnDefinitionCollection"/> type.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
        Justification = "Built-in .NET interface name (ICollection) needs not to be propagated")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PointDataColumnDefinitionCollectionEditor : CollectionEditor2
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public PointDataColumnDefinitionCollectionEditor()
            : this(typeof(PointDataColumnDefinitionCollection))
        {
            // Nothing else
        }

        /// <summary>
        /// Initializes a new instance of the class using the specified type.
        /// </summary>
        public PointDataColumnDefinitionCollectionEditor([NotNull] Type type)
            : base(Always.PassThroughNonNull(type, nameof(type)))
        {
            // Editing a column set needs more room, so the dialog is opened with the large size
            // factor.
            this.Parameters.SizeFactorName = "Large";
            // Column order cannot be changed in the dialog, and items are not cloned for editing
            // here.
            this.Parameters.SupportOrdering = false;
            // A derived collection type passed to the second constructor still gets this title and
            // these settings.
            this.Parameters.Title = "Customize Point Data Columns";
        }

        #endregion
    }

    #endregion
}
