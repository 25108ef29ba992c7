// Stand-in for the social app's backend (not reachable here): its REST API over in-memory data.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using Server;
using Server.SignalR;

var builder = WebApplication.CreateBuilder(args);
// Names as the app's classes spell them (the app reads the answers with Newtonsoft.Json);
// PointsDetail keeps its values in fields.
builder.Services.ConfigureHttpJsonOptions(options =>
{
    options.SerializerOptions.PropertyNamingPolicy = null;
    options.SerializerOptions.PropertyNameCaseInsensitive = false;
    options.SerializerOptions.IncludeFields = true;
});
var store = new Store();
Server.Children.ChildrenService.Add(builder.Services);
var app = builder.Build();

// One request at a time works on the store; the answers' image links point at this server as the
// request reached it.
var api = app.MapGroup("").AddEndpointFilter((context, next) =>
{
    lock (store)
    {
        store.Root = $"{context.HttpContext.Request.Scheme}://{context.HttpContext.Request.Host}";
        return ValueTask.FromResult(next(context).AsTask().Result);
    }
});
api.MapAccounts(store);
api.MapUsers(store);
api.MapPosts(store);
api.MapMessages(store);
api.MapEventApp();
api.MapJobs();
api.MapTrends();
api.MapTodo();
app.MapClassicSignalR("/signalr");
app.MapLicences();
Server.Children.ChildrenService.Map(app);

app.Run();
