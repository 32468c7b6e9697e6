using System;
using BriviNex.EasyOpc.DataAccess;
using Microsoft.Win32;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// An OPC-DA server's COM class registration, written under a scratch key of the current user's registry (Mono keeps
	// it in files) that stands for HKEY_CLASSES_ROOT.
	public class ClassRegistrationTests
	{
		[Fact]
		public void RegisterWritesTheOpcAndVendorKeysUnderTheVersionIndependentProgId()
		{
			string root = @"Software\BriviNexTests\Classes-" + Guid.NewGuid().ToString("N");
			RegistryKey classesRoot = Registry.CurrentUser.CreateSubKey(root);
			try
			{
				classesRoot.CreateSubKey("CLSID").Close();
				var registration = new DAClassRegistration(Guid.NewGuid(), "Test.DAServer.1", "Test.DAServer") { Vendor = "Test Vendor" };

				registration.Register(classesRoot);

				using (RegistryKey versionIndependent = classesRoot.OpenSubKey("Test.DAServer"))
				{
					Assert.NotNull(versionIndependent.OpenSubKey("OPC"));
					Assert.Equal("Test Vendor", versionIndependent.OpenSubKey("Vendor").GetValue(""));
				}
			}
			finally
			{
				classesRoot.Close();
				Registry.CurrentUser.DeleteSubKeyTree(root, false);
			}
		}
	}
}
