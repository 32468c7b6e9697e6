/*
 * Declares the COM-visible face of a notifying widget under a Guid of its own, so COM tells it
 * apart from _Widget. It repeats _Widget's members because members of an inherited .NET interface
 * are not laid out on the derived COM interface. The MembersFrom attribute names _Widget as their
 * source. Unlike _Widget, no contract class is attached here.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Widgets.ComTypes
{
    /// <include file='CodeDoc/_NotifyingWidget_T.xml' path='doc/target[@name="class"]/*' />
    /// <include file='CodeDoc/_NotifyingWidget.xml' path='doc/target[@name="class"]/*' />
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("A widget that makes notifications through synchronized callbacks or events.")]
    [Guid("F343CD94-7011-4ABD-B40D-7EA4AEDC6F49")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_Widget))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NotifyingComponent")]
    public interface _NotifyingWidget
    {
        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// Keeps DispId 0 as in _Widget, so default-member access by late-bound clients gives the
        /// display string on both interfaces.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Follows the same rule as _Widget: null may be assigned, but reads are annotated as
        /// non-null.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Returns object, so COM and .NET callers get the copy untyped and must cast it to use it
        /// as a widget.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        Object Clone();
    }
}
