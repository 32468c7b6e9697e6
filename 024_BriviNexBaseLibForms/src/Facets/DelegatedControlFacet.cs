/*
 * Implements ControlFacet by delegating control creation to a stored Func<Control>, which lets the
 * provider hand out a facet whose control is built only on demand. CreateControl invokes the
 * function on every call and returns whatever it yields, possibly null. It then rechecks the
 * invariants of both this class and ControlFacet.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Facets
{

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class DelegatedControlFacet : ControlFacet
{

    private Func<Control> createControlFunc;

    [NotNull]
    public Func<Control> CreateControlFunc
    {
        get
        {
            Func<Control> result = this.createControlFunc;
            Contract.Ensures(result != null);
            return result;
        }
        private set
        {
            Contract.Requires(value != null);
            this.createControlFunc = value;
        }
    }

    public override Control CreateControl()
    {
        bool originalIsInvalidating = this.isInvalidating;
        this.isInvalidating = true;

        Control result = CreateControlFunc();

        this.isInvalidating = originalIsInvalidating;
        ObjectInvariant();
        return result;
    }

    [ContractInvariantMethod]
    protected override void ObjectInvariant()
    {
        // The base check runs first and clears the shared isInvalidating flag in its finally, so
        // this class's own check still sees false after the base has checked.
        base.ObjectInvariant();
        if (!this.isInvalidating)
        {
            this.isInvalidating = true;
            try
            {
                // this.CreateControlFunc
                Contract.Invariant(this.createControlFunc != null);
            }
            finally
            {
                this.isInvalidating = false;
            }
        }
    }

}

}
