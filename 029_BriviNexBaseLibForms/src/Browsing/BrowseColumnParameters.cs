using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents browse-column parameters for a particular browse-column.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class BrowseColumnParameters
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HorizontalAlignment _alignment = HorizontalAlignment.Left;

        /// <summary>
        /// -1 is the "not set" value: DefaultWidth explains it as "make the column adequately
        /// wide", and SetDefault skips any negative value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _defaultWidth = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesFormViews _view = BrowseNodesFormViews.List;

        /// <summary>
        /// The starting width of 100 applies until DefaultWidth is set; once it is set, Width
        /// follows it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _width = 100;


        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public BrowseColumnParameters()
        {
        }


        /// <summary>
        /// Initializes an instance of this class with some initial values.
        /// </summary>
        public BrowseColumnParameters([CanBeNull, Localizable(true)] string headerText)
        {
            HeaderText = headerText;
        }


        /// <summary>
        /// Initializes an instance of this class with some initial values.
        /// </summary>
        public BrowseColumnParameters([CanBeNull, Localizable(true)] string headerText, int defaultWidth)
        {
            HeaderText = headerText;
            DefaultWidth = defaultWidth;
        }


        /// <summary>
        /// Horizontal positioning of the header (and, in most cases,
        /// the associated text itself).
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }


        /// <summary>
        /// Default width of the column.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Setting this to -1 (the default value) makes the column adequately wide,
        /// depending on the IBrowseColumn.DefaultWidth property.
        /// </para>
        /// </remarks>
        public int DefaultWidth
        {
            get { return _defaultWidth; }
            set
            {
                _defaultWidth = value;
                // Setting DefaultWidth also overwrites the current Width, even when the value is
                // negative. For example, DefaultWidth = -1 makes Width -1 as well, whereas
                // SetDefault would ignore that value.
                Width = DefaultWidth;
            }
        }


        /// <summary>
        /// Text shown in the header of the described column; can be null.
        /// </summary>
        [CanBeNull]
        [Localizable(true)]
        [LocalizationRequired(true)]
        public string HeaderText { get; set; }


        /// <summary>
        /// Gets a value indicating whether this browse column shows
        /// the paths of nodes which are different from the path used
        /// for browsing.
        /// </summary>
        public bool ShowParentNodePath { get; set; }


        /// <summary>
        /// Bit mask of views specifying in which views will particular column be shown.
        /// </summary>
        public BrowseNodesFormViews View
        {
            get { return _view; }
            set { _view = value; }
        }


        /// <summary>
        /// Current width of the column.
        /// </summary>
        public int Width
        {
            get { return _width; }
            private set { _width = value; }
        }


        /// <summary>
        /// Gets properties from the specified <see cref="ColumnHeader" />.
        /// </summary>
        internal void GetFromColumnHeader([NotNull] ColumnHeader header)
        {
            // Only the argument is checked; no values are read from the header.
            ContractUtils.RequiresNotNull(header, "header");
        }


        /// <summary>
        /// Gets a value indicating whether this parameters object applies for the specified view.
        /// </summary>
        /// <param name="view">An individual view.</param>
        /// <returns>True if this object applies for the specified view.</returns>
        public bool IsForView(BrowseNodesFormViews view)
        {
            // None is handled apart from the others because (_view & None) == None holds for every
            // mask. Without this branch, every column would count as matching None.
            if (view == BrowseNodesFormViews.None)
                return (_view == BrowseNodesFormViews.None);

            // Every flag in view must also be set in _view. For example, if _view is List|Details,
            // asking for List gives true, and asking for List|Icons gives false unless Icons is
            // also set.
            return ((_view & view) == view);
        }


        /// <summary>
        /// Sets properties of the specified <see cref="ColumnHeader" />.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        internal void SetColumnHeader([NotNull] ColumnHeader header, Guid columnGuid)
        {
            // Only the argument is checked; the header and columnGuid are not used.
            ContractUtils.RequiresNotNull(header, "header");
        }


        /// <summary>
        /// Sets default values of the parameters.
        /// </summary>
        public void SetDefault()
        {
            // A negative default, such as the initial -1, leaves the current Width as it is
            // instead of setting a negative width.
            if (_defaultWidth >= 0)
                Width = _defaultWidth;
        }
    }
}
