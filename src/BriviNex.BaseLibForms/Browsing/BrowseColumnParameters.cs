using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>Parameters of a browser column.</summary>
    /// <seealso cref="BrowseNodesForm" />
    /// <seealso cref="BrowseTreeForm" />
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class BrowseColumnParameters
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.HorizontalAlignment _alignment;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _defaultWidth = -1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesFormView _view = BrowseNodesFormView.List;
        /// <summary>
        /// Width is 100 until DefaultWidth is set or a width is read from a header.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _width = 100;  // It is not set by user, it needs a default.

        /// <summary>The constructor.</summary>
        public BrowseColumnParameters()
        {
        }

        /// <summary>The constructor.</summary>
        public BrowseColumnParameters([CanBeNull, Localizable(true)] string headerText)
        {
            HeaderText = headerText;
        }

        /// <summary>The constructor.</summary>
        public BrowseColumnParameters([CanBeNull, Localizable(true)] string headerText, int defaultWidth)
        {
            HeaderText = headerText;
            // Going through the property makes Width start at defaultWidth instead of 100.
            DefaultWidth = defaultWidth;
        }

        /// <summary>Alignment of the items in the column.</summary>
        public System.Windows.Forms.HorizontalAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        /// <summary>Width of the column the first time it is created <i>and</i> every time the view is switched.</summary>
        /// <remarks>
        /// Default is <c>-1</c>, meaning that the ListView control decides, by its heuristics.
        /// </remarks>
        public int DefaultWidth
        {
            get { return _defaultWidth; }
            set
            {
                _defaultWidth = value;
                // Any value, including -1, is copied into Width, so setting this after a width was
                // read back from the header discards that width.
                Width = DefaultWidth;  // Initializes it the first time it is created.
            }
        }

        /// <summary>A header text of the column.</summary>
        [CanBeNull]
        [Localizable(true)]
        [LocalizationRequired]
        public string HeaderText { get; set; }

        /// <summary>Determines whether path to parent node should be shown in a standard search-by-name browse.</summary>
        /// <remarks>
        /// This setting applies to column with index -1, i.e. the Name, or Display Name column.
        /// It is ignored when the column is not defined (default).
        /// </remarks>
        public bool ShowParentNodePath { get; set; }

        /// <summary>View to which this parameters apply.</summary>
        public BrowseNodesFormView View
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>Width of the column.</summary>
        public int Width
        {
            get { return _width; }
            private set { _width = value; }
        }

        internal void GetFromColumnHeader([NotNull] System.Windows.Forms.ColumnHeader header)
        {
            // This keeps a width the user dragged, so SetColumnHeader reapplies it later.
            Width = header.Width;
        }

        /// <summary>This information applies for the specified browser view</summary>
        public bool IsForView(BrowseNodesFormView view)
        {
            return (_view == view);
        }

        internal void SetColumnHeader([NotNull] System.Windows.Forms.ColumnHeader header, System.Guid columnGuid)
        {
            // The Guid string is used as the header's key, so each column gets a distinct name.
            header.Name = columnGuid.ToString();
            header.Text = HeaderText;
            // A width of -1, which comes from the default, leaves sizing to the ListView.
            header.Width = Width;
            header.TextAlign = _alignment;
        }

        /// <summary>Sets the current value of the parameters to the defaults.</summary>
        public void SetDefault()
        {
            // A negative default means the ListView sizes the column, so a reset keeps the current
            // width; for example, with the default -1 and the width 250, Width stays 250.
            if (_defaultWidth >= 0)
                Width = _defaultWidth;
        }
    }
}
