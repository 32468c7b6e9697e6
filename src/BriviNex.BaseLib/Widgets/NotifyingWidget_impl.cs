/*
 * Declares NotifyingWidget as a Widget subclass exposed to COM through its default interface, and
 * gives it two public constructors. The parameterless one calls Construct, which stores the
 * constructing thread's SynchronizationContext. The copy constructor hands the source to Widget's
 * copy constructor, which copies CustomReference, and it does not call Construct.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Widgets
{
    /// <summary>
    /// A widget that makes notifications through synchronized callbacks or events.
    /// </summary>
    [TestOption("UnequalTest", false)] // No inequality testing; difficult to test inequality reliably.
    [Guid("A6E5DDFB-EC58-4C4B-BB8B-88C0662EF334")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._NotifyingWidget))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Designable]
    [Instances("BriviNex.BaseLibFactory.Widgets.NotifyingWidgetInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Description("A widget that makes notifications through synchronized callbacks or events.")]
    [ToolboxItem(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class NotifyingWidget : Widget, ComTypes._NotifyingWidget, IValueEquatable
    {
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NotifyingWidget()
        {
            // Construct reads SynchronizationContext.Current, so a widget built on a thread with
            // no context installed starts with a null SynchronizationContext until one is
            // assigned.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of this class by using <paramref name="notifyingWidget"/> as the source.
        /// </summary>
        /// <param name="notifyingWidget">Widget to use as the source.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public NotifyingWidget([NotNull] NotifyingWidget notifyingWidget)
            : base(notifyingWidget)
        {
            // This check runs after the base constructor, which already rejects a null source
            // before reading its CustomReference. SynchronizationContext is not copied from the
            // source, so the new instance holds null there unless it is set later.
            ContractUtils.RequiresNotNull(notifyingWidget, "notifyingWidget");
        }
    }
}
