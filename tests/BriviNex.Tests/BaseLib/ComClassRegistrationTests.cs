using System;
using BriviNex.BaseLib.ComInterop.Database;
using Microsoft.Win32;
using Xunit;

namespace BriviNex.Tests.BaseLib
{
	public class ComClassRegistrationTests
	{
		[Fact]
		public void Register_under_a_root_without_CLSID_reports_the_missing_key()
		{
			// A classes root of its own (the user's registry, Mono's file store here) that holds no CLSID key.
			string rootName = "BriviNexTests-" + Guid.NewGuid().ToString("N");
			using (RegistryKey classesRoot = Registry.CurrentUser.CreateSubKey(rootName))
			{
				try
				{
					var exception = Assert.Throws<InvalidOperationException>(
						() => new ComClassRegistration(Guid.NewGuid()).Register(classesRoot, false));
					Assert.Equal("The \"CLSID\" registry key was not found.", exception.Message);
				}
				finally
				{
					Registry.CurrentUser.DeleteSubKeyTree(rootName, false);
				}
			}
		}
	}
}
