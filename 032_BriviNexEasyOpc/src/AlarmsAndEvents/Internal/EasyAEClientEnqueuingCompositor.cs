/*
 * Presents several IEasyAEClientEnqueuing services as one. Reading the queue capacity asks only
 * the first composed service, while assigning it writes the same value to every composed service
 * in turn.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using BriviNex.BaseLib.Composition;

	/// <summary>Interface for compositing <see cref="IEasyAEClientEnqueuing" /> services.
	///  </summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	[BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	internal class EasyAEClientEnqueuingCompositor : InterfaceCompositorBase<IEasyAEClientEnqueuing>, IEasyAEClientEnqueuing
	{
		#region IEasyAEClientEnqueuing Members

		/// <summary>Capacity of the notification queue used in Pull mode.</summary>
		public int PullNotificationQueueCapacity
		{
			get
			{
				// First throws InvalidOperationException when nothing is composed; otherwise only
				// the first service's capacity is reported.
				return Interfaces.First().PullNotificationQueueCapacity;
			}
			set
			{
				// With no composed services the assignment has no effect.
				foreach (var requirements in Interfaces)
				{
					requirements.PullNotificationQueueCapacity = value;
				}
			}
		}

		#endregion
	}
}
