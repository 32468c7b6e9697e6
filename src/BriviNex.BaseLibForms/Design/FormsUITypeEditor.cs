using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
	/// <summary>
	/// UI type editor in BriviNex Libraries.
	/// </summary>
	/// <remarks>
	/// Adds common exception handling to
	/// <see cref="System.Drawing.Design.UITypeEditor" />.
	/// </remarks>
	[CLSCompliant(false)]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class FormsUITypeEditor : CommonUITypeEditor
	{
		#region Protected Methods

		/// <summary>
		/// Called when unexpected error occurs in a subclasses during execution of any of its methods.
		/// </summary>
		/// <param name="serviceProvider">The service provider.</param>
		/// <param name="exception">The exception.</param>
		/// <param name="methodName">Name of the method where the error occurred.</param>
		protected override void OnUnexpectedError(IServiceProvider serviceProvider, Exception exception,
			string methodName = null)
		{
			// A null exception is rejected up front, while a null service provider is tolerated
			// and simply shows nothing.
			Always.RequiresNotNull(exception, "exception");

			// Without a UI service there is no host to show a dialog in, so the error is dropped
			// rather than thrown again from error handling.
			IUIService uiService = serviceProvider?.GetService<IUIService>();
			if (uiService == null)
				return;

			// Compose the title
			string title = string.Format("Unexpected error in UI type editor \"{0}\" method '{1}'.", GetType(), methodName);

			// Add additional annotation
			string annotation = StaticHost.GetUnexpectedErrorAnnotation(exception);
			// The annotation goes on a new line prefixed with "+ ", and only when the host
			// supplies a non-empty one.
			if (!string.IsNullOrEmpty(annotation))
				title = title + "\n+ " + annotation;

			// The title names both the editor's runtime type and the failing method, so a subclass
			// error shows which editor raised it.
			DesignUtilities.ShowError(serviceProvider, exception, title, "BriviNex.{D26D9A0F}");
		}

		#endregion Protected Methods
	}
}
