/*
 * Builds a Xamarin.Forms page that lists application requirements as rows of text, choosing the
 * content from the constructor argument. Each constructor first runs InitializeComponent, which
 * loads the XAML and assigns the stackMain container, and then appends Label and CustomLabel views
 * to stackMain strictly in the order the statements appear. The int constructor picks one of three
 * fixed requirement sets, while the string constructor picks a per-discipline set by exact name.
 * Both send multi-entry lists through ListItem, which turns each entry into a marker-plus-text
 * row. An argument that matches no case leaves only what the XAML itself defines.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Guide
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequirementsPage : ContentPage
    {
        /// <summary>
        /// Parameterless constructor: loads the XAML and appends nothing, so the page shows only
        /// the markup's own content. It is the one constructor that never touches stackMain after
        /// InitializeComponent.
        /// </summary>
        public RequirementsPage()
        {
            // InitializeComponent builds the view tree from the XAML; this constructor relies on
            // it alone and adds no rows afterwards.
            InitializeComponent();        
        }

        /// <summary>
        /// Appends one horizontal row per entry of items to stackMain, after whatever is already
        /// there, so the call position decides where the list appears on the page. The id selects
        /// the marker style: 1 gives one-based numbers, 2 gives lowercase letters, and any other
        /// value (callers use 0) gives a bullet for every row. Nothing is returned; the only effect
        /// is on stackMain's children. For example, ListItem(1, new[] { "A", "B" }) adds a row
        /// showing "1" beside "A" and then a row showing "2" beside "B".
        /// </summary>
        void ListItem(int id, string[] items)
        {
            // Letter markers are looked up by position, so "a" is index 0 and "z" is index 25.
            // With id 2 the list may hold at most 26 entries; a 27th entry would index past the
            // array and throw IndexOutOfRangeException. The array is rebuilt on every call.
            char[] charItems = "abcdefghijklmnopqrstuvwxyz".ToCharArray();

            // Declared once, outside the loop, with the bullet as its starting value. When id is
            // neither 1 nor 2 neither branch ever reassigns it, so every row in the list keeps the
            // same bullet marker.
            string item = "•";

            // Runs once per entry; an empty array adds no rows at all, and a null array would
            // throw at items.Length before any row is added. The index i drives both the marker
            // value and the text taken from items.
            for (int i = 0; i < items.Length; i++)
            {
                // Numbered style: the zero-based index is shifted by one so the first row reads
                // "1". For a five-entry list the markers run 1, 2, 3, 4, 5.
                if (id == 1)
                {
                    item = (i+1).ToString();
                } else if(id == 2)
                {
                    // Lettered style: the index picks a character from charItems, so four entries
                    // are marked a, b, c, d, as in the foreign-applicant list further down.
                    item = charItems[i].ToString();
                }

                // Each row is its own horizontal StackLayout holding the marker Label on the left
                // and the entry text in a CustomLabel on the right. The marker uses NoWrap so a
                // number, letter or bullet is never broken across lines, while the entry text sits
                // beside it in the second child. The row is added to stackMain immediately, so
                // rows keep the order of items.
                stackMain.Children.Add(new StackLayout() {
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        new Label { Text = item, LineBreakMode = LineBreakMode.NoWrap },
                        new CustomLabel { Text = items[i] }
                    }
                });
            }
        }

        /// <summary>
        /// Builds one of three general requirement pages chosen by a small integer: 0, 1 and 2 each
        /// produce a fixed set of rows, and any other value leaves only the XAML content. The rows
        /// are appended to stackMain after InitializeComponent has assigned it.
        /// </summary>
        public RequirementsPage(int id)
        {
            // Must come first: stackMain is assigned while the XAML loads, so calling ListItem or
            // adding children before this line would find no container to add to.
            InitializeComponent();

            // Each case only appends views and then breaks; no case falls through to another, and
            // no state outlives the constructor apart from the children added to stackMain.
            switch (id)
            {
                // Numbered list of five items followed by a single plain note row.
                case 0:
                    // Passing 1 gives numbered markers, so the five entries show as 1 to 5 in the
                    // order of the array literal.
                    ListItem(1, new string[] 
                        {
                            "Downloaded duly accomplished Oath Form or Panunumpa ng Propesyonal",
                            "Notice of admission (for identification only)",
                            "Two (2) pieces passport sized pictures (colored with white background and complete name tag)",
                            "Two (2) documentary stamps",
                            "One (1) piece short brown envelope" });

                    // Added after ListItem returns, so this note sits below the fifth numbered row
                    // rather than inside the list. It is a plain Label with no marker.
                    stackMain.Children.Add(new Label { Text = "NOTE: Additional requirement maybe required by the Professional Regulatory Board." });
                    break;

                // Numbered list of four items followed by a long note shown through CustomLabel
                // rather than Label.
                case 1:
                    // Four entries, numbered 1 to 4; the third entry's text carries contact
                    // details exactly as written and is shown unchanged.
                    ListItem(1, new string[] 
                        {
                        "Downloaded application form",
                        "One (1) passport size picture in white background with full name tag",
                        "CPD units earned or you may contact prc.cpdsecretariat@gmail.com for more information.",
                        "Special Power of Attorney and valid ID if filed through an authorized representative."
                    });
                    // The long note goes in a CustomLabel and is appended after the four numbered
                    // rows, so it appears last on the page.
                    stackMain.Children.Add(new CustomLabel { Text = "NOTE: Additional requirements maybe required by a particular Professional Regulatory Board (Certificate of Good Standing for the following Boards: Architect, Aeronautical Engineers, Customs Broker, Professional Electronics Engineers, Electronics Engineer, Electronics Technician, Geodetic Engineer, Guidance and Counseling, Interior Design, Landscape Architect, Agricultural and Biosystems Engineer, Registered Electrical Engineer, Professional Electrical Engineer, Registered Master Electrician, Real Estate Broker, Real Estate Consultant, Real Estate Appraiser, Salesperson, Respiratory Therapist, Psychologist, Psychometrician, Librarian, Mechanical Engineer, Professional Mechanical Engineer, Certified Plant Mechanic; Surety Bond for Real Estate Services.)" });

                    break;

                // This set uses no ListItem call: two plain Labels are appended directly, so these
                // rows have no number, letter or bullet markers.
                case 2:
                    stackMain.Children.Add(new Label { Text = "Photocopy of updated professional identification card" });
                    stackMain.Children.Add(new Label { Text = "Documentary stamp" });
                    break;

                // Any id other than 0, 1 or 2, including negative values, adds nothing, so the
                // page shows only its XAML content.
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a discipline-specific requirement page from a name string. Each known name
        /// appends a fixed sequence of Labels, CustomLabels and ListItem rows to stackMain; an
        /// unknown name adds nothing.
        /// </summary>
        public RequirementsPage(string name)
        {
            // As with the other constructors, this must precede every stackMain access, since the
            // container is only assigned during XAML loading.
            InitializeComponent();

            // Matching is exact and case-sensitive: "accountancy" or a name with trailing spaces
            // falls to default and adds nothing. A null name also reaches default, since no case
            // matches null. Callers must pass the case labels exactly as spelled here, including
            // "Psycometrician".
            switch (name)
            {
                // Seven plain Label rows and no lists; the two closing rows state retake rules
                // rather than documents.
                case "Accountancy":
                    stackMain.Children.Add(new Label { Text = "BS ACCOUNTANCY GRADUATE ONLY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "After two (2) failures, REFRESHER COURSE, effective October 1976" });
                    stackMain.Children.Add(new Label { Text = "Conditioned/Removal Examination - to be taken within two (2) years from the date of examination." });
                    break;

                // Degree title plus the three document rows shared by most cases: birth
                // certificate, marriage contract for married female applicants, and transcript of
                // records. No extra rows follow.
                case "Aeronautical Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN AERONAUTICAL ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    break;

                // Shared document rows preceded by the degree title and followed by one row about
                // the refresher rule after three failures.
                case "Agricultural Engineering":
                    stackMain.Children.Add(new Label { Text = "BACHELOR OF SCIENCE IN AGRICULTURAL AND BIOSYSTEMS ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "After Three (3) Failures - REFRESHER COURSE one (1) year" });
                    break;

                // Uses a bullet list for the certificate sources: the lead-in Label states how
                // many certificates are needed, then ListItem(0, ...) adds four bulleted source
                // rows. The two rows after the list come after the bullets because they are
                // appended later.
                case "Agriculture":
                    stackMain.Children.Add(new Label { Text = "BS IN AGRICULTURE (GENERAL COURSE)" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Two (2) Certificate of Good Moral Character from any of the following:" });
                    // Id 0 is neither 1 nor 2, so each of the four sources gets the bullet marker.
                    // The same four-source array recurs in many cases below.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "Additional Requirement: Ombudsman Clearance (for government employees)" });
                    stackMain.Children.Add(new Label { Text = "After Three (3) Failures - Six (6) months REFRESHER COURSE (certification under oath)" });
                    break;

                // Twelve plain Label rows describing documents and two experience routes; the
                // affidavit row is appended once under each route, so the same text appears twice
                // on this page.
                case "Architecture":
                    stackMain.Children.Add(new Label { Text = "BS IN ARCHITECTURE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "College Diploma (First Timer)" });
                    stackMain.Children.Add(new Label { Text = "PTR, IAPOA number of architect Mentor (First Timer)" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "BS ARCHITECTURE - Two (2) years of diversified training and experience after graduation" });
                    stackMain.Children.Add(new Label { Text = "Logbook of Diversified experience" });
                    stackMain.Children.Add(new Label { Text = "Affidavit of Experience signed and sealed by a registered Architect with updated ID" });
                    stackMain.Children.Add(new Label { Text = "Masters Degree in Architecture - one (1) year practical experience" });
                    stackMain.Children.Add(new Label { Text = "Affidavit of Experience signed and sealed by a registered Architect with updated ID" });
                    break;

                // Degree title, the three shared document rows and a clearance row, with no lists.
                case "Chemical Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN CHEMICAL ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // Same layout as the case above: degree title, three shared document rows and a
                // clearance row.
                case "Chemistry":
                    stackMain.Children.Add(new Label { Text = "BS IN CHEMISTRY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // Shared rows and clearance, then a lead-in and a four-entry bullet list of
                // certificate sources, which ends the page.
                case "Civil Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN CIVIL ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "Two (2) Certificate of Good Moral Character from any of the following:" });
                    // Bulleted source list, placed last because nothing is appended after it in
                    // this case.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    break;

                // Adds two clearance rows and a lead-in for three certificates before the bullet
                // list; the list here names four specific signatories instead of the generic four
                // sources.
                case "Criminology":
                    stackMain.Children.Add(new Label { Text = "BACHELOR OF SCIENCE IN CRIMINOLOGY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "RTC Clearance - First Timer & Repeater" });
                    stackMain.Children.Add(new Label { Text = "Three (3) Certificate of Good Moral Character from the following: (First Timer & Repeater )" });
                    // Four bulleted rows; the lead-in above asks for three certificates while four
                    // sources are listed, and the code shows them all unchanged.
                    ListItem(0, new string[] { "Barangay Chairman", "Parish Priest", "Dean of School", "Employer" });
                    break;

                // Degree title and the three shared document rows only.
                case "Customs Brokers":
                    stackMain.Children.Add(new Label { Text = "BS CUSTOMS ADMINISTRATION" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    break;

                // Degree title, shared rows, clearance and a refresher-course row, all plain
                // Labels.
                case "Dentistry":
                    stackMain.Children.Add(new Label { Text = "DOCTOR OF DENTAL MEDICINE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "After three (3) failures: REFRESHER COURSE, effective May 2007" });
                    break;

                // Degree title and the three shared document rows only.
                case "Electronics Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN ELECTRONICS ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    break;

                // The longest discipline case and the only one with no degree-title row first. It
                // mixes three list styles in sequence: a bulleted certificate-source list, a
                // numbered list of five qualifying education routes, and a bulleted list of
                // foreign-applicant documents, each introduced or followed by plain Labels. The
                // order of appends defines the page layout from top to bottom.
                case "Environmental Planning":
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "College Diploma Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "One (1)Certificate of Good Moral Character from any of the following:" });
                    // Bulleted certificate sources directly under their lead-in row.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "OJT Certificate or in Service-Training signed by the applicant's immediate supervisor" });
                    stackMain.Children.Add(new Label { Text = "Certificate of Professional Civil Service Eligibility (for incumbent government planners only)." });
                    // Id 1 numbers the five education routes 1 to 5. Long entries wrap inside the
                    // CustomLabel of each row while the number marker stays unwrapped.
                    ListItem(1, new string[]
                    {
                        "Graduate degree in Environmental Planning, Urban and Regional Planning, City Planning, Town and Country Planning and/or Human Settlements Planning.",
                        "Post-graduate Diploma in Environmental Planning, Urban and Regional Planning, City Planning, Town and Country Planning and/or Human Settlements Planning with at least one (1) year on-the-job training, as required under R.A. No. 10587.",
                        "Bachelor's degree in Environmental Planning, Urban and Regional Planning, City Planning Town and Country Planning and/or Human Settlements Planning, or it's equivalent, and with two (2) year on-the-job training, as required under R.A. No. 10587.",
                        "Master's or Doctorate Degree in either Architecture, Engineering, Ecology, Economics, Geography, Geology, Social Science, Environmental Management, Natural Resources Planning, or other related disciplines acceptable to the Board, and with five (5) years of on-the-job training.Applicable only until June 21, 2018. The on-the-job training required in this Section shall be undertaken under the supervision of the applicant's immediate supervisor, in an agency or organization engaged or involved in environmental planning functions or programs, as may be determined by the Board.",
                        "A Bachelor's Degree in either Architecture, Engineering, Economics, Public Administration, Law, Social Work and Community Development or Sociology or other related disciplines acceptable to the Board, and with five (5) years of 0n-the-job training. Applicable only until June 21, 2018. The on-the job training required in this Section shall be undertaken under the supervision of the applicant's immediate supervisor, in an agency or organization engaged or involved in environmental planning functions or programs, as may be determined by the Board."
                    });
                    // Lead-in row for the foreign-applicant list that the next call appends.
                    stackMain.Children.Add(new Label { Text = "*Foreign citizens applying for the licensure examination shall submit the following documents:" });
                    // Bullet list of four foreign-applicant documents; it ends this case, so it is
                    // the last content on the page.
                    ListItem(0, new string[]
                    {
                        "Copy of the pertinent provision/s of the foreign law or international agreement on the reciprocity for the practice of environmental planning;",
                        "Certificate of Live Birth, Marriage Contract for married female applicants;",
                        "College Diploma and Transcript of Records, and Certificate of Equivalency issued by the CHED, in case the degree is obtained abroad; and",
                        "Certificate of Good Moral from any of the following: Bgy., Church, School, or Employer. All documents issued/executed abroad shall be duly authenticated by the Philipine Embassy/ Consulate stationed in such foreign country, accompanied with the official English translation thereof, whenever applicable"
                    });
                    break;

                // Shared rows, then two bullet lists: certificate sources, and four areas of study
                // introduced by a CustomLabel. The closing row about master's degrees comes after
                // the second list.
                case "Fisheries Technology":
                    stackMain.Children.Add(new Label { Text = "BS FISHERY TECHNOLOGY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Two (2)Certificate of Good Moral Character from any of the following:" });
                    // First bullet list: the four certificate sources.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new CustomLabel { Text = "*Bachelor of Science degree in any field of Fisheries, and has passed subjects in the curriculum that covered the following areas of study:" });
                    // Second bullet list: four study areas, each row marked with the bullet
                    // because id is 0.
                    ListItem(0, new string[] { "Aquaculture", "Capture Fisheries", "Post-harvest Fisheries", "Aquatic Resources and Ecology" });
                    stackMain.Children.Add(new Label { Text = "*MS in Aquaculture, MS in Fisheries, Master of Aquaculture and Master in Fisheries" });
                    break;

                // Three degree rows, the shared document rows in a different order, then
                // clearance, certificate and tax-certificate rows; all plain Labels, with the
                // certificate sources written inline rather than as a list.
                case "Foresters":
                    stackMain.Children.Add(new Label { Text = "Bachelor of Science in Forestry" });
                    stackMain.Children.Add(new Label { Text = "Bachelor of Science in Forest Products Engineering" });
                    stackMain.Children.Add(new Label { Text = "Bachelor of Science in Agroforestry" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "Certificate of Good Moral Character (2) - Brgy., Parish, Employer, School" });
                    stackMain.Children.Add(new Label { Text = "Community Tax Certificate (Cedula)" });
                    break;

                // Degree title, shared rows and one retake-rule row.
                case "Geodetic Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN GEODETIC ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*After three (3) failures, REST one (1) year - for validation - FTB" });
                    break;

                // Three degree rows, the shared document rows and a citizenship row; no lists.
                case "Geology":
                    stackMain.Children.Add(new Label { Text = "BS IN GEOLOGY" });
                    stackMain.Children.Add(new Label { Text = "BS IN GEOLOGICAL ENG'G" });
                    stackMain.Children.Add(new Label { Text = "MS IN GEOLOGY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*A citizen of the Philippines or a foreign citizen whose country has reciprocity agreement with the Philippines." });
                    break;

                // Degree title, shared rows and a clearance row.
                case "Guidance and Counseling":
                    stackMain.Children.Add(new Label { Text = "Master's Degree in Guidance & Counseling" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // Degree title, shared rows and a clearance row.
                case "Interior Design":
                    stackMain.Children.Add(new Label { Text = "BS IN INTERIOR DESIGN" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // After the shared rows, two long qualification paragraphs are shown as bulleted
                // rows instead of plain Labels.
                case "Landscape Architecture":
                    stackMain.Children.Add(new Label { Text = "BS in LANDSCAPE ARCHITECTURE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    // Each string becomes one bulleted row, so two bullets appear, each followed
                    // by a long wrapped text.
                    ListItem(0, new string[] {
                        "Master in Landscape Architecture, PhD in Landscape Architecture are allowed to take the licensure examination. *After three (3) failures REST one (1) year - for validation - with ARD - FTB",
                        "A citizen of the Philippines or a citizen of a foreign country/state with which the Philippines has reciprocity for the practice of landscape architecture *Conditioned/Removal examination to be taken within two (2) years from the date of examination." });
                    break;

                // Two degree rows, shared rows, a certificate lead-in with four bulleted sources,
                // and a closing citizenship note in a CustomLabel after the list.
                case "Librarians":
                    stackMain.Children.Add(new Label { Text = "Bachelor of Library and Information Science" });
                    stackMain.Children.Add(new Label { Text = "Master of Library and Information Science" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "One (1)Certificate of Good Moral Character from any of the following:" });
                    // Same four sources as other cases, written one per line; the rendered result
                    // is identical to the single-line form.
                    ListItem(0, new string[] {
                        "Barangay",
                        "Church",
                        "School",
                        "Employer" });
                    // Appended after the list, so the citizenship note appears below the four
                    // bullets.
                    stackMain.Children.Add(new CustomLabel { Text = "*A citizen of the Philippines or a foreign citizen whose country has reciprocity with the Philippines as regards the practice of librarianship." });
                    break;

                // No degree-title row: the shared rows come first, followed by two CustomLabel
                // rows and one Label row describing degree and non-degree routes.
                case "Master Plumbing":
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new CustomLabel { Text = "*BS in Architect, Mechanical Engineering, Civil Engineering, Chemical Engineering, Mining Engineering - Transcript of Records with Special Order (S.O.)" });
                    stackMain.Children.Add(new CustomLabel { Text = "For non-degree holders: High School Diploma / Transcript of Records >Notarized Certificate of Experience for five (5) years signed by Registered Master Plumber whose date of registration is prior to the date of employment" });
                    stackMain.Children.Add(new Label { Text = ">Certificate of Employment or service record *BSEE GRADUATES - with five (5) years experience - FTB" });
                    break;

                // Degree title, shared rows, clearance and a retake-rule row.
                case "Mechanical Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN MECHANICAL  ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "* After three(3) failures, REST one(1) year" });
                    break;

                // Two degree rows, shared rows, and a long refresher-course note in a CustomLabel.
                case "Medical Technology":
                    stackMain.Children.Add(new Label { Text = "BS in Medical Technology" });
                    stackMain.Children.Add(new Label { Text = "BS Public Health" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new CustomLabel { Text = "*After three (3)unsuccessful examinations, the applicant is required to submit a Certificate of Completeion of a REFRESHER Course from a school of medical technology recognized or or accredited by CHED- FTB" });
                    break;

                // Shared rows, internship and preliminary-exam rows, a two-entry bullet list for
                // the preliminary exam, then a closing CustomLabel note.
                case "Medicine":
                    stackMain.Children.Add(new Label { Text = "Doctor of Medicine" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Certificate of Post Graduate Internship" });
                    stackMain.Children.Add(new Label { Text = "*NMAT FOR PRELIM ONLY:" });
                    // Two bulleted rows placed directly under the preliminary-exam lead-in.
                    ListItem(0, new string[] {
                        "TOR & Certificate of having completed the first two (2) years in College of Medicine",
                        "NMAT" });
                    stackMain.Children.Add(new CustomLabel { Text = "*After three (3) failures,to submit REFRESHER course, Certificate of Attendance & copy of grades in subjects taken (FTB)" });
                    break;

                // Combines a bulleted certificate list, a lettered foreign-applicant list and
                // several CustomLabel notes. The order of appends places the notes on degree scope
                // and the conditioned examination after both lists.
                case "Metallurgical Engineering":
                    stackMain.Children.Add(new Label { Text = "BS in Metallurgical Engineering" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "One (1)Certificate of Good Moral Character from any of the following:" });
                    // Four bulleted certificate sources, written one per line.
                    ListItem(0, new string[] {
                        "Barangay",
                        "Church",
                        "School",
                        "Employer"
                    });
                    stackMain.Children.Add(new CustomLabel { Text = "*A citizen of the Philippines or a foreign citizen whose country has reciprocity agreement with the Philippines" });
                    stackMain.Children.Add(new Label { Text = "*In case of foreign applicants:" });
                    // Id 2 marks these four documents a, b, c and d; the list is well under the
                    // 26-entry limit of the letter array.
                    ListItem(2, new string[]
                    {
                        "Proof of reciprocity which clearly expresses the provision of the law of his country/state or international treaty, agreement and/or covenant to which his/her country or state is a signatory, that allows Filipino citizens to take licensure examinations, if any, and to register as Metallurgical Engineers in his/her country or state on terms of strict and absolute equality with the citizens, subjects or nationals of said country or state including the unconditional recognition of prerequisite degrees issued by institutions of higher learning duly recognized or established by the Government of the Republic of the Philippines, attaching/appending thereto an authentic or authenticated office copy of said law or treaty, agreement or covenant officially translated in the English language.",
                        "The original or certified copy of any official document issued by the Bureau of Immigration allowing the applicant to enter and reside in the Philippines;",
                        "Photocopy of passport; and",
                        "Original or authenticated copy of transcript of records or equivalent document of the course for licensure examination issued by the institution of higher learning where he studied, duly authorized or accredited by his country or state;"
                    });
                    // Appended after the lettered list, so the degree note begins the section
                    // below it.
                    stackMain.Children.Add(new CustomLabel { Text = "*Bachelor of Science in Metallurgical Engineering, Metallurgy or related engineering degree majoring in Metallurgical Engineering or Metallurgy from a university, school, college, academy or institute duly constituted and recognized as such by the governent." });
                    // Heading row for the conditioned examination; the CustomLabel after it holds
                    // the rule text.
                    stackMain.Children.Add(new Label { Text = "Conditioned/Removal Examination:" });
                    stackMain.Children.Add(new CustomLabel { Text = "*To be taken within one (1) year from date of release of results, and if the examinee still fails to obtain a passing grade of 75%, he/she has to take the complete examination." });
                    break;

                // The longest run of plain rows without any list: shared rows, then case and
                // supervision requirements for two applicant groups, with the longer passages
                // placed in CustomLabel rows.
                case "Midwifery":
                    stackMain.Children.Add(new Label { Text = "Graduate Midwife from government recognized school of Midwifery" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Graduate Midwife" });
                    stackMain.Children.Add(new Label { Text = "*Record of twenty (20) DELIVERIES actually handled and signed by Supervisor/Tutor." });
                    stackMain.Children.Add(new Label { Text = "Signatory of cases should have undergone the training on Expanded Functions under RA 7392 (see IRR Resolution No. 100)" });
                    stackMain.Children.Add(new Label { Text = "Signed by Principal or Dean duly notarized" });
                    stackMain.Children.Add(new Label { Text = "Five (5)SUTURES and Five (5) IVF INSERTION" });
                    stackMain.Children.Add(new Label { Text = "Repeater: CASE REQUIREMENTS DONE MORE THAN 5 YEARS AGO SHALL BE REPEATED (NEW CASES SHALL BE SUBMITTED)" });
                    stackMain.Children.Add(new Label { Text = "Registered Nurse" });
                    stackMain.Children.Add(new Label { Text = "*PRC ID Card / TOR / Board Certificate" });
                    stackMain.Children.Add(new CustomLabel { Text = "*Record of twenty (20) deliveries actually handled with records of five (5) sutures and five (5) intravenous injections signed by Hospital Director or Municipal Health Officer and duly notarized." });
                    stackMain.Children.Add(new Label { Text = "*Certificate of Consent (from the hospital where cases were performed)" });
                    stackMain.Children.Add(new CustomLabel { Text = "*Certificate of Trainings on Expanded Function on RA 7392 accredited by PRC CPD Council for Midwifery of Registered Midwife who supervised ( Graduate Midwife & RN )" });
                    stackMain.Children.Add(new Label { Text = "*PRC ID License and Employee's ID of the Supervising Registered Midwife." });
                    stackMain.Children.Add(new CustomLabel { Text = "*PRC ID license & Employee's ID of the Certifying Officer (must be a registered physician) **First Timer (FTB) Graduate Midwife & RN" });
                    break;

                // Degree title, shared rows and four asterisked rows on practice, experience,
                // refresher and citizenship.
                case "Mining Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN MINING ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Certificate of Mine and Mill Practice" });
                    stackMain.Children.Add(new Label { Text = "*BS in Geology plus at least five (5) years of practical mining experience- FTB" });
                    stackMain.Children.Add(new Label { Text = "*AFTER THREE (3) FAILURES, CERTIFICATE OF REFRESHER COURSE IN ACCREDITED LABORATORY - FTB" });
                    stackMain.Children.Add(new Label { Text = "* A CITIZEN OF THE PHILIPPNES OR IF A FOREIGNER, HIS COUNTRY ACCORDS RECIPROCITY WITH THE PHILIPPINES" });
                    break;

                // Degree title, shared rows and one retake-rule row.
                case "Naval Architecture":
                    stackMain.Children.Add(new Label { Text = "BS IN NAVAL ARCHITECTURE & NAVAL ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*After three (3) failures, REST one (1) year - validate with ARD" });
                    break;

                // Shared rows, two lead-in rows, and a six-entry bullet list of case counts and
                // undertakings.
                case "Nursing":
                    stackMain.Children.Add(new Label { Text = "BS IN NURSINNG" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Summary of Related Learning Experience (RLE)" });
                    stackMain.Children.Add(new Label { Text = "*Operating Room" });
                    // Six bulleted rows; entries such as "Minor Scrubs - 3" carry their counts
                    // inside the text, since ListItem adds only a bullet marker, not numbers.
                    ListItem(0, new string[]
                    {
                        "Minor Scrubs - 3",
                        "Delivery Room Handled - 3",
                        "Assisted - 3",
                        "Cord Dressing - 3",
                        "If under CMO 30 - Certificate of Undertaking",
                        "Notarized Certificate of Undertaking (CMO #14 Series of 2009 )"
                    });
                    break;

                // Degree title, shared rows and a conditioned-examination row.
                case "Nutrition and Dietetics":
                    stackMain.Children.Add(new Label { Text = "BS IN NUTRITION AND DIETETICS" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Conditioned/Removal examination - to be taken within one(1) year after the last examination." });
                    break;

                // Degree title, shared rows and a refresher-course row.
                case "Optometry":
                    stackMain.Children.Add(new Label { Text = "Doctor of Optometry (six-year course)" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*After three (3) failures, REFRESHER course" });
                    break;

                // Shared rows and an internship row, then a four-entry bullet list for certificate
                // sources; the clearance, time-record and refresher rows are appended after the
                // list.
                case "Pharmacy":
                    stackMain.Children.Add(new Label { Text = "BS in Pharmacy" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Certificate of Internship program duly signed by the dean/program head" });
                    stackMain.Children.Add(new Label { Text = "One (1)Certificate of Good Moral Character from any of the following:" });
                    // Bullets are inserted mid-page here, so rows added later in this case appear
                    // below them.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "*Daily Time Record (DTR)" });
                    stackMain.Children.Add(new Label { Text = "*After three(3) failures, REFRESHER Course" });
                    break;

                // Degree title, shared rows, an internship certification row and a refresher row.
                case "Occupational Therapy":
                    stackMain.Children.Add(new Label { Text = "BS in Occupational Therapists" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Certification of ten (10) months of internship signed by the Dean and Registrar with school seal." });
                    stackMain.Children.Add(new Label { Text = "*AFTER THREE(3) FAILURES, REFRESHER COURSE" });
                    break;

                // Shared rows, a three-certificate lead-in with bulleted sources, then a Label and
                // a long CustomLabel on mental-health certification and supervised practice.
                case "Psychology":
                    stackMain.Children.Add(new Label { Text = "MASTER'S DEGREE IN PSYCHOLOGY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "CAV for those school without SO number. Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "Three (3) Good Moral Character Certificate from any of the following:" });
                    // Four bulleted sources under a lead-in that asks for three certificates; all
                    // four are shown.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "*Mental Health Certification - signed by Registered Psychologist" });
                    stackMain.Children.Add(new CustomLabel { Text = "*Has undergone a minimum of two hundred (200) hours of supervised practicum/ internship / clinical experience related to services enumerated in b of Section 3 of R.A. No. 10029 and under auspices of a license psychologist or other licensed mental health professional" });
                    break;

                // No degree-title row. After the shared rows and certificate list, two grade-level
                // headings each precede their own qualification content.
                case "Professional Teachers":
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "CAV for those school without SO number. Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "Three (3) Good Moral Character Certificate from any of the following:" });
                    // Bulleted certificate sources for the three-certificate lead-in above.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "*FOR TEACHERS IN ELEMENTARY GRADE" });
                    // A one-entry array still goes through ListItem, giving a single bulleted row
                    // under the elementary heading.
                    ListItem(0, new string[] { "BSEED" });
                    stackMain.Children.Add(new Label { Text = "*FOR TEACHERS IN SECONDARY GRADE" });
                    // Secondary-grade qualification text sits in a CustomLabel and closes the
                    // page.
                    stackMain.Children.Add(new CustomLabel { Text = "A bachelor's degree in education or its equivalent with a major and minor and the degrees which shall be considered equivalent; must have to take at least 18 units in Professional Education, or a bachelor's degree in arts and sciences with at least ten units in professional education." });
                    break;

                // Two shared document items are joined in one Label here, then clearance,
                // internship and certificate rows with a bulleted source list, closing with a row
                // on authentication.
                case "Respiratory Therapy":
                    stackMain.Children.Add(new Label { Text = "BS IN RESPIRATORY THERAPY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "*Certification of ten (10) months of internshipeequivalent to a minimum of one thousand five hundred (1500) hours of Respiratory therapy clinical internship under the supervision of a duly qualified and registered respiratory therapists." });
                    stackMain.Children.Add(new Label { Text = "*Three (3) certificate of Good Moral Character from any of the following and duly signed by by the issuing authority and duly notarized under oath:" });
                    // Four bulleted sources, appended between the certificate lead-in and the
                    // final row.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "*CAV (Certificate of Authentication and Verification) for those school without Special Order (SO) number" });
                    break;

                // Two degree rows, shared rows, a certificate lead-in with a bulleted list, and
                // two closing rows.
                case "Sanitary Engineering":
                    stackMain.Children.Add(new Label { Text = "BS IN SANITARY ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "BS IN CIVIL ENGINEERING HAVING TAKEN MAJOR SUBJECTS IN SANITARY ENGINEERING" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Three (3) Certificate of Good Moral Character from any of the following:" });
                    // This list uses a different set of four sources from the usual one, still
                    // rendered with bullet markers.
                    ListItem(0, new string[] { "Parent", "School", "Barangay", "Office of occupation or supervisor" });
                    stackMain.Children.Add(new Label { Text = "*After three (3) failures - REFRESHER COURSE (FTB)" });
                    stackMain.Children.Add(new Label { Text = "* If Registered Civil Engineer provide photocopy of valid PRC license" });
                    break;

                // Degree title, shared rows and one case-hours row.
                case "Social Workers":
                    stackMain.Children.Add(new Label { Text = "BS IN SOCIAL WORKER" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Certificate of 1,000 case hours signed by Registered Social Worker with updated ID" });
                    break;

                // Degree title, shared rows and a clearance row.
                case "Veterinary Medicine":
                    stackMain.Children.Add(new Label { Text = "DOCTOR OF VETERINARY MEDICINE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // Degree title, shared rows, an internship row and a refresher row.
                case "Physical Therapy":
                    stackMain.Children.Add(new Label { Text = "BS in Physical Therapy" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Certification of ten (10) months of internship signed by the Dean and Registrar with school seal." });
                    stackMain.Children.Add(new Label { Text = "*After three(3) failures, REFRESHER Course" });
                    break;

                // Two parallel blocks with the same document rows and bullet list; a Label holding
                // a single space is added between them as a spacer row, and a heading row then
                // opens the second block.
                case "Radiologic Technology":
                    stackMain.Children.Add(new Label { Text = "BS in Radiologic Technology" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*One (1) Certificate of Good Moral Character from any of the following:" });
                    // First block's bulleted sources.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "REMOVAL - to be taken in the next scheduled examination" });
                    // Spacer row containing only a space, which visually separates the two blocks.
                    stackMain.Children.Add(new Label { Text = " " });
                    stackMain.Children.Add(new Label { Text = "**FOR REGISTERED X-RAY TECHNOLOGISTS - PRC PASSERS" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*One (1) Certificate of Good Moral Character from any of the following:" });
                    // Second block's bulleted sources, repeating the same four entries as the
                    // first block.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "REMOVAL - to be taken in the next scheduled examination" });
                    break;

                // Certificate-course title, shared rows and clearance, a bulleted certificate
                // list, then five more rows on diploma, experience, certificate, refresher and
                // course length.
                case "Dental Hygiene":
                    stackMain.Children.Add(new Label { Text = "GRADUATE OF TWO YEARS CERTIFICATE IN DENTAL HYGIENE CONFERRED BY A RECOGNIZED COLLEGE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "One (1) Good Moral Certificate from any of the following:" });
                    // Bulleted sources appended between the certificate lead-in and the diploma
                    // row.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "Diploma" });
                    stackMain.Children.Add(new Label { Text = "OJT Certificate / Employment Certificate (6 months)" });
                    stackMain.Children.Add(new Label { Text = "NC Certificate from TESDA" });
                    stackMain.Children.Add(new Label { Text = "After three (3) failures: REFRESHER COURSE" });
                    stackMain.Children.Add(new Label { Text = "*Graduate of two (2) years certificate in dental hygiene conferred by a recognized college or university" });
                    break;

                // Same structure as the case above, with technology wording in the title and final
                // rows.
                case "Dental Technology":
                    stackMain.Children.Add(new Label { Text = "GRADUATE OF TWO YEARS CERTIFICATE IN DENTAL TECHNOLOGY CONFERRED BY A RECOGNIZED COLLEGE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "One (1) Good Moral Certificate from any of the following:" });
                    // Bulleted sources in the same position as in the case above.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    stackMain.Children.Add(new Label { Text = "Diploma" });
                    stackMain.Children.Add(new Label { Text = "OJT Certificate / Employment Certificate (6 months)" });
                    stackMain.Children.Add(new Label { Text = "NC Certificate from TESDA" });
                    stackMain.Children.Add(new Label { Text = "After three (3) failures: REFRESHER COURSE" });
                    stackMain.Children.Add(new Label { Text = "*Graduate of two (2) years certificate in dental technologist conferred by a recognized college or university" });
                    break;

                // No degree-title row: shared rows and clearance, followed by eight plain rows on
                // retake rules, schooling and experience documents.
                case "Certified Plant Mechanic":
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "*After three (3) failures, REST one (1) year" });
                    stackMain.Children.Add(new Label { Text = "*Two (2) year course graduate from a Vocation or Trade School" });
                    stackMain.Children.Add(new Label { Text = "At least one (1) year certificate of experience signed by a Registered Mechanical Engineer or Professional Mechanical Engineer with updated ID" });
                    stackMain.Children.Add(new Label { Text = "Certificate of Employment or service record" });
                    stackMain.Children.Add(new Label { Text = "Detailed description of equipment" });
                    stackMain.Children.Add(new Label { Text = "Affidavit of Competency signed by a registered Mechanical Engineer or Professional Mechanical Engineer" });
                    stackMain.Children.Add(new Label { Text = "First Timers - FTB" });
                    break;

                // Qualifications and documents are both given as numbered lists, each introduced
                // by a plain heading Label; the opening lead-in is a CustomLabel.
                case "Chemical Technician":
                    stackMain.Children.Add(new CustomLabel { Text = "THE FOLLOWING ARE THE QUALIFICATION & DOCUMENTARY REQUIREMENTS TO ACCOMPANY AN APPLICATION FOR THE CHEMICAL TECHNICIAN LICENSURE EXAMINATION:" });
                    stackMain.Children.Add(new Label { Text = "QUALIFICATIONS FOR APPLICANTS FOR CHEMICAL TECHNICIAN" });
                    // Id 1 numbers the four qualifications 1 to 4.
                    ListItem(1, new string[] 
                    {
                        "A Citizen of the Philippines or a citizen of a foreign country which grants the corresponding privilege to Filipinos",
                        "Of good moral character and of sound mind",
                        "Has successfully completed at least thirty (30) units of undergraduate Chemistry courses from an institution duly recognized by CHED or the TESDA. The courses should include both lecture and laboratory courses in the following subjects: General Chemistry, Analytical Chemistry and Organic Chemistry. A certified true copy of the applicant’s transcript must accompany the application.",
                        "Has not been convicted of an offense involving moral turpitude by a court of competent jurisdiction"
                    });
                    // Heading row separating the two numbered lists; numbering in the next list
                    // starts again at 1 because each ListItem call restarts its index.
                    stackMain.Children.Add(new Label { Text = "DOCUMENTARY REQUIREMENTS" });
                    // Six documents numbered 1 to 6.
                    ListItem(1, new string[] 
                    {
                        "Original and photocopy of the National Statistics Office (NSO)-issued Certificate of Birth",
                        "NSO-issued Marriage Certificate (in case of married female)",
                        "National Bureau of Investigation (NBI) clearance",
                        "Certification of Good Moral Character issued by any of the following: barangay, church, school or employer",
                        "Certified true copy of the Transcript of Records",
                        "Certification of work experience in a chemical laboratory by a registered chemist (Only for those who have completed less than 30 units of chemistry)"
                    });
                    break;

                // No degree-title row: the three shared document rows and one removal-exam row.
                case "Electronics Technicians":
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*One removal exam only, period not specified" });
                    break;

                // Degree title, shared rows, and three rows on certificates, course completion and
                // refresher, the middle one in a CustomLabel.
                case "Ocular Pharmacology":
                    stackMain.Children.Add(new Label { Text = "Doctor of Optometry" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Original & photo copy of Board Certificate & Professional License as Optometrist" });
                    stackMain.Children.Add(new CustomLabel { Text = "*Certification the he/she has completed the Special Pharmacology Course (graduate prior to 1999); Certificate of Attendance and Diagnostic Pharmaceutical agents reflected" });
                    stackMain.Children.Add(new Label { Text = "*AFTER THREE (3) FAILURES, REFRESHER COURSE IN AN ACCREDITED LABORATORY (FTB)" });
                    break;

                // The case label is matched exactly as spelled, so a caller must pass
                // "Psycometrician" to reach it. It shows shared rows, a certificate lead-in and
                // bulleted sources.
                case "Psycometrician":
                    stackMain.Children.Add(new Label { Text = "BS IN PSYCHOLOGY" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "CAV for those school without SO number. Valid NBI Clearance" });
                    stackMain.Children.Add(new Label { Text = "*Three (3) certificate of Good Moral Character from any of the following duly and signed by the issuing authority and duly notarized under oath." });
                    // Bulleted sources, closing this case.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    break;

                // Degree title, shared rows and a clearance row.
                case "Real Estate Broker":
                    stackMain.Children.Add(new Label { Text = "Bachelor's degree in Real Estate Management (BS REM)" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // Same rows as the case above.
                case "Real Estate Appraiser":
                    stackMain.Children.Add(new Label { Text = "Bachelor's degree in Real Estate Management (BS REM)" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    break;

                // Degree title, shared rows, clearance, then a long experience note in a
                // CustomLabel and a feasibility-study row.
                case "Real Estate Consultant":
                    stackMain.Children.Add(new Label { Text = "Bachelor's degree in Real Estate Service" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "Valid NBI Clearance" });
                    stackMain.Children.Add(new CustomLabel { Text = "*Proof of at least ten (10) years experience as licensed real estate broker, or an assessor, or as a bank, institutional appraiser, or an employed person performing real property valuation, or at least five (5) years experience as licensed real estate appraisser" });
                    stackMain.Children.Add(new Label { Text = "*Project Feasibility Study (hard & soft Copy)" });
                    break;

                // Degree title, shared rows and a re-examination row.
                case "Registered Electrical Engineer":
                    stackMain.Children.Add(new Label { Text = "BS IN ELECTRICAL ENGINEER" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Re-examination of failed subjects is allowed any number of times" });
                    break;

                // Degree title, shared rows and a set of alternative training routes, then a
                // four-entry bullet list of documents for non-degree first-time applicants, with
                // one row after the list.
                case "Registered Master Electrician":
                    stackMain.Children.Add(new Label { Text = "BSEE GRADUATE" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*Completed three (3) years BSEE or three (3) year course in Electrical Engineering Technology- Certificate of one (1) year practice" });
                    stackMain.Children.Add(new Label { Text = "*Two (2) year vocational electrician's course - two (2) years apprenticeship" });
                    stackMain.Children.Add(new Label { Text = "*One (1) year vocational electrician's course - three (3) years apprenticeship" });
                    stackMain.Children.Add(new Label { Text = "*HIGH SCHOOL Graduate - five (5) years apprenticeship" });
                    stackMain.Children.Add(new Label { Text = "*First Timers (Non BSEE) - FTB" });
                    // Four bulleted document rows; the list sits between the two first-timer rows.
                    ListItem(0, new string[] { "TOR or HS Diploma", "Certificate of Employment", "Notarized certificate of experience signed by an REE or RME whose registration is prior to the date of employment", "Certificate of Employment or service record" });
                    // Appended after the list, so it ends the page.
                    stackMain.Children.Add(new Label { Text = "*All First Timers - FTB" });

                    break;

                // No degree-title row: shared rows, a certificate lead-in and bulleted sources.
                case "X-ray Technology":
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Birth Certificate" });
                    stackMain.Children.Add(new Label { Text = "NSO / PSA Marriage Contract (for married female applicants)" });
                    stackMain.Children.Add(new Label { Text = "Transcript of Records with scanned picture and Remarks \"For Board Examination Purposes\"" });
                    stackMain.Children.Add(new Label { Text = "*One (1) Certificate of Good Moral Character from any of the following:" });
                    // Bulleted sources, the last rows this case adds.
                    ListItem(0, new string[] { "Barangay", "Church", "School", "Employer" });
                    break;

                // Any other name, including one with different capitalisation, adds nothing, so
                // the page shows only its XAML content.
                default:
                    break;
            }
        }
    }
}
