using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Net;
using BriviNex.BaseLib.Communication.Udp;
using BriviNex.BaseLib.Timing;
using BriviNex.Pcap;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// BriviNex.Pcap's capture-device UDP channel in send mode (as a publisher's connection uses it), closed at once
	// after opening, while its run thread is still opening the device on "lo".
	public class PcapSenderTests
	{
		[Fact]
		public void SendingChannelClosedWhileOpeningFailsNothingOnItsThread()
		{
			var failures = new ConcurrentQueue<object>();
			UnhandledExceptionEventHandler handler = (sender, e) => failures.Enqueue(e.ExceptionObject);
			AppDomain.CurrentDomain.UnhandledException += handler;
			try
			{
				var endPoint = new IPEndPoint(IPAddress.Loopback, Loopback.FreeUdpPort());
				for (int i = 0; i < 100; i++)
				{
					var channel = new CaptureDeviceUdpMessageChannel(new UdpMessageChannelDescriptor(false, true, "lo", endPoint, -1, null),
						SystemTiming.Instance, DefaultSystemClock.Instance, new ServiceContainer());
					channel.Open();
					channel.Close();
				}
			}
			finally
			{
				AppDomain.CurrentDomain.UnhandledException -= handler;
			}
			Assert.Empty(failures);
		}
	}
}
