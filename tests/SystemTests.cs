using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class SystemTests(WebFixture web)
    {
        const string D = "/api/Sys_Dictionary/GetVueDictionary", R = "/api/Sys_Role/";

        static IEnumerable<string> Items(JToken j, string n) => j.Single(d => (string)d["dicNo"] == n)["data"].Select(x => $"{x["label"]}{x["value"]}");

        [Fact]
        public async Task VueDictionaryFromDatabaseAndCode()
        {
            var c = web.Client();
            var id = (await c.Add("Sys_Dictionary", new { DicNo = "t8", DicName = "t", Enable = 1 }))["data"]["dicId"];
            foreach (var n in new[] { 3, 1, 2 })
            {
                await c.Add("Sys_DictionaryList", new { DicId = id, DicName = n, DicValue = "v", OrderNo = n, Enable = 1 });
            }
            var dics = await c.Post(D, new[] { "t8" });
            Assert.Equal(11, dics.Count());
            Assert.Equal(new[] { "v1", "v2", "v3" }, Items(dics, "t8"));
            Assert.Contains("StackerCrane堆垛机", Items(dics, "deviceType"));
            Assert.Contains("290入库异常", Items(dics, "taskState"));

            Assert.Equal(3, Assert.Single(await c.Post(D, new[] { "deviceType" }))["data"].Count());
        }

        [Fact]
        public async Task RolesAndPermissions()
        {
            var c = web.Client();
            async Task<int> Role(int p) => (int)(await c.Add("Sys_Role", new { RoleName = "r", ParentId = p }))["data"]["roleId"];
            int a = await Role(1), top = await Role(a), mid = await Role(top), low = await Role(mid);
            Assert.Contains((await c.Post(R + "getUserChildRoles"))["data"], x => (int)x["id"] == low);
            Assert.Equal(new[] { top, mid, low, top }, (await web.Client(top).Post(R + "getUserChildRoles"))["data"].Select(x => (int)x["id"]));

            var url = R + "savePermission?roleId=" + top;
            await c.Post(url, new[] { new { Id = 9, Actions = new string[0] } });
            await c.Post(url, new[] { new { Id = 5, Actions = new[] { "Add", "Del" } } });
            var read = await c.Post(R + "getUserTreePermission?roleId=" + top);
            Assert.Equal("[{\"id\":5,\"actions\":[\"Add\",\"Del\"]}]", read["data"].ToString(0));
            Assert.True(JToken.DeepEquals(read, await web.Client(top).Post(R + "getCurrentTreePermission")));
            Assert.False((bool)(await c.Post(R + "savePermission?roleId=0", new int[0]))["status"]);
        }
    }
}
