using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ViewModelOperations;

namespace App5
{
    /// <summary>
    /// The to-do service's tasks, from the endpoint that SimpleOverlay.GetData names.
    /// </summary>
    public class TodoItemManager
    {
        public async Task<List<TodoItem>> GetTasksAsync()
        {
            using (var client = new HttpClient())
            {
                // GetStringAsync throws on a non-success status, so a failed request ends the
                // awaited task with an exception.
                var json = await client.GetStringAsync(ServerAddress.Resolve("http://192.168.0.110:120/api/TodoAPI/GetTodoItems?myId=1"));
                return JsonConvert.DeserializeObject<List<TodoItem>>(json);
            }
        }
    }
}
