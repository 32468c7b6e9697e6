using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
//---
using BriviNex.BaseLib.Annotations;
using CanBeNullAttribute = JetBrains.Annotations.CanBeNullAttribute;

namespace BriviNex.BaseLib.Forms.ComTypes
{
   #region Interface _SizableCommonDialog

   /// <summary>
   /// COM-specific portion of interface <see cref="ISizableCommonDialog"/>.
   /// </summary>
   /// <seealso cref="ISizableCommonDialog"/>
   [CLSCompliant(false)]
   [ComVisible(true)]
   [Guid("2D1A7708-B1E5-41A5-963F-8E7AFBCC6E86")]
   [InterfaceKind(ComInterfaceKind.Dispatch)]
   [MembersFrom(typeof(_FormCommonDialog))]
   [ContractClass(typeof(SizableCommonDialogContract))]
   [Description("Internal.")]
   [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
   [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
   [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
   public interface _SizableCommonDialog
   {
      #region DefaultMember

      /// <summary>
      /// DispId 0 makes this the default member for COM clients. The members are repeated from
      /// _FormCommonDialog because a dispatch interface exposes only the members it declares
      /// itself.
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
      /// When true, location and size are kept between invocations.
      /// </summary>
      bool RetainAppearance { [Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")] get; set; }

      /// <summary>
      /// Initial size factor of the dialog; SizeF is not a script-friendly type, so the VBScript
      /// compatibility warnings are suppressed.
      /// </summary>
      [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
      [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
      SizeF SizeFactor { [Description("Determines the (initial) size of the dialog.")] get; set; }

      /// <summary>
      /// Name of the standard factor matching SizeFactor; empty when the factor is none of the
      /// standard ones.
      /// </summary>
      [CanBeNull]
      string SizeFactorName { [Description("The name of the size factor. Empty if none of the standard factors.")] get; set; }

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
