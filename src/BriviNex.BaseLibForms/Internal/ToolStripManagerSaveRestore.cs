using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// Saves the global tool strip rendering settings (<see cref="ToolStripManager.Renderer"/>, its render mode and the
    /// visual styles setting) when created, and restores them when disposed, so that a dialog that changes them for its own
    /// look leaves the rest of the application as it was.
    /// </summary>
    [ComVisible(false)]
    internal sealed class ToolStripManagerSaveRestore : IDisposable
    {
        public ToolStripManagerSaveRestore()
        {
            _renderMode = ToolStripManager.RenderMode;
            _renderer = ToolStripManager.RenderMode == ToolStripManagerRenderMode.Custom ? ToolStripManager.Renderer : null;
            _visualStylesEnabled = ToolStripManager.VisualStylesEnabled;
        }

        public void Dispose()
        {
            if (_renderer != null)
                ToolStripManager.Renderer = _renderer;
            else if (ToolStripManager.RenderMode != _renderMode)
                ToolStripManager.RenderMode = _renderMode;
            ToolStripManager.VisualStylesEnabled = _visualStylesEnabled;
        }

        private readonly ToolStripManagerRenderMode _renderMode;

        [CanBeNull]
        private readonly ToolStripRenderer _renderer;

        private readonly bool _visualStylesEnabled;
    }
}
