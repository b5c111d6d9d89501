// Stand-in for the sign-in service's token issuing: a hand-built HS256 JWT.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace SignIn
{
    public static class TokenMaker
    {
        public static string Make(string key, string userName, int roleId)
        {
            string header = JsonSerializer.Serialize(new Dictionary<string, object> { ["alg"] = "HS256", ["typ"] = "JWT" });
            string payload = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["name"] = userName,
                ["roleId"] = roleId,
                ["exp"] = DateTimeOffset.UtcNow.AddHours(12).ToUnixTimeSeconds()
            });
            string unsigned = Base64Url(Encoding.UTF8.GetBytes(header)) + "." + Base64Url(Encoding.UTF8.GetBytes(payload));
            byte[] signature = HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.ASCII.GetBytes(unsigned));
            return unsigned + "." + Base64Url(signature);
        }

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
