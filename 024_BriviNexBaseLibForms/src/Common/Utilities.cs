// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common
{
	#region Utilities type (class)

	/// <remarks/>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static class Utilities
	{
		#region Licensing

		// ------------------------------------------------------------
		/// <summary>
		/// Executes a licensed action provided by caller and handles <see cref="System.ComponentModel.LicenseException" />
		/// by displaying a message box.
		/// </summary>
		/// <param name="licensedAction">
		/// Licensed action that is to be executed. May throw <see cref="System.ComponentModel.LicenseException" />.
		/// </param>
		/// <returns>
		///	  True if the action was successfully executed,
		///	  False in case of <see cref="System.ComponentModel.LicenseException" />.
		/// </returns>
		public static bool PerformLicensedAction
		(
			[JetBrains.Annotations.NotNull] System.Action licensedAction
		)
		{
			Diagnostics.Always.RequiresNotNull(licensedAction, nameof(licensedAction));

			try
			{
				// Failure is signalled only by a thrown LicenseException; an action that returns
				// normally always counts as licensed.
				licensedAction.Invoke();
			}
			catch (System.ComponentModel.LicenseException exception)
			{
				// Only LicenseException is caught; any other exception from the action propagates,
				// and no box is shown for it.
				Forms.Globalization.RtlAwareMessageBox.Show(exception.Message,
					Resource1.Utilities_PerformedLicensedAction_PerformLicensedAction_Error_Caption,
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}
			return true;
		}
		// ------------------------------------------------------------

		#endregion

		#region PingTest
		//
		// ------------------------------------------------------------
		/// <summary>
		/// Performs an ICMP "ping" test to the specified machine; the result is shown using a popup window.
		/// </summary>
		/// <param name="hostNameOrAddress">DNS host name, or IP address in dotted notation.</param>
		/// <param name="reportSuccess">
		/// If the test is successful, this argument determines whether to report the success
		/// in a popup box or not. See the <i>Remarks</i> for more info.
		/// </param>
		/// <returns>
		///  True if the test was successful.
		///	 False if the test was not performed or did not have a positive result.
		/// </returns>
		/// <remarks>
		///  If the test fails (either it cannot be performed or it returns a negative result):
		///  an error message box is shown, containing information about why it couldn't be performed,
		///	 or a message that the test was performed, but did not have a positive result.
		///
		///	 If the test is successful, message box is shown then depending on the
		///	 <b>reportSuccess</b> argument.
		/// </remarks>
		public static bool PingTest
		(
			[JetBrains.Annotations.NotNull] string hostNameOrAddress,
			bool reportSuccess
		)
		{
			Diagnostics.Always.RequiresNotNull(hostNameOrAddress, nameof(hostNameOrAddress));
			// The null check comes first, so a null argument is reported by RequiresNotNull and
			// this check only rejects the empty string.
			Diagnostics.Always.Requires<System.ArgumentException>(!string.IsNullOrEmpty(hostNameOrAddress), "Host name or address must not be an empty string.");

			// Perform the test
			System.Net.NetworkInformation.PingReply pingReply;
			try
			{
				pingReply = Net.NetworkInformation.PingUtilities.Send(hostNameOrAddress);
			}
			catch (System.NotSupportedException exception)
			{
				// Only NotSupportedException and PingException are handled; other exceptions from
				// PingUtilities.Send reach the caller.
				ExceptionBox.Show(exception);
				return false;
			}
			catch (System.Net.NetworkInformation.PingException exception)
			{
				ExceptionBox.Show(exception);
				return false;
			}

			// Check the result
			if (pingReply.Status != System.Net.NetworkInformation.IPStatus.Success)
			{
				// A completed ping that did not succeed (for example a timeout) is reported with
				// its IPStatus, while a ping that could not be sent at all is shown through
				// ExceptionBox in the catch blocks above.
				Forms.Globalization.RtlAwareMessageBox.Show
				(
					string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.Utilities_PingTest_FailureTextFormat, hostNameOrAddress, pingReply.Status),
					Resource1.Utilities_PingTest_FailureCaption,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Error
				);
				return false;
			}

			// Failures always show a box; only the success box is optional, so a caller that
			// passes false still gets error pop-ups.
			if (reportSuccess)
			{
				Forms.Globalization.RtlAwareMessageBox.Show
				(
					string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.Utilities_PingTest_SuccessTextFormat, pingReply.Address, pingReply.RoundtripTime),
					Resource1.Utilities_PingTest_SuccessCaption,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information
				);
			}
			return true;
		}
		// ------------------------------------------------------------
		//
		#endregion

		#region TCP connect test
		//
		// ------------------------------------------------------------
		/// <summary>
		/// Tries to TCP-connect to the specified host name (or address) and port.
		/// </summary>
		/// <param name="hostName">Host name of the machine to try to connect to.</param>
		/// <param name="port">TCP port to connect to.</param>
		/// <param name="reportSuccess">A value indicating whether a popup window should be shown in case of success; see <i>Remarks</i>.</param>
		/// <returns>
		///	  True if the TCP connection was successful.
		///	  False if the test failed or could not be performed.
		/// </returns>
		/// <remarks>
		///  <para>
		///	  If the test fails (either it cannot be performed or it returns a negative result):
		///	  an error message box is shown, containing information about why it couldn't be performed.
		///	 </para>
		///
		///	 <para>
		///	  If the test is successful, a message box is shown afterwards depending
		///	  on the <b>reportSuccess</b> argument.
		///	 </para>
		/// </remarks>
		public static bool TcpConnectTest
		(
			[JetBrains.Annotations.NotNull] string hostName,
			int port,
			bool reportSuccess
		)
		{
			// No empty-string check is made here, unlike PingTest.
			Diagnostics.Always.RequiresNotNull(hostName, nameof(hostName));
			// The range is inclusive at both ends, so port 0 and 65535 pass this check.
			Diagnostics.Always.Requires<System.ArgumentOutOfRangeException>(0 <= port && port <= 65535);

			// Perform the test
			long elapsedMilliseconds;
			try
			{
				// The stopwatch spans name resolution plus the connect done inside the TcpClient
				// constructor, so the reported time includes the DNS lookup, not only the TCP
				// handshake.
				var stopwatch = new System.Diagnostics.Stopwatch();
				stopwatch.Start();
				// ReSharper disable once UnusedVariable
				using (var tcpClient = new System.Net.Sockets.TcpClient(hostName, port))
				{
				}
				stopwatch.Stop();
				elapsedMilliseconds = stopwatch.ElapsedMilliseconds;
			}
			catch (System.Net.Sockets.SocketException exception)
			{
				ExceptionBox.Show(exception);
				return false;
			}

			// The elapsed time was measured before this box, so the time the user spends reading
			// it is not counted.
			if (reportSuccess)
			{
				Forms.Globalization.RtlAwareMessageBox.Show
				(
					string.Format(System.Globalization.CultureInfo.CurrentCulture, Resource1.Utilities_TcpConnectTest_SuccessTextFormat, elapsedMilliseconds),
					Resource1.Utilities_TcpConnectTest_SuccessCaption,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information
				);
			}
			return true;
		}
		// ------------------------------------------------------------
		//
		#endregion
	}
	#endregion
}
