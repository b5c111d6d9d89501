/*
 * Drives the PDA routes without a token. Order creates an order through AddCZTask and returns its
 * id, and the tests turn that id into outbound, batch and empty-pallet tasks before checking the
 * JSON that comes back.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class PdaTests
    {
        private readonly WebFixture _web;

        public PdaTests(WebFixture web)
        {
            _web = web;
        }

        /// <summary>
        /// Wraps the arguments as MainData and DetailData. Routes that take a single object leave
        /// rows as null.
        /// </summary>
        private Task<JToken> Pda(string route, object main, object rows = null) => _web.Anonymous().Post("/api/PDA/" + route, new { MainData = main, DetailData = rows });

        /// <summary>
        /// Each detail line reuses the order number as its product code, so lines = 0 sends an
        /// empty Details list.
        /// </summary>
        private async Task<JToken> Order(string no, int lines = 1) => (await _web.Anonymous().Post("/api/PDA/AddCZTask", new { OrderNo = no, TargetAddress = "T", Details = Enumerable.Repeat(new { ProductCode = no, Number = 1 }, lines) }))["data"];

        [Fact]
        public async Task OrderAndItsOutboundTask()
        {
            var id = await Order("Q7-1");
            Assert.Contains((await _web.Client().Post("/api/DtCZTaskDetails/GetPageData"))["rows"], x => (string)x["productCode"] == "Q7-1");
            // An order with no detail lines returns null data, and the int? cast keeps that null.
            Assert.Null((int?)await Order("Q7-0", 0));

            var main = new { Id = id, PalletCode = "P7-1", SourceAddress = "S" };
            var task = (await Pda("OutBoundTask", main))["data"];
            // Checks type, state and target as one string, read as type 100, state 110 and the
            // order's target T.
            Assert.Equal("100110T", $"{task["taskType"]}{task["taskState"]}{task["targetAddress"]}");
            // A second task made from the same order is refused.
            Assert.False((bool)(await Pda("OutBoundTask", main))["status"]);
        }

        [Fact]
        public async Task BatchAndEmptyPalletTasks()
        {
            // The Id 0 row, second in the array, is expected to be the only one refused, and the
            // response reports it as row 2.
            var rows = new object[] { new { Id = await Order("Q7-2"), PalletCode = "P7-2", SourceAddress = "S" }, new { Id = 0 }, new { Id = await Order("Q7-3"), PalletCode = "P7-3", SourceAddress = "S" } };
            var a = (await Pda("OutBoundTasks", null, rows))["data"];
            Assert.Equal(2, (int)a["made"]);
            Assert.Equal(2, (int)Assert.Single(a["refused"])["row"]);

            var e = (await Pda("EmptyTask", new { PalletCode = "P7-E", SourceAddress = "S", TargetAddress = "T" }))["data"];
            Assert.Equal(101, (int)e["taskType"]);
        }
    }
}
