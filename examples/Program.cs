/*
 * Walks an app through the SDK once: it stores, reads, counts and deletes a visit in the visits
 * table, prints a sync timeline as JSON, then sets up a phone app with a two-page journal,
 * registers the platform services and runs a view model's share and go-back commands, printing
 * what comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Controls;
using RenteTo.SDK.Cloud.Repositories;
using RenteTo.SDK.Cloud.Storage;
using RenteTo.SDK.NetFx.Data.Sync;
using RenteTo.SDK.Windows.Platform;
using RenteTo.SDK.Windows.Platform.Commands;
using RenteTo.SDK.Windows.Platform.Data;
using RenteTo.SDK.WindowsPhone.Services;

namespace RenteTo.SDK.Example
{
    /// <summary>
    /// A stored visit, the example's own entity.
    /// </summary>
    public class Visit : AzureEntityBase
    {
        public string Place { get; set; }
    }

    /// <summary>
    /// The example's own view model: it shares the place it shows.
    /// </summary>
    public class VisitViewModel : ViewModelBase
    {
        public override ShareInfo OnShareText()
        {
            return new ShareInfo { Content = "I visited Barcelona" };
        }
    }

    /// <summary>
    /// Sets the SDK up as an app does when it starts, then calls it and prints what it returned.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            AzureStorage.Init("StorageConnectionString");
            AzureStorage.SetupTable("visits");
            var visits = new AzureTableRepository<Visit>(AzureStorage.TableClient, "visits");
            // Partition "example" with this row key addresses the visit for both GetById calls and
            // the Delete.
            var id = TableKeyMaker.FromNewClearGuid();
            visits.Insert(new Visit { PartitionKey = "example", RowKey = id, Place = "Barcelona" });
            Console.WriteLine("Stored visit: " + visits.GetById("example", id).Place);
            Console.WriteLine("Visits in the table: " + visits.GetAll().Count());
            // Deletes the copy read back, which carries the table's ETag; the tests expect Delete
            // with a freshly built entity to throw.
            visits.Delete(visits.GetById("example", id));
            Console.WriteLine("After deleting it: " + visits.GetAll().Count());

            var timeline = SyncManager.CreateTimeline(null, null, new List<string> { "A", "B", "C" }, TimeSpan.FromHours(6), null);
            Console.WriteLine("Timeline: " + timeline.ToJson());

            var frame = new PhoneApplicationFrame();
            // Constructing the Application makes it Current, so the navigation service made below
            // finds this frame through Application.Current.RootVisual.
            new Application { RootVisual = frame };
            frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            // Two navigations leave /MainPage.xaml in the frame's back journal behind
            // /VisitPage.xaml.
            frame.Navigate(new Uri("/VisitPage.xaml", UriKind.Relative));
            AppServices.Current.ShareService = new ShareService();
            // Made after RootVisual is set, since its constructor reads the frame.
            AppServices.Current.NavigationService = new NavigationService();

            var visit = new VisitViewModel();
            visit.ShareTextCommand.Execute(null);
            Console.WriteLine("Can go back: " + visit.CanGoBack);
            visit.GoBackCommand.Execute(null);
            Console.WriteLine("Page after going back: " + frame.Source);
        }
    }
}
