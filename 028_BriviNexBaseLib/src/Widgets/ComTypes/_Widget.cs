/*
 * Declares the COM-visible face of a widget under a fixed Guid, so COM clients bind to a stable
 * interface identity. It exposes the runtime type, a read-only display string, a settable custom
 * reference and a copy method. The nullability annotations on these members state the rules that
 * the ContractClass attribute's contract type is linked to.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Widgets.ComTypes
{
    /// <include file='CodeDoc/_Widget_T.xml' path='doc/target[@name="class"]/*' />
    /// <include file='CodeDoc/_Widget.xml' path='doc/target[@name="class"]/*' />
    [System.Diagnostics.Contracts.ContractClass(typeof(WidgetContract))]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [Description("A portable component.")]
    [Guid("9120435F-3DDE-4BFA-A307-A6CAD683834A")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_Widget")]
    public interface _Widget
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
        /// DispId 0 makes this the default member, so late-bound COM clients that read the object's
        /// value without naming a member get this string, which may be null.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The getter is annotated never null, but the setter accepts null. So an implementation
        /// must turn an assigned null into some non-null value on read.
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
        /// Returns object rather than _Widget, so callers must cast the copy. The result is
        /// annotated as never null.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        Object Clone();
    }
}
