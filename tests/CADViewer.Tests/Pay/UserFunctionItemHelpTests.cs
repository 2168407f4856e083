/*
 * Checks how per-function use counts are totalled and spent, over a fixed three-item list that
 * sums to 4 uses and the account manager registered by the base class.
 */
using System;
using System.Threading.Tasks;
using CADViewer.Pay.Helper;
using Torlavex.AppBase;
using Torlavex.Models.App;
using CADViewer.Tests.Framework;
using Xunit;

namespace CADViewer.Tests.Pay
{
    /// <summary>
    /// Pay-per-use counts: what is left, and using them up through the account manager on the
    /// order service stand-in.
    /// </summary>
    public class UserFunctionItemHelpTests : ProgramManagersTestBase
    {
        /// <summary>
        /// Totals 1 + 3 + 0 = 4, and a new array is built on each call.
        /// </summary>
        private static UserFunctionItem[] Items() => new[]
        {
            new UserFunctionItem { FunctionId = "Export", UseNumber = 1 },
            new UserFunctionItem { FunctionId = "Print", UseNumber = 3 },
            new UserFunctionItem { FunctionId = "Measure", UseNumber = 0 },
        };

        [Fact]
        public void RemainingTimesAreTheSumOfTheItems()
        {
            Assert.Equal(4, UserFunctionItemHelp.GetRemainingTimes(Items()));
            // A value that is not an item collection counts as zero rather than throwing.
            Assert.Equal(0, UserFunctionItemHelp.GetRemainingTimes("not items"));
        }

        [Fact]
        public async Task ConsumptionSucceedsOnlyWhenTheItemsCoverTheUses()
        {
            // Spending exactly the total of 4 succeeds; one more than the total fails, and so does
            // any use against an empty list.
            Assert.True(await UserFunctionItemHelp.ProcessConsumption(Items(), 4));
            Assert.False(await UserFunctionItemHelp.ProcessConsumption(Items(), 5));
            Assert.False(await UserFunctionItemHelp.ProcessConsumption(new UserFunctionItem[0], 1));
        }
    }
}
