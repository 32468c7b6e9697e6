using System;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// The default presentation for an <see cref="INavigable"/>.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public class DefaultNavigablePresentation : INavigablePresentation
	{
		/// <remarks/>
		[CanBeNull]
		public Icon GetIcon(Guid iconGuid)
		{
			// Intentionally, no implementation.
			return null;
		}


		/// <remarks/>
		[CanBeNull]
		public string GetIconDescription(Guid iconGuid)
		{
			// Intentionally, no implementation.
			return null;
		}


		/// <remarks/>
		[CanBeNull]
		public string GetIconDisplayName(Guid iconGuid)
		{
			// Intentionally, no implementation.
			return null;
		}


		/// <remarks/>
		[CanBeNull]
		public string GetNodeDisplayName(INavigableNode node)
		{
			// Every member returns the "nothing supplied" value, so a compositor asking this
			// presentation always falls through to the next one.
			Always.RequiresNotNull(node, "node");

			// Intentionally, no implementation.
			return null;
		}


		/// <remarks/>
		[CanBeNull]
		public Guid? GetNodeIconGuid(INavigableNode node)
		{
			// The null argument checks are still enforced here, so callers must never pass a null
			// node even though the result is ignored.
			Always.RequiresNotNull(node, "node");

			// Intentionally, no implementation.
			return null;
		}


		/// <remarks/>
		[CanBeNull]
		public string GetNodeTooltipText(INavigableNode node)
		{
			Always.RequiresNotNull(node, "node");

			// Intentionally, no implementation.
			return null;
		}


		/// <remarks/>
		public bool ModifyNodeStyle(INavigableNode node, TextStyle textStyle)
		{
			// Returning false means no style change was made, which lets a compositor go on asking
			// other presentations.
			Always.RequiresNotNull(node, "node");
			Always.RequiresNotNull(textStyle, "textStyle");

			// Intentionally, no implementation.
			return false;
		}
	}
}
