/*
 * Exercises the SDK's platform-neutral helpers: building, continuing and serializing value
 * timelines, sending mail into a local SMTP sink, generating placeholder text, splitting mail
 * addresses and counting down time. Timelines come from SyncManager.CreateTimeline, which rotates
 * a value list over one day in fixed steps and can carry on from an earlier timeline. The mail
 * test opens an SmtpSink first, so the message is caught locally and can be inspected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenteTo.SDK.NetFx;
using RenteTo.SDK.NetFx.Data.Sync;
using RenteTo.SDK.NetFx.Net;
using RenteTo.SDK.NetFx.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenteTo.SDK.Tests
{
    public class NetFxTests
    {
        /// <summary>
        /// Three values, so a rotation repeats every three frames: A, B, C, A and so on.
        /// </summary>
        private static readonly List<string> Values = new List<string> { "A", "B", "C" };

        [Fact]
        public void NewTimelineRotatesTheValuesOverOneDay()
        {
            // One day in one-hour steps gives 24 frames, and frame i holds Values[i % 3]; an empty
            // value list yields null instead of an empty timeline.
            var timeline = SyncManager.CreateTimeline(null, null, Values, TimeSpan.FromHours(1), null);

            Assert.Equal(24, timeline.Count);
            Assert.Equal(Enumerable.Range(0, 24).Select(i => Values[i % 3]), timeline.Values);
            Assert.Null(SyncManager.CreateTimeline(null, null, new List<string>(), TimeSpan.FromHours(1), null));
        }

        [Fact]
        public void OldTimelineContinuesFromTheValueItHeldAtTheFirstChange()
        {
            // The key is the time of day five minutes from now, in the same hh:mm format later
            // passed to CreateTimeline, so it matches the new timeline's first frame.
            var key = DateTime.UtcNow.AddMinutes(5).TimeOfDay.ToString(@"hh\:mm");
            var old = new Timeline { { key, "B" } };

            // Eight-hour steps give 3 frames; because the old timeline held B at the first change,
            // the rotation starts at B and runs B, C, A.
            var timeline = SyncManager.CreateTimeline(old, null, Values, TimeSpan.FromHours(8), TimeSpan.FromMinutes(5), @"hh\:mm");

            Assert.Equal(new[] { "B", "C", "A" }, timeline.Values);
            Assert.Equal("B", timeline[key]);

            // Old frames every 2 hours, new ones every hour: the next old frame, 2 hours on, is found.
            var everyTwoHours = SyncManager.CreateTimeline(null, null, Values, TimeSpan.FromHours(2), TimeSpan.FromMinutes(5), @"hh\:mm");
            var hourly = SyncManager.CreateTimeline(everyTwoHours, null, Values, TimeSpan.FromHours(1), TimeSpan.FromMinutes(65), @"hh\:mm");
            Assert.Equal("B", hourly.Values.First());
            // The frame 125 minutes on is expected to hold B as well.
            Assert.Equal("B", hourly[DateTime.UtcNow.AddMinutes(125).TimeOfDay.ToString(@"hh\:mm")]);

            // A value that is not among the values starts the rotation at the head.
            old[key] = "Z";
            // "Z" is not in Values, so no continuation point is found and the order falls back to
            // A, B, C.
            Assert.Equal(new[] { "A", "B", "C" }, SyncManager.CreateTimeline(old, null, Values, TimeSpan.FromHours(8), TimeSpan.FromMinutes(5), @"hh\:mm").Values);
        }

        [Fact]
        public void TimelineJsonRoundTripsAndBadJsonGivesNull()
        {
            var timeline = SyncManager.CreateTimeline(null, null, Values, TimeSpan.FromHours(8), null);

            // Assert.Equal compares the timelines entry by entry, so every key and value must
            // survive the trip through JSON.
            Assert.Equal(timeline, Timeline.FromJson(timeline.ToJson()));
            Assert.Null(Timeline.FromJson("{ not json"));
        }

        [Fact]
        public void SendViaSendgridDeliversBothViewsToEveryAddress()
        {
            using (var smtp = new SmtpSink())
            {
                Mail.SendViaSendgrid(new[] { "ann@mail.example", "bob@mail.example" }, "me@mail.example", "Hello", "<b>Hi</b>", "user", "password");
                // An unparsable recipient throws FormatException, and the single-message assert
                // below shows this call delivers nothing to the sink.
                Assert.Throws<FormatException>(() => Mail.SendViaSendgrid(new[] { "not an address" }, "me@mail.example", "Bad", "body", "user", "password"));

                var mail = smtp.Messages.Single();
                Assert.Equal("Hello", mail.Subject);
                Assert.Equal(2, mail.To.Count);
                // The same body is expected in both the plain-text and the HTML view; Trim drops
                // the line breaks around each part.
                Assert.Equal("<b>Hi</b>", mail.TextBody.Trim());
                Assert.Equal("<b>Hi</b>", mail.HtmlBody.Trim());
            }
        }

        [Fact]
        public void LoremIpsumCountsStayWithinTheirBounds()
        {
            // Get(3, "|") repeats the fixed LoremIpsum.Text three times, joined by the separator.
            Assert.Equal(3, new LoremIpsum().Get(3, "|").Split('|').Count(p => p == LoremIpsum.Text));

            // The asserts pin the result: two paragraphs, each with two or three sentences of
            // three to five words.
            var paragraphs = LoremIpsum.GetRandom(2, 5, 1, 3, 2, "|").Split('|');
            Assert.Equal(2, paragraphs.Length);
            // Sentences are separated by ". ", and empty pieces are dropped.
            foreach (var sentences in paragraphs.Select(p => p.Split(new[] { ". " }, StringSplitOptions.RemoveEmptyEntries)))
            {
                Assert.InRange(sentences.Length, 2, 3);
                Assert.All(sentences, s => Assert.InRange(s.Split(' ').Length, 3, 5));
            }
        }

        [Fact]
        public void StringParserSplitsAnEmailAddress()
        {
            Assert.Equal("mail.example", StringParser.GetEmailDomain("ann@mail.example"));
            Assert.Equal("ann", StringParser.GetEmailUser("ann@mail.example"));
            // With no "@" in the input, both helpers return the whole string.
            Assert.Equal("ann", StringParser.GetEmailDomain("ann"));
            Assert.Equal("ann", StringParser.GetEmailUser("ann"));
        }

        [Fact]
        public void TimeCounterGivesLaterDatesSmallerNumbers()
        {
            var now = DateTime.UtcNow;
            Assert.True(now.AddSeconds(1).GetRegressiveDateTicks() < now.GetRegressiveDateTicks());
            // The counter falls as time advances and reaches zero at DateTime.MaxValue.
            Assert.Equal(0, DateTime.MaxValue.GetRegressiveDateTicks());
        }
    }
}
