/*
 * Draws a one-pixel border around TreeView nodes that implement INodeProperties with a non-empty
 * BorderColor. When the tree has focus, it also draws a focus rectangle on the selected node. A
 * WindowsMessagesListener passes messages to WndProcPreListener and WndProcPostListener, which
 * follow the reflected NM_CUSTOMDRAW notifications within a WM_PAINT. They ask the control for
 * post-paint notifications, collect nodes during item post-paint and draw all outlines at the
 * outermost CDDS_POSTPAINT. State passes between the two callbacks only through the fields below.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class TreeViewEnhancer
    {
        [NotNull]
        private readonly TreeView _treeView;

        [CanBeNull]
        private WindowsMessagesListener? _windowsMessagesListener;

        /// <summary>
        /// True between the WM_PAINT cases of the two callbacks; custom-draw notifications outside
        /// that window are ignored.
        /// </summary>
        private bool _isInWmPaintEvent;
        /// <summary>
        /// Count of CDDS_PREPAINT stages seen minus CDDS_POSTPAINT stages; outlines are drawn only
        /// when it returns to 0.
        /// </summary>
        private int _prePaintLevel;
        /// <summary>
        /// Set on each WM_PAINT and cleared once outlines are drawn, so one paint draws them at
        /// most once.
        /// </summary>
        private bool _shouldDoCustomDrawing;
        /// <summary>
        /// True once an item stage has been seen in this paint, or right away for an empty tree,
        /// which gets no item stages.
        /// </summary>
        private bool _isAfterItemPaint;

        [NotNull, ItemNotNull]
        private readonly HashSet<TreeNode> _drawnItems =
            new HashSet<TreeNode>(ReferenceEqualityComparer<TreeNode>.Default);

        /// <summary>
        /// Subscribing Disposed ties the listener's lifetime to the tree.
        /// </summary>
        public TreeViewEnhancer([NotNull] TreeView treeView)
        {
            _treeView = treeView;
            _treeView.Disposed += TreeView_Disposed;

            _windowsMessagesListener = new WindowsMessagesListener(treeView, WndProcPreListener, WndProcPostListener);
        }

        protected virtual void Dispose()
        {
            if(_windowsMessagesListener is not null)
            {
                _windowsMessagesListener.Dispose();
                _windowsMessagesListener = null;
            }
        }

        private void TreeView_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Resets the paint state at WM_PAINT and tracks prepaint nesting for WndProcPostListener.
        /// toPostListener is always null and the result always false.
        /// </summary>
        private bool WndProcPreListener(ref Message m, [CanBeNull] out object? toPostListener)
        {
            toPostListener = null;
            object? notifyMessageObject;
            NativeMethods.NMHDR notifyMessage;
            int msg = m.Msg;

            switch(msg)
            {
                case NativeMethods.WM_PAINT:
                    {
                        _isInWmPaintEvent = true;
                        _shouldDoCustomDrawing = true;
                        _prePaintLevel = 0;
                        break;
                    }

                case NativeMethods.WM_NOTIFYREFLECT:
                    {
                        notifyMessageObject = m.GetLParam(typeof(NativeMethods.NMHDR));
                        // GetLParam marshals the structure from lParam; the type check skips the
                        // message if that yields nothing.
                        if (notifyMessageObject is NativeMethods.NMHDR)
                        {
                            notifyMessage = (NativeMethods.NMHDR) notifyMessageObject;

                            if (notifyMessage.code == NativeMethods.NM_CUSTOMDRAW)
                            {
                                if (_isInWmPaintEvent)
                                {
                                    if (_shouldDoCustomDrawing)
                                    {
                                        // Only the draw stage in nmcd is read from this structure.
                                        object? lParamObject = m.GetLParam(typeof(NativeMethods.NMLVCUSTOMDRAW));
                                        if (lParamObject is NativeMethods.NMLVCUSTOMDRAW)
                                        {
                                            NativeMethods.NMLVCUSTOMDRAW notifyCustomDrawMessageObject = (NativeMethods.NMLVCUSTOMDRAW)lParamObject;
                                            int dwDrawStage = notifyCustomDrawMessageObject.nmcd.dwDrawStage;
                                            switch(dwDrawStage)
                                            {
                                                case (int) NativeMethods.CDDS.CDDS_POSTPAINT:
                                                case (int) NativeMethods.CDDS.CDDS_ITEMPOSTPAINT:
                                                    break;

                                                case (int) NativeMethods.CDDS.CDDS_ITEMPREPAINT:
                                                    _isAfterItemPaint = true;
                                                    break;

                                                case (int) NativeMethods.CDDS.CDDS_PREPAINT:
                                                    // Only the outermost prepaint clears the nodes
                                                    // collected so far.
                                                    if (_prePaintLevel == 0)
                                                    {
                                                        _drawnItems.Clear();
                                                    }

                                                    // Example: a tree with 0 nodes marks item painting
                                                    // as done, so its final post-paint still completes
                                                    // the cycle and clears _shouldDoCustomDrawing.
                                                    _isAfterItemPaint = (_treeView.Nodes.Count == 0);
                                                    _prePaintLevel += 1;
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Sets the post-paint request bits in m.Result, collects outlined nodes, and at the
        /// outermost CDDS_POSTPAINT draws their borders on the notification's device context.
        /// </summary>
        private void WndProcPostListener(ref Message m, [CanBeNull] object toPostListener)
        {
            object? notifyMessageObject;
            NativeMethods.NMHDR notifyMessage;
            int msg = m.Msg;

            switch(msg)
            {
                case NativeMethods.WM_PAINT:
                    {
                        _isInWmPaintEvent = false;
                        break;
                    }

                case NativeMethods.WM_NOTIFYREFLECT:
                    {
                        notifyMessageObject = m.GetLParam(typeof(NativeMethods.NMHDR));
                        if (notifyMessageObject is NativeMethods.NMHDR)
                        {
                            notifyMessage = (NativeMethods.NMHDR) notifyMessageObject;

                            if (notifyMessage.code == NativeMethods.NM_CUSTOMDRAW)
                            {
                                if (_isInWmPaintEvent)
                                {
                                    if (_shouldDoCustomDrawing)
                                    {
                                        object? notifyCustomDrawMessageObject = m.GetLParam(typeof(NativeMethods.NMTVCUSTOMDRAW));
                                        if (notifyCustomDrawMessageObject is NativeMethods.NMTVCUSTOMDRAW)
                                        {
                                            NativeMethods.NMTVCUSTOMDRAW notifyCustomDrawMessage = (NativeMethods.NMTVCUSTOMDRAW) notifyCustomDrawMessageObject;

                                            TreeNode? treeNode;

                                            int dwDrawStage = notifyCustomDrawMessage.nmcd.dwDrawStage;
                                            switch(dwDrawStage)
                                            {
                                                case (int) NativeMethods.CDDS.CDDS_ITEMPREPAINT:
                                                    // Turn on notification for `PostPaint` messages
                                                    m.Result = (IntPtr) ((int) m.Result | (int) NativeMethods.CDRF.CDRF_NOTIFYPOSTPAINT);
                                                    break;

                                                case (int) NativeMethods.CDDS.CDDS_ITEMPOSTPAINT:
                                                    // The node is looked up from nmcd.lItemlParam; nodes
                                                    // without INodeProperties or with an empty
                                                    // BorderColor are not collected.
                                                    treeNode = TreeNode.FromHandle(_treeView, notifyCustomDrawMessage.nmcd.lItemlParam);
                                                    INodeProperties? nodeProperties = treeNode as INodeProperties;
                                                    if(nodeProperties is not null)
                                                    {
                                                        if (!nodeProperties.BorderColor.IsEmpty)
                                                        {
                                                            _drawnItems.Add(treeNode);
                                                        }
                                                    }
                                                    break;

                                                case (int) NativeMethods.CDDS.CDDS_PREPAINT:
                                                    // Requesting post-paint at this stage yields the
                                                    // CDDS_POSTPAINT that triggers drawing.
                                                    _drawnItems.Clear();

                                                    // Turn on notification for `PostPaint` messages
                                                    m.Result = (IntPtr) ((int) m.Result | (int) NativeMethods.CDRF.CDRF_NOTIFYPOSTPAINT);
                                                    break;

                                                case (int) NativeMethods.CDDS.CDDS_POSTPAINT:

                                                    // Example: two nested prepaints raise the level to
                                                    // 2. The first postpaint brings it to 1 and skips
                                                    // drawing; the second brings it to 0 and draws.
                                                    _prePaintLevel -= 1;

                                                    if ((_prePaintLevel != 0) || (!_isAfterItemPaint))
                                                    {
                                                        break;
                                                    }

                                                    // Cleared before drawing, so further custom-draw
                                                    // notifications in the same WM_PAINT are ignored.
                                                    _shouldDoCustomDrawing = false;

                                                    // The Graphics wraps the notification's device
                                                    // context and is disposed after drawing.
                                                    using (Graphics graphics = Graphics.FromHdc(notifyCustomDrawMessage.nmcd.hdc))
                                                    {
                                                        foreach (TreeNode drawnItem in _drawnItems)
                                                        {
                                                            // ReSharper disable once SuspiciousTypeConversion.Global
                                                            // ReSharper disable once AssignNullToNotNullAttribute
                                                            INodeProperties? drawnItemProperties = drawnItem as INodeProperties;
                                                            if(drawnItemProperties is not null)
                                                            {
                                                                Rectangle clientRectangle = drawnItem.Bounds;
                                                                // Nodes whose Bounds are empty get no outline.
                                                                if (!clientRectangle.IsEmpty)
                                                                {
                                                                    if (!drawnItemProperties.BorderColor.IsEmpty)
                                                                    {
                                                                        using (Pen pen = new Pen(drawnItemProperties.BorderColor))
                                                                        {
                                                                            Rectangle borderClientRectangle = new Rectangle(clientRectangle.Location, clientRectangle.Size);
                                                                            // DrawRectangle covers Width+1 by Height+1 pixels,
                                                                            // so shrinking by one keeps the outline inside the
                                                                            // bounds. Example: 120x18 bounds become 119x17,
                                                                            // which draws exactly 120x18 pixels.
                                                                            borderClientRectangle.Width -= 1;
                                                                            borderClientRectangle.Height -= 1;
                                                                            graphics.DrawRectangle(pen, borderClientRectangle);
                                                                        }

                                                                        // The focus rectangle is drawn over the same bounds,
                                                                        // only for the selected node while the tree has
                                                                        // focus.
                                                                        if (_treeView.Focused)
                                                                        {
                                                                            if (drawnItem.IsSelected)
                                                                            {
                                                                                ControlPaint.DrawFocusRectangle(graphics, clientRectangle, SystemColors.HighlightText, SystemColors.Highlight);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        _drawnItems.Clear();
                                                    }

                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
