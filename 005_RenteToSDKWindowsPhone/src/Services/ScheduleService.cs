namespace RenteTo.SDK.WindowsPhone.Services
{
	using System;
	using System.Threading.Tasks;
	using System.Windows.Threading;

	using RenteTo.SDK.Windows.Platform.Services;

	/// <summary>
	/// Runs an action on a DispatcherTimer and hands the started timer to the base scheduler.
	/// </summary>
	public class ScheduleService : ScheduleServiceBase
	{
		public override async Task<string> ScheduleAction(TimeSpan interval, bool runNow, TimeSpan beginTime, Action action)
		{
			var timer = new DispatcherTimer();
			timer.Interval = interval;
			timer.Tick += (sender, e) => action();

			// Both the immediate run and the timer wait out beginTime first, so the first tick
			// still comes one interval after that run.
			if (beginTime > TimeSpan.Zero)
			{
				await Task.Delay(beginTime);
			}
			if (runNow)
			{
				action();
			}

			timer.Start();
			return this.ScheduleAction(interval, timer, action);
		}
	}
}
