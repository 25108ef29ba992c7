/*
 * Drives the job pages from JobCategoryPage, shown as a detail page. It writes a 40x30 JPEG into
 * XDG_DATA_HOME/Pictures and saves one job without an id. It then saves one with an id, two labels
 * and that photo, uploads, and reads the server's test/Jobs record. The local photo is then
 * deleted, so reopening the job must load the photo from the server's Uploads path.
 */
using System;
using System.IO;
using Xunit;

namespace App5.Tests
{
    public class JobPagesTests
    {
        [Fact]
        public void ANewJobsLabelsAndPhotoReachTheUploadServiceAndAJobWithoutIdIsRefused()
        {
            var server = TestServer.NewDevice();
            // "J" plus eight hex characters, new for each run, serves both as job id and photo
            // file name.
            var job = "J" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var photos = Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "Pictures"));
            var photo = Path.Combine(photos.FullName, job + ".jpg");
            using (var bitmap = new SkiaSharp.SKBitmap(40, 30))
                File.WriteAllBytes(photo, bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Jpeg, 80).ToArray());
            var host = new AndroidHost.Host();
            Assert.Contains("item #2 \"Inspection\"", host.Start("App5.JobCategoryPage", asDetail: true));

            // Row 2 is Inspection; the uploaded record is expected with CategoryId 3.
            host.Run("pick JobCategoryListView 2");
            host.Run("tap New Job");
            host.Run("tap Next");
            // This job has no id; after Save and a wait it must never reach the server, checked
            // below by the missing "No id here".
            host.Run("type Label2 No id here");
            host.Run("tap Save");
            host.Run("wait 1");
            host.Run("tap New Job");
            host.Run("type jobIdEntry " + job);
            host.Run("tap Next");
            host.Run("type Label2 Main Street 5");
            host.Run("type Label4 " + job + ".jpg");
            Assert.Contains("CachedImage [loaded 40x30] \"" + photo, host.Run("tap Photos"));
            Assert.Contains("PreviewImage [loaded 40x30]", host.Run("tap " + photo));
            host.Run("back");
            Assert.Contains("[Main Street 5] \"" + job + "\"", host.Run("tap Save"));
            host.Run("tap Upload");

            var held = TestServer.Get("test/Jobs");
            // Labels are keyed 1 for the id, 2 for the address and 4 for the photo name; the next
            // check expects the photo name to end a list.
            Assert.Contains("\"" + job + "\":{\"CategoryId\":3,\"EmpId\":1,\"Labels\":{\"1\":\"" + job + "\",\"2\":\"Main Street 5\",\"4\":\"" + job + ".jpg\"}}", held);
            Assert.Contains("\"" + job + ".jpg\"]", held);
            Assert.DoesNotContain("No id here", held);
            File.Delete(photo);
            host.Run("tap " + job);
            // With the local file gone, the photo must come from the server's Uploads path.
            Assert.Contains("[loaded 40x30] \"" + server + "/Uploads/" + job + ".jpg", host.Run("tap Photos"));
        }
    }
}
