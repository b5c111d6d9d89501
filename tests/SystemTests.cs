/*
 * Checks two areas through the admin client. The Vue dictionary route merges a dictionary stored
 * through Sys_Dictionary with ones the server provides without stored rows, and the role routes
 * list child roles and save and read menu permissions. Each test creates its own dictionary or
 * role chain before asserting on it.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class SystemTests(WebFixture web)
    {
        const string Dictionary = "/api/Sys_Dictionary/GetVueDictionary", Role = "/api/Sys_Role/";

        /// <summary>
        /// Finds the one dictionary with that dicNo and joins each entry as label then value. A row
        /// saved with DicValue "v" and DicName 1 yields "v1", so DicValue becomes the label and
        /// DicName the value.
        /// </summary>
        static IEnumerable<string> Items(JToken dictionaries, string dicNo) => dictionaries.Single(d => (string)d["dicNo"] == dicNo)["data"].Select(x => $"{x["label"]}{x["value"]}");

        [Fact]
        public async Task VueDictionaryFromDatabaseAndCode()
        {
            var client = web.Client();
            var id = (await client.Add("Sys_Dictionary", new { DicNo = "t8", DicName = "t", Enable = 1 }))["data"]["dicId"];
            // Rows are inserted in the order 3, 1, 2, so the sorted result v1, v2, v3 shows that
            // entries are ordered by OrderNo, not by insertion.
            foreach (var order in new[] { 3, 1, 2 })
            {
                await client.Add("Sys_DictionaryList", new { DicId = id, DicName = order, DicValue = "v", OrderNo = order, Enable = 1 });
            }
            var dics = await client.Post(Dictionary, new[] { "t8", "taskState", "jobClassName", "deviceType" });
            // The response order differs from the request: the stored dictionary t8 comes first,
            // followed by the others.
            Assert.Equal(new[] { "t8", "deviceType", "jobClassName", "taskState" }, dics.Select(d => (string)d["dicNo"]));
            Assert.Equal(new[] { "v1", "v2", "v3" }, Items(dics, "t8"));
            Assert.Contains("StackerCrane堆垛机", Items(dics, "deviceType"));
            Assert.Contains("290入库异常", Items(dics, "taskState"));

            // A later request for deviceType alone returns exactly that one dictionary, with the
            // same entry.
            var cached = await client.Post(Dictionary, new[] { "deviceType" });
            Assert.Single(cached);
            Assert.Contains("StackerCrane堆垛机", Items(cached, "deviceType"));
        }

        [Fact]
        public async Task RolesAndPermissions()
        {
            var client = web.Client();
            async Task<int> AddRole(int parentId) => (int)(await client.Add("Sys_Role", new { RoleName = "r", ParentId = parentId }))["data"]["roleId"];
            // Builds the chain a, top, mid, low, each role the child of the one before. The chain
            // hangs below role 1, the default role of Client.
            int a = await AddRole(1), top = await AddRole(a), mid = await AddRole(top), low = await AddRole(mid);
            // Role 1 sees low, three levels down, so the listing goes deeper than direct children.
            Assert.Contains((await client.Post(Role + "getUserChildRoles"))["data"], x => (int)x["id"] == low);
            // With a token for role top, the expected list is top, mid, low and then top again.
            Assert.Equal(new[] { top, mid, low, top }, (await web.Client(top).Post(Role + "getUserChildRoles"))["data"].Select(x => (int)x["id"]));

            var url = Role + "savePermission?roleId=" + top;
            await client.Post(url, new[] { new { Id = 9, Actions = new string[0] } });
            // Reading back gives only menu 5, so each save replaces the role's earlier permissions
            // instead of adding to them.
            await client.Post(url, new[] { new { Id = 5, Actions = new[] { "Add", "Del" } } });
            var read = await client.Post(Role + "getUserTreePermission?roleId=" + top);
            Assert.Equal("[{\"id\":5,\"actions\":[\"Add\",\"Del\"]}]", read["data"].ToString(0));
            // The current-role route, called with a token for top, must return the same JSON as
            // the read by roleId.
            Assert.True(JToken.DeepEquals(read, await web.Client(top).Post(Role + "getCurrentTreePermission")));
            // Saving for roleId 0 is refused.
            Assert.False((bool)(await client.Post(Role + "savePermission?roleId=0", new int[0]))["status"]);
        }
    }
}
