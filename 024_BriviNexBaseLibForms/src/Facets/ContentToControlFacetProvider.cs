/*
 * Turns an object's content facet into a control facet. GetObjectFacet answers only when the
 * requested guid equals ControlFacetGuid. It asks ContentFacetProvider for the object's IContent
 * under ContentFacetGuid and, if content exists, wraps a control factory in a
 * DelegatedControlFacet. The control is not built until that facet's CreateControl runs;
 * CreateContentControl then renders rich text into a RichTextBox using the current
 * PresentationScheme. Public methods raise isInvalidating while they work, so nested accessors
 * skip invariant checks, then restore the flag and run ObjectInvariant once at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Facets
{
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
internal class ContentToControlFacetProvider : IFacetProvider<ControlFacet>
{

    // Public
    public static readonly Guid DefaultContentFacetGuid = new Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}");
    public static readonly Guid DefaultControlFacetGuid = new Guid("{B8C73EF7-4590-4FE4-88F5-99CA37E1034F}");

    // Private state
    private Guid contentFacetGuid;
    private IFacetProvider<IContent> contentFacetProvider;
    private Guid controlFacetGuid;
    private Image controlFacetImage;
    private string controlFacetTitle;
    private PresentationScheme presentationScheme;

    // Private state flags
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    // ReSharper disable once InconsistentNaming
    protected bool isInvalidating;

    public Guid ContentFacetGuid
    {
        get
        {
            Guid result = this.contentFacetGuid;
            return result;
        }
        private set
        {
            this.contentFacetGuid = value;
        }
    }

    [NotNull]
    public IFacetProvider<IContent> ContentFacetProvider
    {
        get
        {
            IFacetProvider<IContent> result = this.contentFacetProvider;
            Contract.Ensures(result != null);
            return result;
        }
        private set
        {
            Contract.Requires(value != null);
            this.contentFacetProvider = value;
        }
    }

    public Guid ControlFacetGuid
    {
        get
        {
            Guid result = this.controlFacetGuid;
            return result;
        }
        private set
        {
            this.controlFacetGuid = value;
        }
    }

    [CanBeNull]
    public Image ControlFacetImage
    {
        get
        {
            Image result = this.controlFacetImage;
            return result;
        }
        private set
        {
            this.controlFacetImage = value;
        }
    }

    [NotNull]
    public string ControlFacetTitle
    {
        get
        {
            string result = this.controlFacetTitle;
            Contract.Ensures(result != null);
            return result;
        }
        private set
        {
            Contract.Requires(value != null);
            this.controlFacetTitle = value;
        }
    }

    /// <summary>
    /// This is the only state with a public setter here. The setter rejects null and rechecks the
    /// invariant at once. Because the control factory reads this property when the control is
    /// built, a change also affects controls created later from facets handed out earlier.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get
        {
            PresentationScheme result = this.presentationScheme;
            Contract.Ensures(result != null);
            return result;
        }
        set
        {
            Contract.Requires(value != null);
            this.presentationScheme = value;
            ObjectInvariant();
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [CanBeNull]
    protected virtual Control CreateContentControl([NotNull] IContent content)
    {
        Contract.Requires<ArgumentNullException>(content != null);
        // Only rich text is rendered. Content without this media type yields null rather than a
        // control, so callers of CreateControl must handle null.
        if (content.MediaTypes.Contains("text/richtext"))
        {
            // The media is cast to string, so a value of another type throws InvalidCastException
            // before any control exists.
            var value = (string)content.GetMedia("text/richtext", this.PresentationScheme);
            RichTextBox result = null;
            // If assigning Rtf throws, the partly built box is disposed before the exception is
            // rethrown. On success, ownership of the control passes to the caller, which must
            // dispose it.
            try
            {
                result = new RichTextBox();
                result.Rtf = value;
            }
            catch (Exception)
            {
                result?.Dispose();
                throw;
            }
            return result;
        }
        return null;
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public ControlFacet GetObjectFacet(object obj, Guid facetGuid)
    {
        // The flag is saved rather than cleared, so a call made while it is already set leaves it
        // set on return.
        bool originalIsInvalidating = this.isInvalidating;
        this.isInvalidating = true;

        // ReSharper disable once InvokeAsExtensionMethod
        NoContract.RequiresNotNull(obj, nameof(obj));
        ControlFacet result;
        // Requests for any other facet guid get null, so this provider answers for exactly one
        // guid.
        if (facetGuid != this.ControlFacetGuid)
            result = null;
        else
        {
            // Content is looked up under ContentFacetGuid, not under the guid passed in.
            IContent content = this.ContentFacetProvider.GetObjectFacet(obj, this.ContentFacetGuid);
            // A null result means no control facet is produced. Otherwise the lambda captures this
            // and content, so every CreateControl call builds a new control with the
            // PresentationScheme current at that moment.
            if (content == null)
                result = null;
            else
                result = new DelegatedControlFacet(() => this.CreateContentControl(content), this.ControlFacetTitle, this.ControlFacetImage);
        }

        this.isInvalidating = originalIsInvalidating;
        ObjectInvariant();

        return result;
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    public ISet<Guid> GetFacetGuids(object obj)
    {
        bool originalIsInvalidating = this.isInvalidating;
        this.isInvalidating = true;

        // obj is not inspected. The set always holds just ControlFacetGuid, even for objects whose
        // GetObjectFacet would return null.
        ISet<Guid> result = new GuidSet()
        {
            this.ControlFacetGuid
        };
        Contract.Ensures(result != null);

        this.isInvalidating = originalIsInvalidating;
        ObjectInvariant();
        return result;
    }
    [ContractInvariantMethod]
    protected virtual void ObjectInvariant()
    {
        // Checks run only when no outer operation holds the flag. Setting the flag during the
        // checks keeps any accessor they touch from re-entering, and the finally clears it even if
        // a check throws.
        if (!this.isInvalidating)
        {
            this.isInvalidating = true;
            try
            {
                // this.ContentFacetProvider
                Contract.Invariant(this.contentFacetProvider != null);
                // this.ControlFacetTitle
                Contract.Invariant(this.controlFacetTitle != null);
                // this.PresentationScheme
                Contract.Invariant(this.presentationScheme != null);
            }
            finally
            {
                this.isInvalidating = false;
            }
        }
    }


}

}
