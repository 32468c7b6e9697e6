using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Threading.Tasks.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class ThreadingTests
	{
		[Fact]
		public void An_action_running_past_its_timeout_is_aborted()
		{
			var stop = false;
			using (var ended = new ManualResetEventSlim())
			{
				Action action = () =>
				{
					try
					{
						while (!Volatile.Read(ref stop))
							Thread.Sleep(10);
					}
					finally
					{
						ended.Set();
					}
				};
				try
				{
					Assert.False(action.PerformWithAbortOnTimeout(100));
					Assert.True(ended.Wait(5000));
				}
				finally
				{
					Volatile.Write(ref stop, true);
					ended.Wait(5000);
				}
			}
		}

		[Fact]
		public void FullyParallel_That_finds_the_passing_result_among_more_than_64_elements()
		{
			Assert.Equal(99, FullyParallel.That(Enumerable.Range(0, 100), i => i, result => result == 99));
		}

		[Fact]
		public void FullyParallel_That_reports_a_failing_selector_as_an_aggregate_error()
		{
			Assert.Throws<AggregateException>(() => FullyParallel.That<int, int>(new[] { 1, 2 },
				i => throw new InvalidOperationException(), result => true));
		}

		[Fact]
		public void Parallelism_That_finds_the_passing_result_among_more_than_64_elements()
		{
			Assert.Equal(99, TaskParallelism.Instance.That(Enumerable.Range(0, 100), i => i, result => result == 99, 0));
		}

		[Fact]
		public void A_stopped_periodic_worker_starts_and_works_again()
		{
			int count = 0;
			using (var worker = new PeriodicWorker(() => Interlocked.Increment(ref count), 10))
			{
				worker.Start();
				worker.Stop();
				int countAfterStop = Volatile.Read(ref count);

				worker.Start();
				Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref count) > countAfterStop, 10000));
				worker.Stop();
			}
		}

		[Fact]
		public void Equal_value_keys_of_a_monitor_lock_pool_exclude_each_other()
		{
			var pool = new MonitorLockPool<int>();
			Task other;
			using (pool.RequestLockFor(7))
			{
				other = Task.Run(() => { using (pool.RequestLockFor(7)) { } });
				Assert.False(other.Wait(300));
			}
			Assert.True(other.Wait(10000));
		}

		[Fact]
		public void Then_finishes_when_both_tasks_succeed()
		{
			var task = Task.FromResult(1).Then(() => Task.FromResult(2));

			Assert.True(task.Wait(10000));
			Assert.Equal(TaskStatus.RanToCompletion, task.Status);
		}

		[Fact]
		public void Priority_scheduler_workers_can_wait_on_child_tasks_when_all_are_busy()
		{
			var scheduler = new PriorityScheduler(ThreadPriority.Normal);
			var factory = new TaskFactory(scheduler);
			// The barrier makes every worker busy with a parent before any child is queued.
			using (var allBusy = new Barrier(scheduler.MaximumConcurrencyLevel))
			{
				var parents = Enumerable.Range(0, scheduler.MaximumConcurrencyLevel)
					.Select(i => factory.StartNew(() => allBusy.SignalAndWait(10000) ? factory.StartNew(() => i).Result : -1))
					.ToArray();

				Assert.True(Task.WaitAll(parents, 10000));
				Assert.Equal(Enumerable.Range(0, scheduler.MaximumConcurrencyLevel), parents.Select(parent => parent.Result));
			}
		}

		[Fact]
		public void Waiting_for_more_than_64_handles_times_out_when_one_is_never_signalled()
		{
			// The events are not disposed, since the block waits may still hold them when the call returns.
			var events = Enumerable.Range(0, 65).Select(i => new ManualResetEvent(i != 64)).ToArray();

			// Repeated, because a wrong result would depend on which of the block waits ends first.
			for (var attempt = 0; attempt < 10; attempt++)
				Assert.False(WaitHandleUtilities.WaitAllBetter(events, 100));
			events[64].Set();
		}

		[Fact]
		public void Controlled_reset_event_blocks_a_wait_after_an_earlier_wait_was_released()
		{
			using (var controlledEvent = new ControlledResetEvent(false))
			{
				controlledEvent.Set();
				controlledEvent.Wait();

				var later = Task.Run(() => controlledEvent.Wait());
				Assert.False(later.Wait(300));
				controlledEvent.Set();
				Assert.True(later.Wait(10000));
			}
		}

		[Fact]
		public void Thread_background_value_rethrows_the_exception_of_the_value_factory()
		{
			var background = new ThreadBackground<int>(() => throw new InvalidOperationException("factory"), LazyThreadSafetyMode.ExecutionAndPublication);

			Assert.Equal("factory", Assert.Throws<InvalidOperationException>(() => background.Value).Message);
		}
	}
}
