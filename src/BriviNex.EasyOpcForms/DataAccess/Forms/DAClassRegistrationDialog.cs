/*
 * Specializes the generic COM class registration dialog for OPC DA servers. It overrides the base
 * factory hooks to create a DA registration object and a DA form, and exposes both through typed
 * properties that cast the base objects. These typed properties keep no storage of their own; they
 * read and write the base ComClassRegistration. Before the base dialog runs, the vendor from the
 * registration is copied into the form.
 */
namespace BriviNex.EasyOpc.DataAccess.Forms
{
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Runtime;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

/// <summary>
/// Represents a standard dialog box that allows the user to register and unregister an OPC Data Access
/// (OPC DA) server.
/// </summary>
[ComVisible(false)]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
public class DAClassRegistrationDialog : ComClassRegistrationDialog
{
    /// <summary>
    /// Gets or sets the OPC DA Server registration data.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public new ComClassRegistration ComClassRegistration
    {
        // Hides the base property to add the non-null contract, while still reading and writing
        // the base storage.
        get
        {
            ContractUtils.EnsuresNotNullResult<ComClassRegistration>();
            return base.ComClassRegistration;
        }

        set {
            ContractUtils.RequiresNotNull(value, nameof(value));
            base.ComClassRegistration = value;
        }
    }

    /// <summary>
    /// Gets or sets the OPC DA server registration data.
    /// </summary>
    [Category("Inputs/Outputs")]
    [Description("Contains registration data of an OPC Data Access (OPC-DA) server.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public DAClassRegistration DAClassRegistration
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAClassRegistration>();
            // Casts the shared base value. This throws InvalidCastException if a non-DA
            // registration was assigned through ComClassRegistration.
            return (DAClassRegistration)ComClassRegistration;
        }

        set {
            ContractUtils.RequiresNotNull(value, nameof(value));
            // Routes through ComClassRegistration, so the same null check and base storage apply.
            ComClassRegistration = value;
        }
    }

    [NotNull]
    private protected DAClassRegistrationForm DAClassRegistrationForm
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAClassRegistrationForm>();
            // The cast holds because CreateForm always returns a DAClassRegistrationForm.
            return (DAClassRegistrationForm)ComClassRegistrationForm;
        }
    }

    protected override ComClassRegistration CreateComClassRegistration()
    {
        // Returning the DA subtype here is what the DAClassRegistration getter's cast depends on.
        return new DAClassRegistration();
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    protected override ComClassRegistrationForm CreateForm()
    {
        return new DAClassRegistrationForm();
    }

    protected override bool RunDialog(IntPtr hwndOwner)
    {
        // The vendor is pushed into the form before the base shows the dialog. The base result is
        // passed through unchanged.
        DAClassRegistrationForm.Vendor = DAClassRegistration.Vendor;
        if (!base.RunDialog(hwndOwner))
            return false;
        return true;
    }

    protected void ResetDAClassRegistration()
    {
        // Designer reset hook. It delegates to the base because both properties share one value.
        ResetComClassRegistration();
    }

    protected bool ShouldSerializeDAClassRegistration()
    {
        // Serialization follows the base property for the same reason: it is the one stored value.
        return ShouldSerializeComClassRegistration();
    }

}

}
