/*
 * Supplies the design-time commands shown for an OPC UA endpoint descriptor in a property grid.
 * The Verbs getter starts from the base verbs and adds browse, user identity, endpoint selection
 * policy, certificate acceptance policy and a server connection test, each a CommandVerb whose
 * callback captures the descriptor read from Value at that moment. The handlers change that same
 * descriptor object in place and then, when the component's site offers an
 * IValueChangedNotificationSink, report the change through it. DoDefaultAction takes the same
 * browse path as the Browse verb.
 */
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Design.Utilities;
using BriviNex.BaseLib.Forms.Browsing.Specialized;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Interaction;

using BriviNex.EasyOpc.UA.Forms.Browsing; 
using BriviNex.EasyOpc.UA.Utilities.Internal;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Forms.Design
{
[ComVisible(false)]
public class UAEndpointDescriptorDesigner: EndpointDescriptorDesigner
{
    //                 S T A T I C   F I E L D S

    private const string BrowseDescription = "Select the OPC UA endpoint by browsing for it.";

    //                 C O N S T R U C T O R S

    public UAEndpointDescriptorDesigner()
    {
        ImportDesignerType(typeof(IPResourceDescriptorDesigner));
        ImportDesignerType(typeof(TcpResourceDescriptorDesigner));
    }

    //                 P U B L I C   P R O P E R T I E S

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new UAEndpointDescriptor Value => (UAEndpointDescriptor) base.Value;

    //                 O V E R R I D E S

    public override string DefaultActionDescription => BrowseDescription;
    public override string DefaultActionDisplayName => "Browse for OPC UA Endpoint";

    /// <summary>
    /// Does nothing when Value is null, so there is no default action until a descriptor is
    /// present.
    /// </summary>
    public override void DoDefaultAction()
    {
        // Get the value
        var endpointDescriptor = Value;
        if (endpointDescriptor != null)
            OnBrowseClick(endpointDescriptor);
    }

    //                 O V E R R I D E S

    public override DesignerVerbCollection Verbs
    {
        get
        {
            // Get the default verbs and exit immediately if the property is null
            var verbs = base.Verbs;
            var endpointDescriptor = Value;
            // With no descriptor, only the base verbs are returned, because every verb added below
            // captures and reads the descriptor.
            if (endpointDescriptor == null)
                return verbs;
            // The base collection may be null; creating one gives the Add calls below a target.
            if (verbs == null)
                verbs = new DesignerVerbCollection();

            // Add static verbs
            CommandVerb verb;

            // Dialog-based verbs
            if (!ReadOnly)
            {
                // The site may be null. Browse is still offered then, but the three parameter
                // verbs are only added with a site, because their handlers edit through it.
                var site = Component?.Site;
                // Browse...
                if (!(site?.GetService<IBrowseValueContext>()?.AmBrowsing(endpointDescriptor) ?? false))
                {
                    // Browse is omitted only while the site's IBrowseValueContext reports this
                    // descriptor as already being browsed; with no site or no such service, it is
                    // offered.
                    verb = new CommandVerb("&Browse...", () => OnBrowseClick(endpointDescriptor))
                        {
                            Description = BrowseDescription,
                        };
                    verbs.Add(verb);
                }

                // User Identity...
                if (site != null)
                {
                    var image = new Icon(Resource1.Users, 16, 16).ToBitmap();
                    // A blue one-pixel border marks a non-default user identity on the verb image;
                    // for the 16x16 bitmap the rectangle runs from 0,0 to 15,15, the outermost
                    // pixels.
                    if (endpointDescriptor.UserIdentityInfo != UserIdentityInfo.Default)
                        using (var graphics = Graphics.FromImage(image))
                            graphics.DrawRectangle(new Pen(Color.Blue), 0, 0, image.Width - 1, image.Height - 1);
                    verb = new CommandVerb("User Identity...", () => OnUserIdentityClick(endpointDescriptor))
                        {
                            Category = "Endpoint Parameters",
                            Image = image,
                        };
                    verbs.Add(verb);
                }
                // Endpoint Selection Policy...
                if (site != null)
                {
                    var image = new Icon(Resource1.node_select_next, 16, 16).ToBitmap();
                    // The border here means some selection policy is set, that is, the property is
                    // not null.
                    if (endpointDescriptor.EndpointSelectionPolicy != null)
                        using (var graphics = Graphics.FromImage(image))
                            graphics.DrawRectangle(new Pen(Color.Blue), 0, 0, image.Width - 1, image.Height - 1);
                    verb = new CommandVerb("&Endpoint Selection Policy...", () => OnEndpointSelectionPolicyClick(endpointDescriptor))
                        {
                            Category = "Endpoint Parameters",
                            Image = image,
                        };
                    verbs.Add(verb);
                }
                // Certificate Acceptance Policy...
                if (site != null)
                {
                    var image = new Icon(Resource1.certificate, 16, 16).ToBitmap();
                    // As above, the border means a certificate acceptance policy is set.
                    if (endpointDescriptor.CertificateAcceptancePolicy != null)
                        using (var graphics = Graphics.FromImage(image))
                            graphics.DrawRectangle(new Pen(Color.Blue), 0, 0, image.Width - 1, image.Height - 1);
                    verb = new CommandVerb("&Certificate Acceptance Policy...", () => OnCertificateAcceptancePolicyClick(endpointDescriptor))
                        {
                            Category = "Endpoint Parameters",
                            Image = image,
                        };
                    verbs.Add(verb);
                }
            }

            // Troubleshooting verbs
            // Server Connection Test
            verb = new CommandVerb("Server Connection Test", () => OnServerConnectionTestClick(endpointDescriptor))
                       {
                           Category = "Troubleshooting",
                           Description = "Tests whether an operational connection can be established to the specified endpoint of an OPC UA server",
                           Enabled = (!endpointDescriptor.IsNull),
                       };
            // The test verb is added even for a null descriptor value, but it is disabled while
            // IsNull is true.
            verbs.Add(verb);

            // Done
            return verbs;
        }
    }

    //                 P R I V A T E   M E T H O D S

    private void OnBrowseClick([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        var site = Component?.Site;
        // Without an EasyUAClientSelector service on the site, a new default selector is used, so
        // browsing also works with no site.
        var clientSelector = site?.GetService<EasyUAClientSelector>() ?? new EasyUAClientSelector();
        // The using declaration disposes the dialog when the method returns, whichever button
        // closed it.
        using var dialog = new UAHostAndEndpointDialog();
        dialog.ClientSelector = clientSelector;
        dialog.EndpointDescriptor = endpointDescriptor;
        // The owner window comes from the site and is null without one. Only an OK result changes
        // anything: the dialog's properties are copied into the existing descriptor rather than
        // replacing it, so the component and any verbs already built still point at the same
        // instance.
        if (dialog.ShowDialog(site?.GetService<IWin32Window>()) == DialogResult.OK)
        {
            // Copy the endpoint descriptor from the dialog to this object.
            Reflected.PropertiesAssign(endpointDescriptor, dialog.EndpointDescriptor);

            // Notify interested parties.
            site?.GetService<IValueChangedNotificationSink>()?.OnValueChanged(endpointDescriptor);
        }
    }

    private void OnCertificateAcceptancePolicyClick([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        var site = Component?.Site;
        if (site != null)
        {
            // EditProperty reports whether the property was actually changed; listeners are
            // notified only in that case.
            var edited = UITypeEditorUtilities.EditProperty(site, endpointDescriptor, nameof(endpointDescriptor.CertificateAcceptancePolicy));
            if (edited)
                site.GetService<IValueChangedNotificationSink>()?.OnValueChanged(endpointDescriptor);
        }
    }

    private void OnEndpointSelectionPolicyClick([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        var site = Component?.Site;
        if (site != null)
        {
            // Same pattern as the certificate policy handler, here for the selection policy.
            var edited = UITypeEditorUtilities.EditProperty(site, endpointDescriptor, nameof(endpointDescriptor.EndpointSelectionPolicy));
            if (edited)
                site.GetService<IValueChangedNotificationSink>()?.OnValueChanged(endpointDescriptor);
        }
    }

    private void OnServerConnectionTestClick([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Connection test of the .NET-based client can be either quick, or time consuming, do it in the UI thread.
        var site = Component?.Site;
        var interactionProvider = site?.GetService<IInteractionProvider>();
        // The test needs an interaction provider from the site; without one the click silently
        // does nothing.
        if (interactionProvider == null) return;
        // The client exists only for this test and is disposed right after it, even if the test
        // throws.
        using (var client = new EasyUAClientCore())
        {
            // Isolated is set before the test call so that the test runs with this setting from
            // the start.
            client.Isolated = true;
            EasyUAClientUtilities.EndpointConnectionTest(interactionProvider, site, client, endpointDescriptor, true);
        }
    }

    private void OnUserIdentityClick([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        var site = Component?.Site;
        if (site != null)
        {
            // Same pattern as the other property handlers, here for the user identity.
            var edited = UITypeEditorUtilities.EditProperty(site, endpointDescriptor, nameof(endpointDescriptor.UserIdentityInfo));
            if (edited)
                site.GetService<IValueChangedNotificationSink>()?.OnValueChanged(endpointDescriptor);
        }
    }
}

} // BriviNex.EasyOpc.UA.Forms.Design

#pragma warning restore
