/*
 * Checks how BaseViewModel builds its Errors list once SetupErrors has been called. Without
 * validators the list follows the screen-level Error alone; with a validatable field, validator
 * messages are merged in with it.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ascetic.Validations;
using ReactiveUI;
using SyroLix.ViewModels;
using Xunit;

namespace SyroLix.Tests.ViewModels
{
    public class BaseViewModelTests
    {
        class PlainViewModel : BaseViewModel
        {
            public PlainViewModel() => SetupErrors();
        }

        class ValidatedViewModel : BaseViewModel
        {
            public ValidatableObject<string> Text { get; }

            public ValidatedViewModel()
            {
                Text = new ValidatableObject<string>(this);
                Text.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Enter the text" });
                SetupErrors();
            }
        }

        [Fact]
        public void ErrorsFollowTheScreenError()
        {
            var vm = new PlainViewModel();
            var seen = new List<IList<string>>();
            vm.WhenAnyValue(x => x.Errors).Subscribe(seen.Add);

            vm.Error = "Server unavailable";
            vm.Error = "";

            // The subscription first sees an empty list, then one holding the error, then an empty
            // list again once Error is cleared.
            Assert.Equal(new[] { 0, 1, 0 }, seen.ConvertAll(e => e.Count));
            Assert.Equal("Server unavailable", seen[1][0]);
        }

        [Fact]
        public async Task ErrorsMergeValidatorMessagesWithTheScreenError()
        {
            var vm = new ValidatedViewModel();

            vm.Text.Validate();
            vm.Error = "Server unavailable";

            // Waits up to five seconds for the list to hold both messages; the validator message
            // is expected before the screen error.
            var errors = await vm.WhenAnyValue(x => x.Errors).Where(e => e?.Count == 2).FirstAsync().Timeout(TimeSpan.FromSeconds(5));
            Assert.Equal(new[] { "Enter the text", "Server unavailable" }, errors);
        }
    }
}
