using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
//---
using BriviNex.BaseLib.Annotations;
using CanBeNullAttribute = JetBrains.Annotations.CanBeNullAttribute;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes
{
   #region Interface _ComputerBrowserDialog

   /// <summary>
   /// COM-specific portion of interface <see cref="IComputerBrowserDialog"/>.
   /// </summary>
   /// <seealso cref="IComputerBrowserDialog"/>
   [CLSCompliant(false)]
   [ComVisible(true)]
   [Guid("44E3A85F-78F7-42E7-B014-3BA014D94A8E")]
   [InterfaceKind(ComInterfaceKind.Dispatch)]
   [ContractClass(typeof(_ComputerBrowserDialogContract))]
   [Description("Displays a dialog box from which the user can select a computer.")]
   [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
   [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
   [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
   public interface _ComputerBrowserDialog
   {
      #region DefaultMember

      /// <summary>
      /// DispId 0 makes this the default member, so COM and script clients get it when they use the
      /// object without naming a member.
      /// </summary>
      [CanBeNull]
      [System.Runtime.InteropServices.DispId(0)]
      string DisplayString { [Description("The display string for the current object.")] get; }

      #endregion

      #region Properties

      /// <summary>
      /// Free data for the caller; null is allowed.
      /// </summary>
      [CanBeNull]
      object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

      /// <summary>
      /// Never null, even before the user has picked a computer.
      /// </summary>
      [NotNull]
      string SelectedName { [Description("The name of the computer selected in the dialog box.")] get; }

      /// <summary>
      /// The descriptive text displayed above the tree view control in the dialog box.
      /// </summary>
      [NotNull]
      string Description { [Description("The descriptive text displayed above the tree view control in the dialog box.")] get; [CanBeNull] set; }

      #endregion

      #region Methods

      /// <summary>
      /// Gets the Type of the current instance.
      /// </summary>
      [CanBeNull]
      [Description("Gets the Type of the current instance.")]
      [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
      [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
      Type GetType();

      /// <summary>
      /// Resets the properties of a common dialog to their default values.
      /// </summary>
      [Description("Resets the properties of a common dialog to their default values.")]
      void Reset();

      /// <summary>
      /// Runs a common dialog box, optionally parented to the given IWin32Window.
      /// </summary>
      /// <param name="owner">The parent window for the modal dialog box.</param>
      /// <returns>You can use one of the DialogResult values.</returns>
      [Description("Runs a common dialog box, optionally parented to the given IWin32Window.")]
      [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
      [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
      DialogResult ShowDialog([CanBeNull] System.Windows.Forms.IWin32Window owner = null);

      #endregion
   }
   #endregion
}
