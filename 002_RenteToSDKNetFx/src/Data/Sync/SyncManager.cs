/*
 * Builds a Timeline, a dictionary from time-of-day strings to the value that takes effect at each
 * step across one day, rotating through a list of values. The public CreateTimeline tries to
 * continue an existing timeline by finding one of its keys ahead of now. If it finds one, it
 * restarts the rotation from that time and value; if not, it starts fresh. The time format is kept
 * in a static field that AddFrame reads, so each public call sets the key format for every frame
 * built after it.
 */
using System;
using System.Collections.Generic;
using RenteTo.SDK.NetFx.Collections.Generic;

namespace RenteTo.SDK.NetFx.Data.Sync
{
    public static class SyncManager
    {
        private static string timespanKey = @"hh\:mm\:ss";

        public static Timeline CreateTimeline<T>(Timeline timeline, T firstValue, List<T> values, TimeSpan timeIncrement, TimeSpan? timeToFirstChange, string timeFormat = @"hh\:mm\:ss")
            where T : class
        {
            timespanKey = timeFormat;

            if (timeToFirstChange == null) timeToFirstChange = TimeSpan.FromMinutes(1);
            // A null or empty timeline has nothing to continue from, so a fresh timeline starts
            // with no first value.
            if (timeline == null || timeline.Count == 0) return CreateTimeline(values, null, null, timeIncrement, timeToFirstChange);

            var date = DateTime.UtcNow.Add(timeToFirstChange.Value);

            for (var i = 0; i < timeline.Count; i++)
            {
                // The same format as AddFrame, so a probe matches keys written by an earlier run.
                var ts = date.TimeOfDay.ToString(timespanKey);
                if (timeline.ContainsKey(ts))
                {
                    // A caller-given first value takes priority over the one stored at the matched
                    // key.
                    if (firstValue == null) firstValue = (T) timeline[ts];
                    // The matched key is put back on today's UTC date, e.g. key "10:15:00" becomes
                    // today at 10:15 UTC, and the rotation restarts there.
                    return CreateTimeline(values, firstValue, DateTime.UtcNow.Date.Add(TimeSpan.Parse(ts)), timeIncrement, timeToFirstChange);
                }
                // Looks one increment later on each pass, so the passes cover one day.
                date = date.Add(timeIncrement);
            }

            return CreateTimeline(values, null, null, timeIncrement, timeToFirstChange);
        }

        /// <summary>
        /// Returns null for an empty list. Otherwise it adds one frame per increment from the start
        /// until just before the same time next day. Example: start 10:00, increment 6h, values A,B
        /// gives 10:00 A, 16:00 B, 22:00 A, 04:00 B.
        /// </summary>
        private static Timeline CreateTimeline<T>(List<T> values, T firstValue, DateTime? dateStart, TimeSpan timeIncrement, TimeSpan? timeToFirstChange)
        {
            if (values.Count == 0) return null;
            if (timeToFirstChange == null) timeToFirstChange = TimeSpan.FromMinutes(1);

            var timeline = new Timeline();
            var node = new CircularLinkedList<T>(values).Head;

            // A first value that is not among values starts the rotation at the head.
            if (firstValue != null && values.Contains(firstValue))
            {
                // Uses Equals on each node value and stops at the first match, so with duplicate
                // values the earliest occurrence wins.
                while (!node.Value.Equals(firstValue))
                {
                    node = node.Next;
                }
            }
            
            if (dateStart == null) dateStart = DateTime.UtcNow.Add(timeToFirstChange.Value);

            var tomorrow = dateStart.Value.AddDays(1);
            do
            {
                AddFrame(timeline, dateStart.Value, node.Value);
                dateStart = dateStart.Value.Add(timeIncrement);
                node = node.Next;
            } while (dateStart.Value < tomorrow);

            return timeline;
        }

        private static void AddFrame(Timeline timeline, DateTime time, object value)
        {
            var ts = time.TimeOfDay.ToString(timespanKey);
            // Keys that collide keep their first value. For example, with format "hh\:mm" and a
            // 30-second increment, 10:00:00 and 10:00:30 both map to "10:00".
            if (timeline.ContainsKey(ts)) return;
            timeline.Add(ts, value);
        }
    }

    public class Timeline : Dictionary<string, object>
    {
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Any deserialization failure yields null rather than an exception.
        /// </summary>
        public static Timeline FromJson(string json)
        {
            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<Timeline>(json);
            }
            catch
            {
                return default(Timeline);
            }
        }
    }
}
