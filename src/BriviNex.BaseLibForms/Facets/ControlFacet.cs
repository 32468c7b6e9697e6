/*
 * Abstract base for a facet that supplies a titled, optionally imaged control on request.
 * Subclasses implement CreateControl and may return null when there is nothing to show.
 * ObjectInvariant checks that Title is never null. The isInvalidating flag is protected, so
 * derived classes such as DelegatedControlFacet share it when suppressing nested checks.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Facets
{

[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public abstract class ControlFacet
{

    // Private Stuff
    private Image image;
    private string title;

    // Private state flags
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once InconsistentNaming
    protected bool isInvalidating;

    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    public abstract Control CreateControl();

    [CanBeNull]
    public Image Image
    {
        get
        {
            return this.image;
        }
        private set
        {
            this.image = value;
        }
    }

    [NotNull]
    public string Title
    {
        get
        {
            string result = this.title;
            Contract.Ensures(result != null);
            return result;
        }
        private set
        {
            Contract.Requires(value != null);
            this.title = value;
        }
    }

    [ContractInvariantMethod]
    protected virtual void ObjectInvariant()
    {
        // Skipped while an operation holds the flag. The flag is set during the check and cleared
        // in the finally, which overrides rely on when they call this method first.
        if (!this.isInvalidating)
        {
            this.isInvalidating = true;
            try
            {
                // Title
                Contract.Invariant(this.title != null);
            }
            finally
            {
                this.isInvalidating = false;
            }
        }
    }
}

}
