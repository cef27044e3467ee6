/*
 * Runs the Windows Phone parts of the SDK against local servers and stub platform objects: the web
 * authentication broker, the HTTP service, location lookup, scheduled actions, sharing and frame
 * navigation. Each network test uses its own fixed port (18090 to 18092) and disposes its server
 * when it ends. Tests that need a running app build a PhoneApplicationFrame through StartApp. The
 * share and navigation tests install their services on AppServices.Current and then drive them
 * through TestViewModel commands. Timers run on dedicated threads that pump their own dispatcher
 * frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using RenteTo.SDK.Windows.Platform;
using RenteTo.SDK.Windows.Platform.Services.Location;
using RenteTo.SDK.WindowsPhone.Security.Authentication.Web;
using RenteTo.SDK.WindowsPhone.Services;
using RenteTo.Stubs.WebServices;
using Windows.Devices.Geolocation;
using Xunit;

namespace RenteTo.SDK.Tests
{
    /// <summary>
    /// Wire shape of the echo server's replies; field names must match the JSON property names,
    /// because DownloadApiStringAsync deserializes the reply into this type.
    /// </summary>
    public class Echo
    {
        public string Method, Query, Token, Body;
    }

    /// <summary>
    /// Makes the service's JSON body builder callable from the tests.
    /// </summary>
    public class JsonHttpService : HttpService
    {
        public string Json(params string[] args) { return GetJsonContent(args); }
    }

    public class PhoneTests
    {
        /// <summary>
        /// Sets the new frame as the application's root visual, then navigates through the pages in
        /// order, so earlier pages sit on the back stack and the last one is current.
        /// </summary>
        private static PhoneApplicationFrame StartApp(params string[] pages)
        {
            var frame = new PhoneApplicationFrame();
            new Application { RootVisual = frame };
            foreach (var page in pages) frame.Navigate(new Uri(page, UriKind.Relative));
            return frame;
        }

        [Fact]
        public async Task AuthenticateAsyncReturnsTheEndAddressWithItsCodeAndRestoresThePage()
        {
            // The page's content is swapped for a known element so the test can check afterwards
            // that the broker restored it.
            var page = (PhoneApplicationPage)StartApp("/MainPage.xaml").Content;
            var content = new UIElement();
            page.Content = content;
            using (var services = new LocalWebServices(18090))
            {
                var end = new Uri(services.BaseAddress + "/done");
                var start = new Uri(services.BaseAddress + LocalWebServices.AuthorizePath + "?redirect_uri=" + Uri.EscapeDataString(end.ToString()));

                var result = await WebAuthenticationBroker.AuthenticateAsync(WebAuthenticationOptions.None, start, end);
                // The stub serves nothing at /missing, so this flow is expected to end with
                // ErrorHttp.
                var failed = await WebAuthenticationBroker.AuthenticateAsync(WebAuthenticationOptions.None, new Uri(services.BaseAddress + "/missing"), end);

                Assert.Equal(WebAuthenticationStatus.Success, result.ResponseStatus);
                // Success returns the end address followed by a code query parameter of 32 word
                // characters.
                Assert.Matches("^" + end + @"\?code=\w{32}$", result.ResponseData);
                Assert.Equal(WebAuthenticationStatus.ErrorHttp, failed.ResponseStatus);
                // Assert.Same shows the original content object is back on the page, not a copy of
                // it.
                Assert.Same(content, page.Content);
            }
        }

        [Fact]
        public async Task HttpServiceSendsArgsHeadersAndBodiesAndReadsJson()
        {
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:18091/");
                listener.Start();
                // The server answers exactly six requests, one for each call below; awaiting it
                // blocks until all six have arrived. Every reply echoes the method, query, X-Token
                // header and body as JSON, and /missing answers 404.
                var serving = Task.Run(() =>
                {
                    for (var i = 0; i < 6; i++)
                    {
                        var context = listener.GetContext();
                        var request = context.Request;
                        var echo = new Echo { Method = request.HttpMethod, Query = request.Url.Query, Token = request.Headers["X-Token"], Body = new StreamReader(request.InputStream).ReadToEnd() };
                        var bytes = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(echo));
                        context.Response.StatusCode = request.Url.AbsolutePath == "/missing" ? 404 : 200;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
                var http = new JsonHttpService();
                var headers = new Dictionary<string, string> { { "X-Token", "secret" } };

                var get = await http.DownloadApiStringAsync<Echo>("http://127.0.0.1:18091/items", "GET", headers, null, "a", "1", "b", "x y&z=ü");
                var post = await http.DownloadApiStringAsync<Echo>("http://127.0.0.1:18091/items", "POST", headers, http.Json("name", "Ann \"A\" \\ B", "age", "7"));
                // DownloadStringAsync returns the raw reply text, so the later asserts search it
                // for fragments.
                var put = await http.DownloadStringAsync("http://127.0.0.1:18091/items", "PUT", "id", "7");
                var delete = await http.DownloadStringAsync("http://127.0.0.1:18091/items", "DELETE");
                // On a 404 the typed call returns null, while the plain call returns an empty
                // string.
                var missingApi = await http.DownloadApiStringAsync<Echo>("http://127.0.0.1:18091/missing", "GET", null, null);
                var missing = await http.DownloadStringAsync("http://127.0.0.1:18091/missing", "GET");
                // The server task is awaited before any assert, so every request has finished.
                await serving;

                Assert.Equal(new[] { "GET", "?a=1&b=x+y%26z%3D%C3%BC", "secret" }, new[] { get.Content.Method, get.Content.Query, get.Content.Token });
                Assert.Equal(new[] { "POST", "{\"name\":\"Ann \\\"A\\\" \\\\ B\",\"age\":\"7\"}", "secret" }, new[] { post.Content.Method, post.Content.Body, post.Content.Token });
                Assert.Contains("\"Method\":\"PUT\",\"Query\":\"?id=7\"", put);
                Assert.Contains("\"Method\":\"DELETE\"", delete);
                Assert.Null(missingApi);
                Assert.Equal(string.Empty, missing);
            }
        }

        [Fact]
        public async Task LocationServiceFindsThePositionAndItsAddress()
        {
            using (var services = new LocalWebServices(18092))
            {
                // Address lookups are sent to the local stub's locations path.
                var location = new LocationService { BingMapsKey = "key", BingMapsUrl = services.BaseAddress + LocalWebServices.LocationsPath };
                // Sets the coordinate the geolocator reports; it is cleared again below so the
                // closing null asserts can run.
                Geolocator.DevicePosition = new Geocoordinate { Latitude = 41.39, Longitude = 2.17 };

                var position = await location.GetGeopositionAsync();
                var here = await location.GetAddressAsync();
                // With an explicit position, the address is looked up for those coordinates and
                // not for the device's.
                var paris = await location.GetAddressAsync(new Geopos { Coordinate = new GeoCoord { Latitude = 48.85, Longitude = 2.3 } });
                Geolocator.DevicePosition = null;

                Assert.Equal(41.39, position.Coordinate.Latitude);
                Assert.Equal("Barcelona", here.City);
                Assert.Equal("France", paris.Country);
                // With no device position, both the position lookup and the address lookup return
                // null.
                Assert.Null(await location.GetGeopositionAsync());
                Assert.Null(await location.GetAddressAsync());
            }
        }

        [Fact]
        public void ScheduleServiceRunsAtOnceThenOnEachTickUntilRemoved()
        {
            var schedule = new ScheduleService();
            int runs = 0, runsAtOnce = 0;
            string id = null;
            // DispatcherTimer ticks on the dispatcher of the thread that creates it, so the
            // scheduling and the frame pumping happen on one dedicated thread.
            var thread = new Thread(() =>
            {
                var frame = new DispatcherFrame();
                // With runNow true the action runs once before ScheduleAction returns; it then
                // keeps the frame alive until its third run (++runs < 3 fails at 3).
                id = schedule.ScheduleAction(TimeSpan.FromMilliseconds(50), true, TimeSpan.Zero, () => frame.Continue = ++runs < 3).Result;
                runsAtOnce = runs;
                // Pumps the dispatcher so timer ticks fire, until the action sets Continue to
                // false.
                Dispatcher.PushFrame(frame);
            });
            thread.Start();

            // The ten-second join turns a hung dispatcher loop into a failed assert rather than a
            // hung test run.
            Assert.True(thread.Join(10000));
            Assert.Equal(1, runsAtOnce);
            Assert.Equal(3, runs);
            // Removing an id that was never scheduled is expected not to throw.
            schedule.RemoveScheduledAction("unknown");
            ((DispatcherTimer)schedule.ScheduledActions[id].Timer).Stop();
            // Removing the stopped action leaves the table empty, which the second scheduling
            // below relies on.
            schedule.RemoveScheduledAction(id);
            Assert.Empty(schedule.ScheduledActions);

            // Without runNow the first tick still waits out beginTime.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Written on the worker thread and read only after Join, so the value is complete when
            // checked.
            var firstTick = TimeSpan.Zero;
            thread = new Thread(() =>
            {
                var frame = new DispatcherFrame();
                var scheduling = schedule.ScheduleAction(TimeSpan.FromMilliseconds(50), false, TimeSpan.FromMilliseconds(400), () => { firstTick = watch.Elapsed; frame.Continue = false; });
                Dispatcher.PushFrame(frame);
                ((DispatcherTimer)schedule.ScheduledActions[scheduling.Result].Timer).Stop();
            });
            thread.Start();

            Assert.True(thread.Join(10000));
            // The first tick must wait at least the 400 ms begin time; five seconds is an upper
            // bound for slow machines.
            Assert.InRange(firstTick, TimeSpan.FromMilliseconds(400), TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void ShareCommandsReachThePhonesShareTasks()
        {
            // The share service writes to the console here, so Console.Out is redirected to
            // capture each share as one line.
            AppServices.Current.ShareService = new ShareService();
            var model = new TestViewModel();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                model.ShareTextCommand.Execute(null);
                model.ShareMediaCommand.Execute(null);
                // Replacing the content with a Uri feeds the link share, which prints title,
                // message and address joined by " | ".
                model.Info.Content = new Uri("http://example.com/a");
                model.ShareUriCommand.Execute(null);
            }
            finally
            {
                // Restored in finally so a failing command does not leave the console redirected
                // for other tests.
                Console.SetOut(console);
            }

            Assert.Equal(new[] { "Share status: content", "Share media: content", "Share link: Title | Message | http://example.com/a" },
                output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void NavigationGoesBackAndForwardThroughThePhonesFrame()
        {
            // After three navigations, A and B are on the back stack and C is current.
            var frame = StartApp("/A.xaml", "/B.xaml", "/C.xaml");
            AppServices.Current.NavigationService = new NavigationService();
            var model = new TestViewModel();

            model.GoBackCommand.Execute(null);
            Assert.Equal("/B.xaml", frame.Source.ToString());
            model.GoForwardCommand.Execute(null);
            Assert.Equal("/C.xaml", frame.Source.ToString());
            Assert.True(model.CanGoBack);

            // Asking for five steps with only two pages behind ends on the first page, A; the back
            // stack is then empty while forward stays available.
            AppServices.Current.NavigationService.GoBack(5);
            Assert.Equal("/A.xaml", frame.Source.ToString());
            Assert.False(model.CanGoBack);
            Assert.True(AppServices.Current.NavigationService.CanGoForward);
        }
    }
}
