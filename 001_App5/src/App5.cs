/*
 * Holds the endpoint addresses and JSON-mapped models for a license and exam-result lookup client,
 * plus RestService, which posts form-encoded queries to those endpoints and turns the JSON replies
 * into the models. Each query method makes a new HttpClient and sends the configured key along
 * with its own fields. It deserializes the body when the status is a success, and if an exception
 * is thrown it returns its default object carrying a connection-failure message. The barcode
 * Search first parses the scanned text and, for one layout, checks a hash-derived code before any
 * request is made. ListProfession and ListExamDates also keep their result in public fields and
 * reset those fields to null at the start of each call.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Security.Cryptography;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;
using ViewModelOperations;

namespace App5
{
    public partial class Constants
    {
        /// <summary>
        /// Sent as the "mykey" form field with every request RestService makes.
        /// </summary>
        public const string mykey = "YOUR_API_KEY";
        public const string disclaim = "The verification service is intended solely for the facilitation of online queries and to provide immediate access for the convenience of interested individual and / or group. While the Professional Regulation Commission(PRC) believes the information to be reliable, human or mechanical error remains a possibility, as does delay in the posting or updating of the information.";
        /// <summary>
        /// The public URLs below are concatenated from this base at compile time, so changing it
        /// moves every endpoint together.
        /// </summary>
        private const string url = "https://online.prc.gov.ph/";
        public const string urlLoadProf = url + "SQLRest/index.php/restcontrol/loadProfession";
        public const string urlLoadDate = url + "SQLRest/index.php/restcontrol/loadExamDate";
        public const string urlbyName = url + "SQLRest/index.php/restcontrol/byName";
        public const string urlbyLicense = url + "SQLRest/index.php/restcontrol/byLicense";
        public const string urlbyRating = url + "SQLRest/index.php/restcontrol/byRating";
        /// <summary>
        /// Written into Users.Message or Result.MessageR when a request throws, so the page shows
        /// it as the alert text.
        /// </summary>
        public const string connFail = "Connection Failed!";
    }

    public class CustomLabel : Label
    {
        public CustomLabel()
        {}
    }

    public class Exam
    {

        [JsonProperty("examName")]
        public string ExamName { get; set; }
    }

    public class Profession
    {
        [JsonProperty("description")]
        public string ProfessionName { get; set; }

        [JsonProperty("code")]
        public string ProfessionCode { get; set; }

    }

    public class Months
    {
        public Months()
        {}
    }

    public class ExamDates
    {
        [JsonProperty("message")]
        public string IsEmpty { get; set; }

        [JsonProperty("exam_dt")]
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// Formats the date as full month name and year, so 5 March 2019 shows as "March 2019". The
        /// setter parses with DateTime.Parse, and because the day was dropped, a round trip gives
        /// the first of the month.
        /// </summary>
        public string ExamDateName
        {
            get { return string.Format("{0:MMMM yyyy}", ExamDate); }
            set { ExamDate = DateTime.Parse(value); }
        }

    }

    public class Result
    {
        [JsonProperty("message")]
        public string MessageR { get; set; }

        [JsonProperty("id")]
        public string ResultID { get; set; }

        [JsonProperty("f_name")]
        public string F_name { get; set; }

        [JsonProperty("l_name")]
        public string L_name { get; set; }

        [JsonProperty("m_name")]
        public string M_name { get; set; }

        [JsonProperty("applic_no")]
        public string AppNo { get; set; }

        [JsonProperty("gen_ave")]
        public string GenAve { get; set; }

        [JsonProperty("remarks")]
        public string Remarks { get; set; }

        /// <summary>
        /// One entry per subject, each pairing a subject description with its grade string.
        /// </summary>
        [JsonProperty("grades")]
        public Grades[] Grades { get; set; }
    }

    public class Grades
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("grade")]
        public string Grade { get; set; }
    }

    /// <summary>
    /// Reply of the license lookups; a non-null Message is what the barcode page treats as a
    /// not-found or failed lookup.
    /// </summary>
    public class Users
    {
        [JsonProperty("photo")]
        public string ImageString { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("fname")]
        public string FName { get; set; }

        [JsonProperty("lname")]
        public string LName { get; set; }

        [JsonProperty("mname")]
        public string MName { get; set; }

        [JsonProperty("legal")]
        public string Legal { get; set; }

        [JsonProperty("birth_dt")]
        public DateTime BDate { get; set; }

        [JsonProperty("description")]
        public string ProfessionDesc { get; set; }

        [JsonProperty("reg_dt")]
        public DateTime RegDate { get; set; }

        [JsonProperty("renew_yr")]
        public string ExpYear { get; set; }

        [JsonProperty("dateEXP")]
        public DateTime DateEXP { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("imagePath")]
        public string ImagePath { get; set; }

        [JsonProperty("examName")]
        public string ExamName { get; set; }

        [JsonProperty("examDate")]
        public string ExamDate { get; set; }

        [JsonProperty("score")]
        public string Score { get; set; }
    }

    public class RestService
    {
        /// <summary>
        /// Replaced by a new instance at the start of each request method, so it only ever refers
        /// to the most recent client.
        /// </summary>
        HttpClient _client;
        public ObservableCollection<Profession> Professions;
        public ObservableCollection<ExamDates> ExamDatesA;
        public ObservableCollection<Grades> GradesA;

        /// <summary>
        /// Returns the uppercase hex SHA-256 of the UTF-8 text followed by a fixed prefix and the
        /// optional salt. Null, empty or whitespace text returns an empty string instead.
        /// BitConverter yields pairs like "AB-CD", so removing the dashes leaves 64 hex characters.
        /// </summary>
        public static string HashString(string text, string salt = "")
        {
            if (String.IsNullOrWhiteSpace(text))
            {
                return String.Empty;
            }
            using (var sha256 = new SHA256Managed())
            {
                var key = "YOUR_HASH_SALT" + salt;
                var bytes = Encoding.UTF8.GetBytes(text + key);
                return BitConverter.ToString(sha256.ComputeHash(bytes)).Replace("-", String.Empty);
            }
        }

        /// <summary>
        /// Accepts three barcode layouts, tried in order: tagged with CT, PROF and LN; tagged with
        /// PROF and LN only; or untagged, longer than 10 characters. A short untagged input, a
        /// substring running past the end, or a CT value that fails the hash check returns "Not
        /// Found" without contacting the server.
        /// </summary>
        public async System.Threading.Tasks.Task<Users> Search(string _barcode)
        {
            _client = new HttpClient();
            Users user = new Users { };
            string _code = "", _License = "", _Expiry = "", _Date = "";

            var indexprof = _barcode.IndexOf("PROF:");
            var indexln = _barcode.IndexOf("LN:");
            var indexct = _barcode.IndexOf("CT:");
            var indexexp = _barcode.IndexOf("EXP:");
            try{
                if (indexct >= 0 && indexprof>=0 && indexln >= 0)
                {
                    // Widths are fixed after each tag: "PROF:" is 5 characters, followed by a
                    // 4-character code, "LN:" by a 7-character license, and both "EXP:" and "CT:"
                    // by 10 characters.
                    _code = _barcode.Substring(indexprof + 5, 4);
                    _License = _barcode.Substring(indexln + 3, 7);
                    _Expiry = _barcode.Substring(indexexp + 4, 10);
                    _Date = _barcode.Substring(indexct + 3, 10);
                    // CT must equal the first 10 hex characters of the hash of license, a bar and
                    // the expiry from its seventh character on. For the expiry "01/02/2030",
                    // Substring(6) keeps "2030", so the hashed text is the license followed by
                    // "|2030".
                    if (_Date != HashString(_License + "|" + _Expiry.Substring(6), "").Substring(0, 10))
                    {
                        return new Users { Message = "Not Found" };
                    }
                }
                else if (indexprof >=0 && indexln >= 0)
                {
                    _code = _barcode.Substring(indexprof + 5, 4);
                    _License = _barcode.Substring(indexln + 3, 7);
                }
                else if (_barcode.Length > 10)
                {
                    // Untagged text is read positionally: for "01230012345X", the code is "0123"
                    // and the license is "0012345", and anything after the eleventh character is
                    // ignored.
                    _code = _barcode.Substring(0, 4);
                    _License = _barcode.Substring(4, 7); //License
                }
                else
                {
                    return new Users { Message = "Not Found" };
                }
            }
            catch (Exception ex)
            {
                // A truncated barcode that makes Substring throw ends here and is reported as "Not
                // Found" rather than propagating.
                return new Users { Message = "Not Found" };
            }
            
            try
            {
                // Only the profession code and license are sent; the expiry and CT values are used
                // solely for the check above.
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string,string>("mykey", Constants.mykey),
                    new KeyValuePair<string,string>("Pcode", _code),
                    new KeyValuePair<string,string>("License", _License),
                });
                HttpResponseMessage response = await _client.PostAsync(ServerAddress.Resolve(Constants.urlbyLicense), values);
                // On a non-success status the blank Users created above is returned unchanged.
                if (response.IsSuccessStatusCode)
                {
                    user = JsonConvert.DeserializeObject<Users>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                user.Message = Constants.connFail;
            }
            // Can be null if the body is the JSON literal null, which is why the barcode page
            // tests for null before reading Message.
            return user;
        }
        
        /// <summary>
        /// Looks a person up by first name, last name and profession code on the by-name endpoint,
        /// with the same success and failure handling as the barcode search.
        /// </summary>
        public async System.Threading.Tasks.Task<Users> Search(string _FName, string _LName, string _code)
        {
            _client = new HttpClient();
            Users user = new Users { };
            try
            {
                var values = new FormUrlEncodedContent(new[]
                {
                      new KeyValuePair<string,string>("mykey",Constants.mykey),
                      new KeyValuePair<string,string>("FName",_FName),
                      new KeyValuePair<string,string>("LName",_LName),
                      new KeyValuePair<string,string>("Pcode",_code),
                });
                HttpResponseMessage response = await _client.PostAsync(ServerAddress.Resolve(Constants.urlbyName), values);
                if (response.IsSuccessStatusCode)
                {
                    user = JsonConvert.DeserializeObject<Users>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                user.Message = Constants.connFail;

            }
            return user;
        }

        /// <summary>
        /// Uses the same by-license endpoint as the barcode search but adds the birth date, sent as
        /// yyyy-MM-dd, so 5 March 1990 becomes "1990-03-05".
        /// </summary>
        public async System.Threading.Tasks.Task<Users> Search(string _License, DateTime _Date, string _code)
        {
            _client = new HttpClient();
            Users user = new Users { };

            string formattedDate = string.Format("{0:yyyy-MM-dd}", _Date);
            try
            {
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string,string>("mykey", Constants.mykey),
                    new KeyValuePair<string,string>("License", _License),
                    new KeyValuePair<string,string>("BDate", formattedDate),
                    new KeyValuePair<string,string>("Pcode", _code),
                });

                HttpResponseMessage response = await _client.PostAsync(ServerAddress.Resolve(Constants.urlbyLicense), values);
                if (response.IsSuccessStatusCode)
                {
                    user = JsonConvert.DeserializeObject<Users>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                user.Message = Constants.connFail;

            }
            return user;
        }

        /// <summary>
        /// Fetches an exam rating by application number, names, profession code, exam date and
        /// birth date, with both dates sent as yyyy-MM-dd. If the request throws, the message goes
        /// into MessageR, since Result has no Message property.
        /// </summary>
        public async System.Threading.Tasks.Task<Result> GetResult(string _AppNo, string _FName, string _LName, string _code, DateTime selectedDate, DateTime BDate)
        {
            _client = new HttpClient();
            Result result = new Result { };

            string formattedDate = string.Format("{0:yyyy-MM-dd}", selectedDate);
            string formattedDateBD = string.Format("{0:yyyy-MM-dd}", BDate);
            try
            {
                var values = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string,string>("mykey", Constants.mykey),
                        new KeyValuePair<string,string>("AppNo", _AppNo),
                        new KeyValuePair<string,string>("FName", _FName),
                        new KeyValuePair<string,string>("LName", _LName),
                        new KeyValuePair<string,string>("Pcode", _code),
                        new KeyValuePair<string,string>("ExamDate", formattedDate),
                        new KeyValuePair<string,string>("BDate", formattedDateBD)
                });
                HttpResponseMessage response = await _client.PostAsync(ServerAddress.Resolve(Constants.urlbyRating), values);
                if (response.IsSuccessStatusCode)
                {
                    result = JsonConvert.DeserializeObject<Result>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                result.MessageR = Constants.connFail;
            }
            return result;
        }

        public async System.Threading.Tasks.Task<ObservableCollection<Profession>> ListProfession()
        {
            _client = new HttpClient();
            // Cleared first so a failed or non-success call returns null rather than the list from
            // an earlier call; exceptions are swallowed, leaving null as the only failure signal.
            Professions = null;
            try
            {
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string,string>("mykey", Constants.mykey)
                });

                HttpResponseMessage response = await _client.PostAsync(ServerAddress.Resolve(Constants.urlLoadProf), values);
                if (response.IsSuccessStatusCode)
                {
                    var obj = JsonConvert.DeserializeObject<List<Profession>>(await response.Content.ReadAsStringAsync());
                    this.Professions = new ObservableCollection<Profession>(obj);
                }
            }
            catch (Exception ex){ }

            return this.Professions;
        }

        public async System.Threading.Tasks.Task<ObservableCollection<ExamDates>> ListExamDates(string code)
        {

            _client = new HttpClient();
            // Reset to null for the same reason as Professions, so callers must treat a null
            // return as "no dates available".
            ExamDatesA = null;
            try
            {
                var values = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string,string>("mykey", Constants.mykey),
                    new KeyValuePair<string,string>("Pcode", code)
                });

                HttpResponseMessage response = await _client.PostAsync(ServerAddress.Resolve(Constants.urlLoadDate), values);
                // The body is parsed without checking the status code. If the body is not a JSON
                // array, or is null, an exception is thrown, and the catch leaves ExamDatesA null.
                var obj = JsonConvert.DeserializeObject<List<ExamDates>>(await response.Content.ReadAsStringAsync());
                ExamDatesA = new ObservableCollection<ExamDates>(obj);
            }
            catch (Exception ex) { }

            return this.ExamDatesA;
        }
    }
}
