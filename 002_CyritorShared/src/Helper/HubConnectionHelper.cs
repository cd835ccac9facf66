/*
 * Opens a SignalR hub connection and keeps retrying until it reaches the Connected state,
 * narrowing the allowed transports after each I/O or WebSocket failure. The caller's
 * createConnection delegate receives the transport flags and returns a builder, and each attempt
 * builds a fresh connection from it after disposing the failed one. Cancellation is checked on
 * every loop pass and before each one-second wait, and surfaces as OperationCanceledException. The
 * connected HubConnection is returned, and the caller owns it from then on.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Cyritor.Shared.Classes;

namespace Cyritor.Shared.Helper
{
    public static class HubConnectionHelper
    {
        public static async Task<HubConnection> ConnectAsync(Func<HttpTransportType, IHubConnectionBuilder> createConnection, CancellationToken token)
        {
            Log.Information("sync connecting with all available methods");
            var connection = createConnection(HttpTransportType.WebSockets | HttpTransportType.ServerSentEvents | HttpTransportType.LongPolling).Build();
            // Counts how many transports the current connection allows; it starts at 3 to match
            // the first builder call with all three flags.
            int availableTransports = 3;

            // Polls the connection state: a successful StartAsync leaves it Connected, so the next
            // pass returns it. Exceptions other than the two caught types leave the loop and reach
            // the caller.
            while (true)
            {
                token.ThrowIfCancellationRequested();

                try
                {
                    switch (connection.State)
                    {
                        case HubConnectionState.Disconnected:
                            await connection.StartAsync();
                            break;
                        case HubConnectionState.Connected:
                            return connection;
                        // While a start or reconnect is still in progress, waits a second and
                        // checks the state again.
                        case HubConnectionState.Connecting:
                        case HubConnectionState.Reconnecting:
                        default:
                            token.ThrowIfCancellationRequested();
                            await Task.Delay(1000);
                            break;
                    }
                }
                catch (IOException e)
                {
                    Log.Error($"error while connecting sync hub {e}");
                    // Cycles 3, 2, 1, 3: the first failure drops WebSockets, the second leaves
                    // only long polling, and the third goes back to all three transports.
                    availableTransports = availableTransports == 1 ? 3 : availableTransports - 1;
                    // The failed connection is disposed before its variable is overwritten, so
                    // each loop pass holds one live connection.
                    await connection.DisposeAsync();
                    switch (availableTransports)
                    {
                        case 1:
                            Log.Information("try sync next time just with long polling");
                            connection = createConnection(HttpTransportType.LongPolling).Build();
                            break;
                        case 2:
                            Log.Information("try sync next time just with server sent events and long polling");
                            connection = createConnection(HttpTransportType.ServerSentEvents | HttpTransportType.LongPolling).Build();
                            break;
                        default:
                            Log.Information("try sync next time with all available methods");
                            connection = createConnection(HttpTransportType.WebSockets | HttpTransportType.ServerSentEvents | HttpTransportType.LongPolling).Build();
                            break;
                    }

                    token.ThrowIfCancellationRequested();
                    await Task.Delay(1000);
                }
                catch (WebSocketException e)
                {
                    Log.Error($"error while connecting sync hub {e}");
                    // Same rotation and rebuild as the IOException branch, applied when the
                    // WebSocket layer fails.
                    availableTransports = availableTransports == 1 ? 3 : availableTransports - 1;
                    await connection.DisposeAsync();
                    switch (availableTransports)
                    {
                        case 1:
                            Log.Information("try sync next time just with long polling");
                            connection = createConnection(HttpTransportType.LongPolling).Build();
                            break;
                        case 2:
                            Log.Information("try sync next time just with server sent events and long polling");
                            connection = createConnection(HttpTransportType.ServerSentEvents | HttpTransportType.LongPolling).Build();
                            break;
                        default:
                            Log.Information("try sync next time with all available methods");
                            connection = createConnection(HttpTransportType.WebSockets | HttpTransportType.ServerSentEvents | HttpTransportType.LongPolling).Build();
                            break;
                    }

                    token.ThrowIfCancellationRequested();
                    await Task.Delay(1000);
                }

            }
        }
    }
}
