using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Provides a way to display an "About" box with program version information for our applications.
/// </summary>
/// <example>
/// <code source="..\Examples\CS\Forms\AboutBoxExamples.cs" region="Example" lang="CS" title="C# Example" />
/// <code source="..\Examples\VB\Forms\AboutBoxExamples.vb" region="Example" lang="VB" title="VB.NET Example" />
/// </example>
[System.Runtime.InteropServices.ComVisible(false)]
public static class AboutBox
{
   /// <summary>
   /// Shows the About box.
   /// </summary>
   // ReSharper disable once UnusedMember.Global
   public static void Show()
   {
      // With a null owner, ShowDialog uses the currently active window as owner.
      Show(null);
   }

   /// <summary>
   /// Shows the About box.
   /// </summary>
   /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that owns the About Box.</param>
   public static void Show([CanBeNull] IWin32Window? owner)
   {
      Show(owner, null);
   }

   /// <summary>
   /// Shows the About box.
   /// </summary>
   /// <param name="owner">An implementation of System.Windows.Forms.IWin32Window that owns the About Box.</param>
   /// <param name="legalInfoProvider">Legal information provider (null if none).</param>
   public static void Show([CanBeNull] IWin32Window? owner, [CanBeNull] ILegalInfoProvider? legalInfoProvider)
   {
      // ShowDialog does not dispose the form, so the using block releases it once the modal dialog
      // closes.
      using (var form = new AboutForm())
      {
         // A null provider is passed on as is; the three-argument overload documents null as
         // meaning there is no provider.
         form.LegalInfoProvider = legalInfoProvider;
         form.ShowDialog(owner);
      }
   }
}
