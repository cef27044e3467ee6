using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenteTo.SDK.Windows.Platform.Services
{
    /// <summary>
    /// Represents the service that allows scheduling actions or tasks to run in the background.
    /// </summary>
    public class ScheduleServiceBase
    {
        public ScheduleServiceBase()
        {
            ScheduledActions = new Dictionary<string, ScheduledAction>();
        }

        /// <summary>
        /// Keyed by the id that ScheduleAction returns. The setter is public, so assigning a new
        /// dictionary drops every scheduled entry.
        /// </summary>
        public Dictionary<string, ScheduledAction> ScheduledActions
        {
            get; set;
        }

        /// <summary>
        /// Runs the action every interval, at once too when runNow is set (after beginTime), and
        /// returns its id; the platform MUST override this.
        /// </summary>
        public virtual Task<string> ScheduleAction(TimeSpan interval, bool runNow, TimeSpan beginTime, Action action)
        {
            throw new NotImplementedException("Override ScheduleAction on the ScheduleService");
        }

        /// <summary>
        /// Stores the action under a fresh GUID string and returns that id for
        /// RemoveScheduledAction. The timer is kept only as an object reference.
        /// </summary>
        protected string ScheduleAction(TimeSpan interval, object timer, Action action)
        {
            string actionId = Guid.NewGuid().ToString();

            if (!ScheduledActions.ContainsKey(actionId))
            {
                var scheduledAction = new ScheduledAction();
                scheduledAction.Interval = interval;
                scheduledAction.Action = action;  
                scheduledAction.Timer = timer;

                ScheduledActions.Add(actionId, scheduledAction);
            }

            return actionId;
        }

        /// <summary>
        /// Unknown ids are ignored. The timer reference is cleared before removal, but nothing here
        /// stops the timer itself.
        /// </summary>
        public virtual void RemoveScheduledAction(string actionId)
        {
            if (ScheduledActions.ContainsKey(actionId))
            {
                var scheduledAction = ScheduledActions[actionId];
                scheduledAction.Timer = null;

                ScheduledActions.Remove(actionId);
            }
        }

    }

   public class ScheduledAction
    {
        public TimeSpan Interval { get; set; }
        public Action Action { get; set; }
        public object Timer { get; set; }
    }

    public class ScheduledAction<T>
    {
        public TimeSpan Interval { get; set; }
        public Action<T> Action { get; set; }
        public object Timer { get; set; }
    }
}
