using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
//---
using BriviNex.BaseLib.Annotations;
using CanBeNullAttribute = JetBrains.Annotations.CanBeNullAttribute;

namespace BriviNex.BaseLib.Forms.ComTypes
{
   #region Interface _FormCommonDialog

   /// <summary>
   /// COM-specific portion of interface <see cref="IFormCommonDialog"/>.
   /// </summary>
   /// <seealso cref="IFormCommonDialog"/>
   [CLSCompliant(false)]
   [ComVisible(true)]
   [Guid("3DBA1256-F61E-4A70-B54C-6B5D37AAB4DD")]
   [InterfaceKind(ComInterfaceKind.Dispatch)]
#if CONTRACTS_FULL
   [ContractClass(typeof(FormCommonDialogContract))]
#endif
   [Description("Internal.")]
   [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
   [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
   [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
   public interface _FormCommonDialog
   {
      #region DefaultMember

      /// <summary>
      /// DispId 0 makes this the default member for COM clients.
      /// </summary>
      [CanBeNull]
      [System.Runtime.InteropServices.DispId(0)]
      string DisplayString { [Description("The display string for the current object.")] get; }

      #endregion

      #region Properties

      /// <summary>
      /// Free caller data; null is allowed.
      /// </summary>
      [CanBeNull]
      object Tag { [Description("Gets or sets an object that contains data about the control.")] get; set; }

      /// <summary>
      /// When true, location and size are kept from one ShowDialog call to the next;
      /// RevertAppearance goes back to the configured settings.
      /// </summary>
      bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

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

      /// <summary>
      /// Reverts the dialog's appearance (such as its location and size) to the configured settings.
      /// </summary>
      [Description("Reverts the dialog's appearance (such as its location and size) to the configured settings.")]
      void RevertAppearance();

      #endregion
   }
   #endregion
}
