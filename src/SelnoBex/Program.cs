/*
 * Builds and starts the web host. It serves controllers from this assembly and from the one
 * holding Sys_DictionaryController, using Newtonsoft JSON. A valid bearer token is required on any
 * endpoint without its own authorization attribute. Services are registered by scanning three
 * assemblies, and then the repository, cache, device and WebSocket services are added. After the
 * build it creates the SQLite tables and maps the routes.
 */
using System.Reflection;
using System.Text;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Caches;
using DORDEBEXWCS_Core.Helper;
using DORDEBEXWCS_QuartzJob.Service;
using HslCommunication.WebSocket;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.IdentityModel.Tokens;
using SelnoBex.HostedService;

var builder = WebApplication.CreateBuilder(args);
// Set before any service is built, so AppSettings reads the same configuration as the host.
AppSettings.Configuration = builder.Configuration;

builder.Services.AddControllers()
    .AddApplicationPart(typeof(AlleVel.Controllers.System.Sys_DictionaryController).Assembly)
    .AddNewtonsoftJson();

builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
{
    // Keeps claim names as written in the token, such as name and roleId, instead of mapping them
    // to long claim-type URIs.
    options.MapInboundClaims = false;
    // Only the signature is checked, against the UTF-8 bytes of TokenKey; issuer and audience are
    // not. Lifetime is validated by default, so a token's exp still ends its use.
    options.TokenValidationParameters = new TokenValidationParameters
    {
        ValidateIssuer = false,
        ValidateAudience = false,
        IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(builder.Configuration["TokenKey"]))
    };
});
// The fallback applies to endpoints with no authorization attribute, which is why an anonymous
// call to such a route gets 401.
builder.Services.AddAuthorization(options => options.FallbackPolicy = new AuthorizationPolicyBuilder().RequireAuthenticatedUser().Build());

// 服务按名称注册在其 I+类名 接口下
var assemblies = new[] { "DORDEBEXWCS_SystemServices", "DORDEBEXWCS_TaskInfoService", "DORDEBEXWCS_Tasks" }.Select(Assembly.Load).ToList();
foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsClass && !t.IsAbstract))
{
    var service = type.GetInterfaces().FirstOrDefault(i => i.Name == "I" + type.Name);
    if (service != null)
    {
        builder.Services.AddScoped(service, type);
    }
}
builder.Services.AddScoped<DeviceInfoService>();
builder.Services.AddScoped(typeof(IRepository<>), typeof(Repository<>));
builder.Services.AddMemoryCache();
builder.Services.AddSingleton<ICacheService, MemoryCacheService>();
builder.Services.AddHttpContextAccessor();
builder.Services.AddWebSocketSetup();

var app = builder.Build();
App.HttpContextAccessor = app.Services.GetRequiredService<IHttpContextAccessor>();
// Resolved once at startup so the server object exists before any request; the result is not kept.
app.Services.GetService<WebSocketServer>();
// Tables are made from every type in the two assemblies that hold Dt_Task and DeviceInfoService.
SqliteDb.CreateTables(new[] { typeof(FennoFen.Models.Dt_Task), typeof(DeviceInfoService) }.SelectMany(t => t.Assembly.GetTypes()));

// Authentication must come first so that authorization sees the user read from the token.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.Run();

public partial class Program { }
