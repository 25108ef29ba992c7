// Stand-in for the job pages' upload service (not reachable here): the jobs' label values and photos, kept in memory.
namespace Server
{
    public static class JobsApi
    {
        public class Job
        {
            public int CategoryId, EmpId;
            public SortedDictionary<int, string> Labels = new SortedDictionary<int, string>();
        }

        public static void MapJobs(this IEndpointRouteBuilder api)
        {
            var jobs = new Dictionary<string, Job>();
            var files = new Dictionary<string, byte[]>();
            // Photos, one file a part, kept by file name and served under Uploads/.
            api.MapPost("api/FileUploadAPI", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                foreach (var file in form.Files)
                {
                    using var bytes = new MemoryStream();
                    await file.CopyToAsync(bytes);
                    files[file.FileName] = bytes.ToArray();
                }
                return form.Files.Count == 0 ? Results.BadRequest("no file") : Results.Ok("success");
            });
            api.MapGet("Uploads/{name}", (string name) => files.TryGetValue(name, out var bytes) ? Results.File(bytes, "image/jpeg") : Results.NotFound());
            // One label value of a job (LabelNo 1 is the job id itself); a job needs its id.
            api.MapGet("api/ContactsAPI/Contacts_Update", (int CategoryId, int EmpId, int LabelNo, string JobId = null, string Label = null) =>
            {
                if (string.IsNullOrEmpty(JobId) || LabelNo < 1 || LabelNo > 12)
                    return Results.BadRequest("a job id and a label number from 1 to 12 are needed");
                if (!jobs.TryGetValue(JobId, out var job))
                    jobs[JobId] = job = new Job();
                job.CategoryId = CategoryId;
                job.EmpId = EmpId;
                job.Labels[LabelNo] = Label ?? "";
                return Results.Ok("success");
            });
            // For tests and tries: what the service holds.
            api.MapGet("test/Jobs", () => new { Jobs = jobs, Files = files.Keys });
        }
    }
}
