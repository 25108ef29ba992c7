/*
 * Checks the licence checker's pages against the test server's /licences endpoints. Each test
 * instance draws its own code, licence number and profession name, so records from other tests
 * don't match. Start seeds a profession and a holder and starts the page, so it must come before
 * the other helpers. Run, PickProfession and Scan all keep the latest dump in screen for later
 * asserts. The guide test seeds nothing.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xunit;
using ZXing;

namespace App5.Tests
{
    /// <summary>The licence checker's pages started on the host by their type names, against the test server's verification service.</summary>
    public class LicenceCheckTests
    {
        /// <summary>
        /// Next excludes its upper bound, so code has four digits, 1000 to 9999, and license seven,
        /// 1000000 to 9999999.
        /// </summary>
        static readonly Random random = new Random();
        /// <summary>
        /// [..6] takes the first six hex characters of a new Guid.
        /// </summary>
        readonly string code = random.Next(1000, 10000).ToString(), license = random.Next(1000000, 10000000).ToString(), profession = "Nursing " + Guid.NewGuid().ToString("N")[..6];
        AndroidHost.Host host;
        string screen;

        /// <summary>A profession and one holder of its licence, born 1990-04-12, valid until 2030.</summary>
        string Start(string page)
        {
            Add("professions", new { description = profession, code });
            Add("holders", new { code, license, fname = "Maria", lname = "Santos", mname = "Reyes", birth_dt = "1990-04-12", reg_dt = "2015-06-01", dateEXP = "2030-04-12" });
            host = new AndroidHost.Host();
            return screen = host.Start(page);
        }

        /// <summary>
        /// Each call takes its base URL from TestServer.NewDevice and posts item as JSON; a
        /// non-success reply throws.
        /// </summary>
        static void Add(string what, object item)
        {
            using (var client = new HttpClient())
                client.PostAsJsonAsync(TestServer.NewDevice() + "/licences/" + what, item).Result.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Runs the commands in order; screen and the return value hold only the last dump.
        /// </summary>
        string Run(params string[] commands)
        {
            foreach (var command in commands)
                screen = host.Run(command);
            return screen;
        }

        /// <summary>
        /// Finds this test's profession among the listed items and picks its index: a line item #3
        /// "Nursing a1b2c3" gives "pick pckProfession 3".
        /// </summary>
        string PickProfession(string picker = "pckProfession") =>
            Run($"pick {picker} {Regex.Match(screen, $"item #(\\d+) \"{profession}\"").Groups[1].Value}");

        /// <summary>Scans a QR code image of this holder's licence card, its check token made as the issuer makes it.</summary>
        string Scan()
        {
            // The check token is the first ten characters of RestService.HashString over the
            // licence and "|2030", matching the expiry year.
            var text = $"PROF:{code} LN:{license} EXP:04/12/2030 CT:" + RestService.HashString(license + "|2030").Substring(0, 10);
            // ZXing returns 300x300 BGRA pixels, copied into an SKBitmap of the same layout and
            // saved as PNG in a new temp directory.
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = { Width = 300, Height = 300 } }.Write(text);
            var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "code.png");
            using (var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888)))
            {
                System.Runtime.InteropServices.Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
                File.WriteAllBytes(file, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
            }
            // Only valid while the scanner page is showing; the image path is typed in and OK
            // returns the result screen.
            Assert.Contains("ZXingScannerPage", screen);
            return Run("type file " + file, "tap OK");
        }

        [Fact]
        public void ByNameShowsTheCardOfAHolderTheErrorForAnUnknownNameAndWantsEveryField()
        {
            Start("App5.Views.ByNamePage");
            PickProfession();
            // Names left empty must give the required-fields error; Okay closes it.
            Assert.Contains("All fields are required", Run("tap Verify"));

            // "maria" in lower case must still find the holder.
            Run("tap Okay", "type txtFName maria", "type txtLName Santos", "tap Verify");
            Assert.Contains("TextCell [Santos, Maria Reyes] \"Full Name\"", screen);
            Assert.Contains("TextCell [Active] \"Status\"", screen);

            Run("back");
            PickProfession();
            Assert.Contains("No record found.", Run("type txtFName Juan", "type txtLName Santos", "tap Verify"));
        }

        [Fact]
        public void ByLicenseWantsTheRightBirthDateAndItsScanOpensTheCard()
        {
            Start("App5.Views.ByLicensePage");
            PickProfession();
            // A birth date one day off must find nothing.
            Assert.Contains("No record found.", Run("type txtLicense " + license, "type txtDate 1990-04-13", "tap Verify"));

            Run("tap Okay", "type txtDate 1990-04-12", "tap Verify");
            Assert.Contains($"TextCell [{profession}] \"Profession\"", screen);
            Assert.Contains("TextCell [April 12 2030] \"License Expiration\"", screen);

            // Back to the search page, then Scan Barcode opens the scanner that Scan expects.
            Run("back", "tap Scan Barcode");
            Assert.Contains("TextCell [Santos, Maria Reyes] \"Full Name\"", Scan());
        }

        [Fact]
        public void ByBarcodeOpensTheCardOfTheScannedCode()
        {
            Start("App5.Views.ByBarcodePage");
            Run("tap Scan");
            Assert.Contains($"TextCell [{profession}] \"Profession\"", Scan());
        }

        [Fact]
        public void RatingShowsTheGradesAverageAndRemarks()
        {
            Start("App5.Views.RatingPage");
            // The rating is added after Start, since Start sets up the profession and host it
            // uses.
            Add("ratings", new { code, applic_no = "123456", f_name = "Jose", l_name = "Cruz", exam_dt = "2024-11-01", birth_dt = "1998-02-03",
                gen_ave = "71.40", remarks = "FAILED", grades = new[] { new { description = "Mathematics", grade = "80.00" }, new { description = "Design", grade = "62.80" } } });
            PickProfession();
            Run("pick pckMonth 10", "type txtYear 2024", "type txtAppNo 123456", "type txtFName Jose", "type txtLName Cruz", "type txtBDate 1998-02-03", "tap Verify");

            // Requires the subjects, average and remarks in this order, each value following its
            // label with no quoted text between.
            Assert.Matches("Label \"Mathematics\"[^\"]+\"80.00\"[^\"]+\"Design\"[^\"]+\"62.80\"[^\"]+\"Average\"[^\"]+\"71.40\"[^\"]+\"Remarks\"[^\"]+\"FAILED\"", screen);
        }

        [Fact]
        public void TheGuideListsTheProfessionsAndOpensTheirTabs()
        {
            // Points XDG_DATA_HOME at a new empty temp directory before the host starts.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            host = new AndroidHost.Host();
            screen = host.Start("App5.Views.GuidePage");

            Assert.Contains("TextCell \"Accountancy\"", Run("tap Licensure Examination"));
            Run("tap Nursing");
            // Nursing opens GuidePage3 titled Nurse with three tabs, Requirements selected.
            Assert.Matches("GuidePage3 \"Nurse\"\\s+tab \\[x\\] \"Requirements\"\\s+tab \"Procedure\"\\s+tab \"Payment\"", screen);

            Run("back", "back", "tap Renewal of Professional ID Card");
            Assert.Contains("GuidePage3 \"Renewal\"", screen);
            Assert.Contains("The renewal fees are the following:", Run("tap Payment"));
        }
    }
}
