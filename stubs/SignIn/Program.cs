// Stand-in for the sign-in service: prints a bearer token for a user name and role id (default: admin 1),
// signed with the TokenKey of src/SelnoBex/appsettings.json, found from the working folder upwards.
using System.Text.Json;

var folder = new DirectoryInfo(Directory.GetCurrentDirectory());
while (folder != null && !File.Exists(Path.Combine(folder.FullName, "src/SelnoBex/appsettings.json")))
{
    folder = folder.Parent;
}
using var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder.FullName, "src/SelnoBex/appsettings.json")));
string key = settings.RootElement.GetProperty("TokenKey").GetString();
Console.WriteLine(SignIn.TokenMaker.Make(key, args.Length > 0 ? args[0] : "admin", args.Length > 1 ? int.Parse(args[1]) : 1));
