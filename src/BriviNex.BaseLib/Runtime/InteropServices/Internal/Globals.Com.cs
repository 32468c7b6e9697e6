using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using BriviNex.BaseLib.Annotations;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal;

partial class Globals
{
	/// <summary>
	/// Determines whether the calling code has been activated by COM, i.e. whether a COM registration function is
	/// found among the outer frames of the call stack.
	/// </summary>
	/// <param name="framesToIgnore">The number of frames (of the caller) to skip; at least 1.</param>
	/// <returns><see langword="true"/> if activated by COM.</returns>
	public static bool ActivatedByCom([ValueLimits(1, Int32.MaxValue)] int framesToIgnore)
	{
		if (framesToIgnore < 1)
		{
			throw new ArgumentOutOfRangeException(nameof(framesToIgnore));
		}

		// Calling the current method is one frame.
		StackFrame[] stackFrames = new StackTrace(framesToIgnore + 1).GetFrames();
		if (stackFrames is null)
		{
			return false;
		}

		foreach (StackFrame stackFrame in stackFrames)
		{
			if (stackFrame.GetMethod()?.IsDefined(typeof(ComRegisterFunctionAttribute), false) == true)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Makes sure that a background thread exists that pumps COM messages, so that calls and callbacks marshaled to
	/// the COM apartment can be delivered.
	/// </summary>
	public static void ComBackgroundMessageLoop()
	{
		lock (BackgroundMessageLoopSerialize)
		{
			if (_backgroundMessageLoopThread is not null)
			{
				return;
			}

			// A wait on an STA thread pumps COM messages for as long as it lasts.
			var thread = new Thread(() => new ManualResetEvent(false).WaitOne())
			{
				IsBackground = true,
				Name = "COM background message loop",
			};
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			_backgroundMessageLoopThread = thread;
		}
	}

	[NotNull] private static readonly object BackgroundMessageLoopSerialize = new();

	[CanBeNull] private static Thread _backgroundMessageLoopThread;
}
