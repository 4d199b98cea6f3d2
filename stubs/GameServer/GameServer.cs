// Stand-in for the game's web server (gameserver.example): its ad-tracking pages updateAdViews.php
// and updateAdClicks.php, counting views and clicks per ad name (form field adname). It also takes
// requests sent to it as the game's HTTP proxy (http_proxy), forwarding nothing.
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

/// <summary>
/// The ad-tracking pages, with the counts they keep while the program runs.
/// </summary>
public static class GameServer
{
    /// <summary>Views counted per ad name.</summary>
    public static readonly ConcurrentDictionary<string, int> views = new ConcurrentDictionary<string, int>();

    /// <summary>Clicks counted per ad name.</summary>
    public static readonly ConcurrentDictionary<string, int> clicks = new ConcurrentDictionary<string, int>();

    /// <summary>
    /// The server with its pages, listening where args say (--urls http://127.0.0.1:PORT).
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        WebApplication app = builder.Build();
        app.MapPost("/updateAdViews.php", context => Count(context, views, "views"));
        app.MapPost("/updateAdClicks.php", context => Count(context, clicks, "clicks"));
        return app;
    }

    static async Task Count(HttpContext context, ConcurrentDictionary<string, int> counts, string what)
    {
        string name = context.Request.HasFormContentType ? (await context.Request.ReadFormAsync())["adname"].ToString() : "";
        if (name.Length == 0)
        {
            context.Response.StatusCode = StatusCodes.Status400BadRequest;
            await context.Response.WriteAsync("adname missing\n");
            return;
        }
        int count = counts.AddOrUpdate(name, 1, (_, n) => n + 1);
        System.Console.WriteLine(name + ": " + count + " " + what);
        await context.Response.WriteAsync(count + "\n");
    }

    /// <summary>
    /// Runs the server until it is stopped.
    /// </summary>
    public static void Main(string[] args)
    {
        Create(args).Run();
    }
}
