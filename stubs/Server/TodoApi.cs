// Stand-in for the to-do service that SimpleOverlay reads (not reachable here): each user's tasks, kept in memory.
namespace Server
{
    /// <summary>
    /// Keeps to-do items in memory for each user id and numbers each posted item by the size of
    /// that user's list.
    /// </summary>
    public static class TodoApi
    {
        public class TodoItem
        {
            public int ID;
            public string Name, Notes;
            public bool Done;
        }

        public static void MapTodo(this IEndpointRouteBuilder api)
        {
            var tasks = new Dictionary<int, List<TodoItem>>();
            var todo = api.MapGroup("api/TodoAPI");
            todo.MapGet("GetTodoItems", (int myId) => tasks.GetValueOrDefault(myId) ?? new List<TodoItem>());
            todo.MapPost("PostTodoItem", (int myId, TodoItem item) =>
            {
                if (!tasks.TryGetValue(myId, out var list))
                    tasks[myId] = list = new List<TodoItem>();
                item.ID = list.Count + 1;
                list.Add(item);
                return item.ID;
            });
        }
    }
}
