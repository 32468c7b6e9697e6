using System;
using BriviNex.EasyOpc.Forms.Browsing;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The outputs of the OPC browse dialog: the current node element is documented as never null.
	public class OpcBrowseOutputsTests
	{
		[Fact]
		public void CurrentNodeElementRefusesNull()
		{
			var outputs = new OpcBrowseOutputs();
			var element = new OpcBrowseNodeElement();
			outputs.CurrentNodeElement = element;
			Assert.Throws<ArgumentNullException>(() => outputs.CurrentNodeElement = null);
			// The element set before stays, so the outputs stay usable.
			Assert.Same(element, outputs.CurrentNodeElement);
			outputs.GetHashCode();
		}
	}
}
