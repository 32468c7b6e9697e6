/*
 * A Windows Forms control that docks a NavigableBrowseControl inside a panel and drives it from
 * three properties. Assigning AddressSpaceService rebuilds the browse control's navigable from
 * that service. Assigning CurrentNode searches the displayed tree for that node and selects its
 * path, and if it is not found, makes it the StartNode instead. Assigning StartNode roots the
 * browse control at that node and shows it, or hides it when null. So a CurrentNode assignment can
 * reach StartNode, but not the other way round.
 */
namespace BriviNex.BaseLib.Forms.Navigation
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Connectivity.AddressSpace;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Graphs;
    using BriviNex.BaseLib.Graphs.Internal;
    using BriviNex.BaseLib.Navigation.Internal;
    using BriviNex.BaseLib.Testing;

    #endregion

    [ComVisible(false), ToolboxItem(false), Tester(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class BrowseAddressSpaceControl : UserControl
    {
        /// <summary>
        ///   Default value for the <see cref="AddressSpaceService" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static readonly IAddressSpaceService DefaultAddressSpaceService =
            new EmptyAddressSpaceService();

        [CanBeNull]
        private INavigableNode _currentNode;

        [NotNull]
        private IAddressSpaceService _addressSpaceService = EmptyAddressSpaceService.Instance;

        [CanBeNull]
        private INavigableNode _startNode;

        [CanBeNull]
        private IContainer components;
        [NotNull]
        private NavigableBrowseControl navigableBrowseControl;
        [NotNull]
        private Panel panel1;

        /// <summary>
        ///   Creates an instance.
        /// </summary>
        public BrowseAddressSpaceControl()
        {
            InitializeComponent();
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        /// <summary>
        ///   A service representing the address space.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IAddressSpaceService AddressSpaceService
        {
            get { return _addressSpaceService; }
            set
            {
                Always.RequiresNotNull(value, "value");
                // Interface operands compare by reference here, so assigning the same instance
                // again does not rebuild the navigable.
                if (value == _addressSpaceService)
                    return;
                _addressSpaceService = value;
                OnAddressSpaceServiceChanged();
            }
        }

        /// <summary>
        ///   The node corresponding to the current node.
        /// </summary>
        [CanBeNull]
        public INavigableNode CurrentNode
        {
            get { return _currentNode; }
            set
            {
                // Assigning the same node instance again neither re-searches the tree nor touches
                // StartNode.
                if (value == _currentNode)
                    return;
                _currentNode = value;
                OnCurrentNodeChanged();
            }
        }

        /// <summary>
        ///   The node corresponding to the start node.
        /// </summary>
        [CanBeNull]
        public INavigableNode StartNode
        {
            get { return _startNode; }
            set
            {
                if (value == _startNode)
                    return;
                _startNode = value;
                OnStartNodeChanged();
            }
        }

        [CanBeNull]
        private IEnumerable<object> FindNodePath([NotNull] INavigableNode node)
        {
            // Walks the tree depth-first in pre-order, where each item is a path of objects from
            // the root. It returns the first path whose last element is a NavigableBrowseNode
            // wrapping a node equal to the argument, or null when none matches.
            return navigableBrowseControl.BrowsePresentationHost.GetTreeTraversable().
                ToEnumerable(TreeTraversalType.DepthFirstPreOrder).FirstOrDefault(objects =>
                {
                    NavigableBrowseNode navigableBrowseNode = objects.Last() as NavigableBrowseNode;
                    return (navigableBrowseNode != null && navigableBrowseNode.NavigableNode.Equals(node));
                });
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void OnAddressSpaceServiceChanged()
        {
            // Only the navigable is replaced here. StartingNode, visibility and the current path
            // keep their values.
            navigableBrowseControl.Navigable = AddressSpaceService.CreateAddressSpaceNavigable();
        }

        private void OnCurrentNodeChanged()
        {
            if (_currentNode != null)
            {
                IEnumerable<object> currentPath = FindNodePath(_currentNode);
                if (currentPath != null)
                {
                    navigableBrowseControl.BrowsePresentationHost.CurrentPath = currentPath;
                }
                else
                {
                    // A node not in the shown tree becomes the new root, so the tree is rebuilt
                    // around it. CurrentPath is not set in this branch.
                    StartNode = _currentNode;
                }
            }
            else
            {
                // Clearing the current node clears the start node, which hides the browse control.
                StartNode = null;
            }
        }

        private void OnStartNodeChanged()
        {
            if (_startNode != null)
            {
                // The browse control is hidden while its starting node is swapped and shown again
                // afterwards.
                navigableBrowseControl.Visible = false;
                navigableBrowseControl.StartingNode = _startNode;
                navigableBrowseControl.Visible = true;
            }
            else
            {
                // InitializeComponent also starts the browse control hidden, so it stays invisible
                // until a non-null StartNode is assigned.
                navigableBrowseControl.Visible = false;
            }
        }

        private void ResetAddressSpaceService()
        {
            AddressSpaceService = EmptyAddressSpaceService.Instance;
        }

        /// <summary>
        /// The Windows Forms designer finds this method and ResetAddressSpaceService by name. The
        /// property is serialized only when it differs from the shared empty instance.
        /// </summary>
        private bool ShouldSerializeAddressSpaceService()
        {
            return ((object)AddressSpaceService != EmptyAddressSpaceService.Instance);
        }

        /// <summary>
        ///   Cleans up all resources used by this object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in InitializeComponent creates components, so it can be null here.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. The browse control starts with an EmptyNavigable, a
        /// DummyNavigableNode as its starting node, and Visible false, until the public properties
        /// are assigned.
        /// </summary>
        private void InitializeComponent()
        {
            EmptyNavigable navigable1 = new EmptyNavigable();
            DummyNavigableNode startingNode1 = new DummyNavigableNode();
            this.navigableBrowseControl = new NavigableBrowseControl();
            this.panel1 = new Panel();
            ((System.ComponentModel.ISupportInitialize)(this.navigableBrowseControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigableBrowseControl
            // 
            this.navigableBrowseControl.Dock = DockStyle.Fill;
            this.navigableBrowseControl.Kind = BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds.Tree |
    BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds.Controls;
            this.navigableBrowseControl.Location = new System.Drawing.Point(0, 0);
            this.navigableBrowseControl.MinimumSize = new System.Drawing.Size(156, 163);
            this.navigableBrowseControl.Name = "navigableBrowseControl";
            this.navigableBrowseControl.Navigable = navigable1;
            this.navigableBrowseControl.Size = new System.Drawing.Size(450, 300);
            this.navigableBrowseControl.StartingNode = startingNode1;
            this.navigableBrowseControl.TabIndex = 0;
            this.navigableBrowseControl.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.navigableBrowseControl);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 300);
            this.panel1.TabIndex = 2;
            // 
            // BrowseAddressSpaceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "BrowseAddressSpaceControl";
            this.Size = new System.Drawing.Size(450, 300);
            ((System.ComponentModel.ISupportInitialize)(this.navigableBrowseControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
