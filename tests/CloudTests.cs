/*
 * Integration tests for the cloud layer: each test gets its own table name, also used as a blob
 * container, and initialises AzureStorage from the app setting first. Person and PersonModel
 * convert both ways by copying Name and calling the base conversion for keys and audit fields;
 * Note serves the context-based calls. Role settings are static, so tests that enter a role set
 * Settings back to null in finally, and the mail test reads what NotifyChange sends from SmtpSink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.WindowsAzure.ServiceRuntime;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Microsoft.WindowsAzure.Storage.Table.DataServices;
using RenteTo.SDK.Cloud;
using RenteTo.SDK.Cloud.Repositories;
using RenteTo.SDK.Cloud.Storage;
using Xunit;

namespace RenteTo.SDK.Tests
{
    public class Person : AzureEntityBase
    {
        public string Name { get; set; }

        public override AzureModelBase ToModel()
        {
            var model = new PersonModel { Name = Name };
            // The conversion test expects this base call to rebuild Id "P|1" from partition P and
            // row 1 and to keep CreatedBy and CreationDate.
            ToModel(model);
            return model;
        }
    }

    public class PersonModel : AzureModelBase
    {
        public string Name { get; set; }

        public Person ToEntity()
        {
            var entity = new Person { Name = Name };
            // The base call is expected to split Id at '|': "P|1" gives partition P and row 1.
            ToEntity(entity);
            return entity;
        }
    }

    /// <summary>
    /// A TableServiceEntity, so TableServiceContext can create it with Activator and fill it
    /// through ReadEntity.
    /// </summary>
    public class Note : TableServiceEntity
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// Runs against Azurite on this machine, with the account that the app setting names.
    /// </summary>
    public class CloudTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own name; "t" plus 32
        /// lowercase hex digits starts with a letter and stays alphanumeric, fitting both table and
        /// container naming.
        /// </summary>
        private readonly string tableName = "t" + Guid.NewGuid().ToString("N");

        public CloudTests()
        {
            AzureStorage.Init("StorageConnectionString");
        }

        private static Person NewPerson(string partition, string row, string name)
        {
            return new Person { PartitionKey = partition, RowKey = row, Name = name };
        }

        [Fact]
        public void SettingsComeFromTheAppOutsideARoleAndFromTheRoleInsideOne()
        {
            Assert.Equal("Tom &amp; Jerry", CloudAppSettingsManager.Get("Greeting"));
            // The app value stays encoded through Get, while GetHtml decodes &amp; to &.
            Assert.Equal("Tom & Jerry", CloudAppSettingsManager.GetHtml("Greeting"));
            Assert.Equal(string.Empty, CloudAppSettingsManager.Get("Missing"));
            // A non-null Settings makes RoleEnvironment.IsAvailable true, so
            // CloudConfigurationManager reads this dictionary instead of the app configuration;
            // here Get is expected to return the decoded value.
            RoleEnvironment.Settings = new Dictionary<string, string> { { "Greeting", "role &amp; app" } };
            try
            {
                Assert.Equal("role & app", CloudAppSettingsManager.Get("Greeting"));
                Assert.Equal(string.Empty, CloudAppSettingsManager.Get("Missing"));
            }
            finally
            {
                RoleEnvironment.Settings = null;
            }
        }

        [Fact]
        public void PublicBlobContainerServesWhatIsWritten()
        {
            AzureStorage.GetBlob(tableName, "hello.txt", true).UploadText("Hello");

            Assert.Equal("Hello", AzureStorage.GetBlob(tableName, "hello.txt").DownloadText());
            // An anonymous WebClient can read the blob only if the true argument made the
            // container public.
            Assert.Equal("Hello", new WebClient().DownloadString(AzureStorage.GetBlob(tableName, "hello.txt").Uri));
        }

        [Fact]
        public void TableOperationsInsertQueryAndDelete()
        {
            var table = AzureStorage.SetupTable(tableName);
            Assert.True(AzureTableOperations.Insert(table, NewPerson("P1", "1", "Ann")));
            Assert.True(AzureTableOperations.Insert(AzureStorage.TableClient, tableName, NewPerson("P2", "2", "Bob")));
            // Inserting the same keys again is expected to return false rather than throw.
            Assert.False(AzureTableOperations.Insert(AzureStorage.TableClient, tableName, NewPerson("P2", "2", "Bob")));

            var ann = AzureTableOperations.GetItem<Person>(table, "P1", "1");
            Assert.Equal("Ann", ann.Name);
            Assert.Null(AzureTableOperations.GetItem<Person>(table, "P1", "9"));
            Assert.Equal(2, AzureTableOperations.GetAllItems<Person>(table).Count());
            Assert.Equal("Bob", AzureTableOperations.GetAllItems<Person>(table, "P2").Single().Name);
            Assert.Equal("P1", AzureTableOperations.GetAllItems<Person>(table, "Name", "Ann").Single().PartitionKey);
            Assert.Single(AzureTableOperations.GetLatestEntries<Person>(table, 1));

            // This Person was built, not read, and carries no ETag; the delete is expected to
            // return false, while ann, read back, deletes.
            Assert.False(AzureTableOperations.Delete(table, NewPerson("P1", "1", "Ann")));
            Assert.True(AzureTableOperations.Delete(table, ann));
            Assert.Single(AzureTableOperations.GetAllItems<Person>(table));
            Assert.True(AzureTableOperations.DeleteTable(AzureStorage.TableClient, tableName));
            // Reading a deleted table is expected to give an empty sequence, not an exception.
            Assert.Empty(AzureTableOperations.GetAllItems<Person>(table, "P2"));
        }

        [Fact]
        public void ContextCallsReadAndUpdateThroughFreshAndGivenContexts()
        {
            var table = AzureStorage.SetupTable(tableName);
            AzureTableOperations.Insert(table, new Note { PartitionKey = "N", RowKey = "1", Text = "one" });
            AzureTableOperations.Insert(table, new Note { PartitionKey = "N", RowKey = "2", Text = "two" });

            var note = AzureTableOperations.GetItem<Note>("N", "1", tableName);
            Assert.Equal("one", note.Text);
            Assert.Null(AzureTableOperations.GetItem<Note>("N", "9", tableName));
            note.Text = "first";
            // Passing null is expected to update through a fresh context.
            Assert.True(AzureTableOperations.Update(null, tableName, note));

            var context = AzureStorage.GetTableContext();
            var notes = AzureTableOperations.GetAllItems<Note>(context, "N", tableName);
            // Table queries return rows by row key within a partition, so "1" then "2"; "first"
            // shows the update above was stored.
            Assert.Equal(new[] { "first", "two" }, notes.Select(n => n.Text));
            notes[1].Text = "second";
            Assert.True(AzureTableOperations.Update(context, tableName, notes[1]));
            // notes[0] was read through the other context, so this new one does not track it:
            // TableServiceContext.UpdateObject throws InvalidOperationException, and Update is
            // expected to return false.
            Assert.False(AzureTableOperations.Update(AzureStorage.GetTableContext(), tableName, notes[0]));
            Assert.Equal("second", AzureTableOperations.GetItem<Note>(null, "N", "2", tableName).Text);
        }

        [Fact]
        public void RepositoriesStoreFindSearchAndDelete()
        {
            AzureStorage.SetupTable(tableName);
            var repository = new AzureRepository<Person>(AzureStorage.TableClient, tableName, 1);
            var tableRepository = new AzureTableRepository<Person>(AzureStorage.TableClient, tableName);
            repository.Insert(NewPerson("P", "1", "Ann"));
            tableRepository.Insert(NewPerson("P", "2", "Bob"));
            // A duplicate key through the repository is expected to throw StorageException, where
            // AzureTableOperations.Insert returns false.
            Assert.Throws<StorageException>(() => repository.Insert(NewPerson("P", "2", "Bob")));

            Assert.Equal("Ann", tableRepository.GetById(new KeyValuePair<string, string>("P", "1")).Name);
            Assert.Equal("Bob", repository.GetById("P|2").Name);
            // Ids are partition and row joined by a separator, '|' unless one is given: "P#2" with
            // '#' gives P and 2.
            Assert.Equal("Bob", repository.GetById("P#2", '#').Name);
            Assert.Equal("Ann", repository.GetById(NewPerson("P", "1", null)).Name);
            Assert.Equal(2, repository.GetAll().Count());
            Assert.Single(repository.GetLatestEntries(1));
            Assert.Equal("2", tableRepository.SearchFor(p => p.Name == "Bob").Single().RowKey);
            // Both people are expected to count as active without IsActive being set.
            Assert.Equal(2, repository.SearchFor(e => e.IsActive).Count());

            repository.Delete(repository.GetById("P|1"));
            Assert.Null(tableRepository.GetById("P", "1"));
            // xUnit's Throws matches the exact type, so the repository must throw System.Exception
            // itself when deleting an entity never read from the table.
            Assert.Throws<Exception>(() => tableRepository.Delete(NewPerson("P", "2", "Bob")));
        }

        [Fact]
        public void ModelAndEntityConvertThroughTheirKeys()
        {
            var model = new PersonModel { Id = "P|1", Name = "Ann", CreatedBy = "me" };

            var entity = model.ToEntity();
            var back = (PersonModel)entity.ToModel();

            Assert.Equal(new[] { "P", "1" }, new[] { entity.PartitionKey, entity.RowKey });
            Assert.Equal(new[] { "P|1", "Ann", "me" }, new[] { back.Id, back.Name, back.CreatedBy });
            Assert.Equal(model.CreationDate, back.CreationDate);
        }

        [Fact]
        public void NotifyChangeMailsEachChangedSettingOrTheException()
        {
            var changes = new RoleEnvironmentChangedEventArgs(new RoleEnvironmentChange[]
            {
                new RoleEnvironmentConfigurationSettingChange("storageAccount"),
                new RoleEnvironmentConfigurationSettingChange("Greeting")
            });
            using (var smtp = new SmtpSink())
            {
                RoleEnvironment.Settings = new Dictionary<string, string> { { "storageAccount", "account" }, { "Greeting", "hi" } };
                // With Settings and DeploymentId set, the first NotifyChange is expected to mail
                // subject "web d1 settings changed", each changed setting as "Setting: name =
                // value<br>" in change order, and the "account by get = account" line.
                RoleEnvironment.DeploymentId = "d1";
                try
                {
                    RoleEnvironmentManager.NotifyChange("web", changes);
                }
                finally
                {
                    RoleEnvironment.Settings = null;
                }
                // Outside a role, DeploymentId and GetConfigurationSettingValue throw
                // InvalidOperationException, so this call is expected to mail "web exception" with
                // that type in the body instead of throwing.
                RoleEnvironmentManager.NotifyChange("web", changes);

                Assert.Equal(new[] { "web d1 settings changed", "web exception" }, smtp.Messages.Select(m => m.Subject));
                Assert.Contains("Setting: storageAccount = account<br>Setting: Greeting = hi<br>", smtp.Messages[0].TextBody);
                Assert.Contains("account by get = account", smtp.Messages[0].TextBody);
                Assert.Contains("InvalidOperationException", smtp.Messages[1].TextBody);
            }
        }
    }
}
