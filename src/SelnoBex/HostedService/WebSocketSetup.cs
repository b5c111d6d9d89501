/*
 * Registers a WebSocketServer singleton in the DI container when the WebSocketEnable setting
 * converts to true. Otherwise it registers nothing.
 */
using System;
using HslCommunication.WebSocket;
using Microsoft.Extensions.DependencyInjection;
using DORDEBEXWCS_Core.Helper;

namespace SelnoBex.HostedService
{
    public static class WebSocketSetup
    {
        public static void AddWebSocketSetup(this IServiceCollection services)
        {
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            // The flag is read once, at registration time.
            if (UtilConvert.ObjToBool(AppSettings.Get("WebSocketEnable")))
            {
                var port = UtilConvert.ObjToInt(AppSettings.Get("WebSocketPort"));
                // A port value that converts to 0 falls back to 9296.
                if (port == 0)
                {
                    port = 9296;
                }
                // The factory runs on first resolution, so the server starts listening only when
                // something first requests WebSocketServer.
                services.AddSingleton((x) =>
                {
                   WebSocketServer server = new WebSocketServer();
                    server.ServerStart(port);
                    return server;
                });
            }
        }
    }
}
