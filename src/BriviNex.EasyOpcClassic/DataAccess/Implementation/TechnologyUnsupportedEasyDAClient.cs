/*
 * Acts as a failing client that claims no technologies. For each failure it builds a fresh
 * NotSupportedException that names the descriptor's technology, scheme and URL string. For COM
 * requests on a non-Windows host, it adds a note that COM-based specifications need Windows.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Testing;

#nullable enable

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	internal sealed class TechnologyUnsupportedEasyDAClient : FailingEasyDAClient
	{
		/// <summary>
		/// Passing None means this client reports no supported technologies.
		/// </summary>
		public TechnologyUnsupportedEasyDAClient()
			:
			base(OpcTechnologies.None)
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected override int HandleOffset
		{
			get { return 704000000; }
		}

		protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
		{
			// Get an exception
			var exception = new NotSupportedException(
				$"The requested OPC Data Access technology '{serverDescriptor.Technology}'" +
						$" is not supported. Check the scheme \"{serverDescriptor.Scheme}\" in server URL string" +
						$" \"{serverDescriptor.UrlString}\".");

			// If the client was using COM client and the host platform is not Windows,
			// then clarify in the exception.
			if (serverDescriptor.Technology == OpcTechnologies.Com && !RuntimeInformationUtilities.OSPlatformIsWindows)
			{
				exception.AddDetail("OPC specifications based on COM/DCOM are only supported on Windows.");
			}

			// A new exception is created on every call, unlike the unlicensed client, which reuses
			// one instance.
			return exception;
		}
	}
}
