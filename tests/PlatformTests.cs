/*
 * Tests the shared view-model base class through TestViewModel, which records each override it
 * receives: selection, loading and the three share callbacks. The checks cover change
 * notification, command routing to the overrides, and storing, removing and defaulting values in
 * StateService.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RenteTo.SDK.Windows.Platform.Commands;
using RenteTo.SDK.Windows.Platform.Data;
using RenteTo.SDK.Windows.Platform.Services;
using Xunit;

namespace RenteTo.SDK.Tests
{
    public class TestViewModel : ViewModelBase
    {
        public string Name { get { return Get<string>(); } set { Set(value); } }
        public object Selected;
        public bool IsLoaded;
        /// <summary>
        /// Returned by all three share callbacks; the phone share test changes Content to a Uri
        /// before sharing a link.
        /// </summary>
        public ShareInfo Info = new ShareInfo { Title = "Title", Message = "Message", Content = "content" };

        protected override void Select(object param) { Selected = param; }
        protected override void Load() { IsLoaded = true; }
        public override ShareInfo OnShareText() { return Info; }
        public override ShareInfo OnShareUri() { return Info; }
        public override ShareInfo OnShareMedia() { return Info; }
    }

    public class PlatformTests
    {
        [Fact]
        public void SetRaisesPropertyChangedOnlyWhenTheValueChanges()
        {
            var model = new TestViewModel();
            var changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            model.Name = "Ann";
            // Setting the same value again raises no event, so "Name" is recorded once.
            model.Name = "Ann";
            model.IsInProgress = true;

            Assert.Equal("Ann", model.Name);
            // Auto-loading is on by default.
            Assert.True(model.IsAutoLoadEnabled);
            Assert.Equal(new[] { "Name", "IsInProgress" }, changed);
        }

        [Fact]
        public void CommandsRunTheViewModelsOverrides()
        {
            var model = new TestViewModel();

            model.SelectCommand.Execute("item");
            model.LoadCommand.Execute(null);

            Assert.Equal("item", model.Selected);
            Assert.True(model.IsLoaded);
            // Save has no override in TestViewModel, so the base implementation throws
            // NotImplementedException.
            Assert.Throws<NotImplementedException>(() => model.SaveCommand.Execute(null));
        }

        [Fact]
        public void StateServiceKeepsRemovesAndDefaultsValues()
        {
            var state = new StateService();

            state.SetState(5, "count");
            Assert.Equal(5, state.GetState<int>("count"));
            // Storing null removes the entry, so the int read falls back to its default of 0.
            state.SetState(null, "count");
            Assert.Equal(0, state.GetState<int>("count"));
            Assert.Null(state.GetState<string>("missing"));
        }
    }
}
