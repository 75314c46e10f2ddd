/*
 * Unit-tests ContentState's flags: setting one flag or state updates the others, and a disposed
 * state stops reacting.
 */
using SyroLix.Common.RxHelpers;
using Xunit;

namespace SyroLix.Tests.Common
{
    public class ContentStateTests
    {
        [Fact]
        public void BusyFlagSetsTheStateAndTheStateSetsOneFlag()
        {
            var state = new ContentState();
            Assert.True(state.IsDefault);

            state.IsBusy = true;
            Assert.Equal(ContentState.ContentStateEnum.Busy, state.State);
            Assert.False(state.IsDefault);

            // SetLoadedOrError(false) selects Error and clears Busy and Loaded, so only one flag
            // is set at a time.
            state.SetLoadedOrError(false);
            Assert.True(state.IsError);
            Assert.False(state.IsBusy);
            Assert.False(state.IsLoaded);
        }

        [Fact]
        public void DisposedStateNoLongerMovesItsFlags()
        {
            var state = new ContentState(ContentState.ContentStateEnum.Loaded);
            state.Dispose();

            // After Dispose, SetBusy leaves Loaded set and Busy unset.
            state.SetBusy();
            Assert.True(state.IsLoaded);
            Assert.False(state.IsBusy);
        }
    }
}
