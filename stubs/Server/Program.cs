// Stand-in for the app's backend server, so the phone-app scripts have something to talk to.
// Sign-in and billing are not rebuilt: users are kept in memory only, and the subscription state
// stays unpaid unless a test's own code sets ServerState.Subscribed.
using System.Text.Json;

namespace StubServer
{
    public class ServerState
    {
        public string MaintenanceStart, MaintenanceEnd;   // null = no maintenance; "HH:mm" text
        public string MinVersion;                         // null = any version accepted
        public bool Subscribed;                           // stays false; only a test may set it true

        public class User
        {
            public string LoginId;
            public int MemberId;
            public string Ver;
            public DateTime CreatedAt, UpdatedAt;
        }

        private readonly Dictionary<string, User> users = new Dictionary<string, User>();

        public bool InMaintenance => MaintenanceStart != null;

        // A known login_id gets its own user back; anything else makes a new user.
        public User Confirm(string loginId, string ver)
        {
            lock (users)
            {
                if (loginId != null && users.TryGetValue(loginId, out var known))
                {
                    known.Ver = ver;
                    known.UpdatedAt = DateTime.UtcNow;
                    return known;
                }
                var user = new User { LoginId = Guid.NewGuid().ToString("N"), MemberId = users.Count + 1, Ver = ver };
                user.CreatedAt = user.UpdatedAt = DateTime.UtcNow;
                users[user.LoginId] = user;
                return user;
            }
        }

        public User Find(string loginId)
        {
            lock (users) return loginId != null && users.TryGetValue(loginId, out var u) ? u : null;
        }

        public List<User> Users()
        {
            lock (users) return users.Values.OrderBy(u => u.MemberId).ToList();
        }

        // True when ver is below MinVersion; parts compared as integers, missing parts are 0.
        public bool NeedsUpdate(string ver)
        {
            if (MinVersion == null) return false;
            string[] a = (ver ?? "").Split('.'), b = MinVersion.Split('.');
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length && int.TryParse(a[i], out var p) ? p : 0;
                int y = i < b.Length && int.TryParse(b[i], out var q) ? q : 0;
                if (x != y) return x < y;
            }
            return false;
        }

        // "02:00" -> 200, "23:05" -> 2305
        public static int Hhmm(string time)
        {
            var parts = time.Split(':');
            int h = int.TryParse(parts[0], out var hh) ? hh : 0;
            int m = parts.Length > 1 && int.TryParse(parts[1], out var mm) ? mm : 0;
            return h * 100 + m;
        }
    }

    public static class ServerApp
    {
        // args: --urls URL (default http://127.0.0.1:5080), --maintenance HH:mm HH:mm, --min-version V
        public static WebApplication Build(string[] args)
        {
            var state = new ServerState();
            var rest = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--maintenance" && i + 2 < args.Length) { state.MaintenanceStart = args[++i]; state.MaintenanceEnd = args[++i]; }
                else if (args[i] == "--min-version" && i + 1 < args.Length) state.MinVersion = args[++i];
                else rest.Add(args[i]);
            }
            if (!rest.Contains("--urls")) rest.AddRange(new[] { "--urls", "http://127.0.0.1:5080" });

            var builder = WebApplication.CreateBuilder(rest.ToArray());
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(state);
            // Keep the field names exactly as written (no camel-casing).
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);

            var app = builder.Build();
            app.Use(async (ctx, next) =>
            {
                await next();
                Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path} -> {ctx.Response.StatusCode}");
            });

            app.MapPost("/api/user/confirm", async (HttpRequest req) =>
            {
                var body = await ReadJson(req);
                var early = UserGate(state, body);
                if (early != null) return early;
                var user = state.Confirm(Field(body, "login_id"), Field(body, "ver"));
                // login_id comes back only when a new one is issued.
                if (user.LoginId == Field(body, "login_id")) return Results.Json(new { member_id = user.MemberId });
                return Results.Json(new { login_id = user.LoginId, member_id = user.MemberId });
            });

            app.MapPost("/api/user/show", async (HttpRequest req) =>
            {
                var body = await ReadJson(req);
                var early = UserGate(state, body);
                if (early != null) return early;
                var user = state.Find(Field(body, "login_id"));
                return user == null ? Results.NotFound() : Results.Json(new { login_id = user.LoginId, member_id = user.MemberId });
            });

            app.MapGet("/api/test", () => Results.Json(new
            {
                status = true,
                options = state.Users().Select(u => new
                {
                    id = u.MemberId,
                    email = "",
                    ver = u.Ver,
                    created_at = u.CreatedAt.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"),
                    updated_at = u.UpdatedAt.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"),
                }),
            }));

            app.MapPost("/subsc/LOG_IN2.php", async (HttpRequest req) =>
            {
                var echo = new Dictionary<string, string>();
                if (req.HasFormContentType)
                    foreach (var f in await req.ReadFormAsync()) echo[f.Key] = f.Value.ToString();
                return Results.Json(echo);
            });

            // Billing is not rebuilt: START and END leave Subscribed as it is.
            foreach (var page in new[] { "GET_SUBSC", "START_SUBSC", "END_SUBSC" })
                app.MapPost($"/subsc/{page}.php", () => state.InMaintenance
                    ? Results.Json(new { mente = 0, time1 = ServerState.Hhmm(state.MaintenanceStart), time2 = ServerState.Hhmm(state.MaintenanceEnd) })
                    : Results.Json(new { mente = 1, Subscription = state.Subscribed }));

            return app;
        }

        public static ServerState State(WebApplication app) => app.Services.GetRequiredService<ServerState>();

        // Maintenance first, then the version check; null means carry on.
        private static IResult UserGate(ServerState state, JsonElement body)
        {
            if (state.InMaintenance)
                return Results.Json(new { mainte_status = true, start = state.MaintenanceStart, end = state.MaintenanceEnd });
            if (state.NeedsUpdate(Field(body, "ver")))
                return Results.Json(new { description = "Need to update " });
            return null;
        }

        private static async Task<JsonElement> ReadJson(HttpRequest req)
        {
            try { return (await JsonDocument.ParseAsync(req.Body)).RootElement; }
            catch (JsonException) { return default; }
        }

        private static string Field(JsonElement body, string name) =>
            body.ValueKind == JsonValueKind.Object && body.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String
                ? v.GetString() : null;
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = ServerApp.Build(args);
            var s = ServerApp.State(app);
            app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine(
                $"Stub server listening on {string.Join(", ", app.Urls)}; maintenance: " +
                (s.InMaintenance ? $"{s.MaintenanceStart}-{s.MaintenanceEnd}" : "off") +
                $"; min version: {s.MinVersion ?? "any"}"));
            app.Run();
        }
    }
}
