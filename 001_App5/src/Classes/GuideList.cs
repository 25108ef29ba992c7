/*
 * Holds the app's fixed reference data as public static fields that are built once, when the
 * GuideList type is first used, and then shared by every caller. The main table, reqList, pairs
 * each licensure field with the title of its professional and a set of text lines about
 * examination fees. otherList holds three more entries that carry only a label. Every entry is a
 * ReqList made with an object initializer, so any field not named there keeps its default null.
 * The fields are public, static and not readonly, so any code can replace the arrays or change
 * their elements, and that change is seen everywhere in the app.
 */
namespace App5.Classes
{
    /// <summary>
    /// Serves only as a container: it has no constructors, methods or instance fields, so
    /// everything on it is reached through the type name, and an instance would carry nothing. The
    /// static initializers run once, in the order written from top to bottom, before any of these
    /// fields is first read. By then reqList and otherList are fully built, while Names and
    /// possibleDestinations are still null.
    /// </summary>
    public class GuideList
    {
        /// <summary>
        /// Fifty-five entries, indexed 0 to 54 as the comment above each one shows. Those comments
        /// are only markers, so inserting or removing an entry in the middle shifts the index of
        /// every entry after it, and a lookup by position would then land on a different field.
        /// Every entry sets Name, Name2 and Payment and leaves Req and Proc null, so code that
        /// reads those two fields must check for null first. The order is mostly alphabetical by
        /// Name but not strictly: for example, Pharmacy at 32 comes before Occupational Therapy at
        /// 33, and Physical Therapy sits at 40.
        /// </summary>
        public static ReqList[] reqList = {
                // 0
                new ReqList(){
                    // Name is the field of the examination and Name2 the title of the licensed
                    // person, as with Accountancy and Certified Public Accountant here. In several
                    // entries the two strings are the same, such as Master Plumbing at 21 or Real
                    // Estate Broker at 49. Payment holds text, not numbers: in most entries the
                    // first line is a heading and each later line gives an amount and the kind of
                    // sitting it covers. For example, Optometry at 31 lists P1,300.00 for written
                    // and practical together, which equals its P900.00 written line plus its
                    // P400.00 practical line. Entries 14 and 45 hold a single one-space line
                    // instead, so skipping the first line as a heading leaves nothing for them.
                    Name = "Accountancy",
                    Name2 = "Certified Public Accountant",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned/removal"}
                },


                // 1
                new ReqList(){
                    Name = "Aeronautical Engineering",
                    Name2 = "Aeronautical engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned/removal"
                    }

                },


                // 2
                new ReqList(){
                    Name = "Agricultural Engineering",
                    Name2 = "Agricultural engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"
                    }
                },


                // 3
                new ReqList() {
                    Name = "Agriculture",
                    Name2 = "Agriculturist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "450.00 - conditioned/removal" }

                },


                // 4
                new ReqList() {
                    Name = "Architecture",
                    Name2 = "Architect",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 5
                new ReqList() {
                    Name = "Chemical Engineering",
                    Name2 = "Chemical engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - compete" }

                },


                // 6
                new ReqList() {
                    Name = "Chemistry",
                    Name2 = "Chemist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - compete" }

                },


                // 7
                new ReqList() {
                    Name = "Civil Engineering",
                    Name2 = "Civil engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 8
                new ReqList() {
                    Name = "Criminology",
                    Name2 = "Criminologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"
                    }

                },


                // 9
                new ReqList() {
                    Name = "Customs Brokers",
                    Name2 = "Customs broker",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 10
                new ReqList() {
                    Name = "Dentistry",
                    Name2 = "Dentist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - written",
                        "P400.00 - practical",
                        "*Only those who will PASS the Theoretical Phase will take the Practical Phase and pay P400.00"}

                },


                // 11
                new ReqList() {
                    Name = "Electronics Engineering",
                    Name2 = "Electronics engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned/removal",
                        "*One removal exam only, period not specified"}

                },


                // 12
                new ReqList() {
                    Name = "Environmental Planning",
                    Name2 = "Environmental Planner",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 13
                new ReqList() {
                    Name = "Fisheries Technology",
                    Name2 = "Fisheries Technologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 14
                new ReqList() {
                    Name = "Foresters",
                    Name2 = "Forester",
                    Payment = new string[]{
                        " "
                    }

                },


                // 15
                new ReqList() {
                    Name = "Geodetic Engineering",
                    Name2 = "Geodetic Engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned/removal"
                    }

                },


                // 16
                new ReqList() {
                    Name = "Geology",
                    Name2 = "Geologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 17
                new ReqList() {
                    Name = "Guidance and Counseling",
                    Name2 = "Guidance Counselor",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 18
                new ReqList() {
                    Name = "Interior Design",
                    Name2 = "Interior Designer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"}

                },


                // 19
                new ReqList() {
                    Name = "Landscape Architecture",
                    Name2 = "Landscape Architect",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "450.00 - conditioned/removal"}

                },


                // 20
                new ReqList() {
                    Name = "Librarians",
                    Name2 = "Librarian",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00"}

                },


                // 21
                new ReqList() {
                    Name = "Master Plumbing",
                    Name2 = "Master Plumbing",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P600.00"}

                },


                // 22
                new ReqList() {
                    Name = "Mechanical Engineering",
                    Name2 = "Mechanical Engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00"
                    }

                },


                // 23
                new ReqList() {
                    Name = "Medical Technology",
                    Name2 = "Medical Technologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00"}

                },


                // 24
                new ReqList() {
                    Name = "Medicine",
                    Name2 = "Physician",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete"
                    }

                },


                // 25
                new ReqList() {
                    Name = "Metallurgical Engineering",
                    Name2 = "Metallurgical Engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00"
                    }

                },


                // 26
                new ReqList() {
                    Name = "Midwifery",
                    Name2 = "Midwife",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P600.00"}

                },


                // 27
                new ReqList() {
                    Name = "Mining Engineering",
                    Name2 = "Mining Engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00"}

                },


                // 28
                new ReqList() {
                    Name = "Naval Architecture",
                    Name2 = "Naval Architect",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned / removal"}

                },


                // 29
                new ReqList() {
                    Name = "Nursing",
                    Name2 = "Nurse",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned / removal"}

                },


                // 30
                new ReqList() {
                    Name = "Nutrition and Dietetics",
                    Name2 = "Nutritionist-Dietitian",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned / removal"}

                },


                // 31
                new ReqList() {
                    Name = "Optometry",
                    Name2 = "Optometrist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P1,300.00 - complete (written & practical)",
                        "P900.00 - Written Only",
                        "P400.00 - Practical Only" }

                },


                // 32
                new ReqList() {
                    Name = "Pharmacy",
                    Name2 = "Pharmacist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 33
                new ReqList() {
                    Name = "Occupational Therapy",
                    Name2 = "Occupational Therapist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 34
                new ReqList() {
                    Name = "Psychology",
                    Name2 = "Psychologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 35
                new ReqList() {
                    Name = "Professional Teachers",
                    Name2 = "Teacher",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 36
                new ReqList() {
                    Name = "Respiratory Therapy",
                    Name2 = "Respiratory Therapist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00" }

                },


                // 37
                new ReqList() {
                    Name = "Sanitary Engineering",
                    Name2 = "Sanitary Engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 38
                new ReqList() {
                    Name = "Social Workers",
                    Name2 = "Social Worker",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 39
                new ReqList() {
                    Name = "Veterinary Medicine",
                    Name2 = "Veterinarian",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned/removal" }

                },


                // 40
                new ReqList() {
                    Name = "Physical Therapy",
                    Name2 = "Physical Therapist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 41
                new ReqList() {
                    Name = "Radiologic Technology",
                    Name2 = "Radiologic Technologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - removal / conditioned" }

                },


                // 42
                new ReqList() {
                    Name = "Dental Hygiene",
                    Name2 = "Dental Hygienist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P1,000.00 - written & practical" }

                },


                // 43
                new ReqList() {
                    Name = "Dental Technology",
                    Name2 = "Dental Technologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P1,000.00 - written & practical" }

                },


                // 44
                new ReqList() {
                    Name = "Certified Plant Mechanic",
                    Name2 = "Certified Plant Mechanic",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P600.00" }

                },


                // 45
                new ReqList() {
                    Name = "Chemical Technician",
                    Name2 = "Chemical Technician",
                    Payment = new string[]{
                        " " }

                },


                // 46
                new ReqList() {
                    Name = "Electronics Technicians",
                    Name2 = "Electronics Technician",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - conditioned/removal" }

                },


                // 47
                new ReqList() {
                    Name = "Ocular Pharmacology",
                    Name2 = "Ocular Pharmacology",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P1,500.00" }

                },


                // 48
                new ReqList() {
                    Name = "Psycometrician",
                    Name2 = "Psycometrician",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 49
                new ReqList() {
                    Name = "Real Estate Broker",
                    Name2 = "Real Estate Broker",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 50
                new ReqList() {
                    Name = "Real Estate Appraiser",
                    Name2 = "Real Estate Appraiser",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 51
                new ReqList() {
                    Name = "Real Estate Consultant",
                    Name2 = "Real Estate Consultant",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete" }

                },


                // 52
                new ReqList() {
                    Name = "Registered Electrical Engineer",
                    Name2 = "Registered Electrical Engineer",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P900.00 - complete",
                        "P450.00 - removal / conditioned" }

                },


                // 53
                new ReqList() {
                    Name = "Registered Master Electrician",
                    Name2 = "Registered Master Electrician",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P600.00 - complete" }

                },


                // 54
                new ReqList() {
                    Name = "X-ray Technology",
                    Name2 = "X-ray Technologist",
                    Payment = new string[]{
                        "The fees for examination are as follows:",
                        "P600.00 - complete" }

                },

        };

        /// <summary>
        /// Three entries, indexed 0 to 2 in the order written, that set only Name2, to
        /// Registration, Renewal and Certification. Name, Req, Proc and Payment stay null in all
        /// three. Code that handles these alongside reqList entries must not assume any field but
        /// Name2 is filled. Reading Name for a label, or Payment.Length for a fee list, would give
        /// null or throw a NullReferenceException for these entries. Adding a field to one of these
        /// initializers affects only that entry, because each new ReqList() builds a separate
        /// object.
        /// </summary>
        public static ReqList[] otherList = {
            new ReqList() { Name2 = "Registration" },
            new ReqList() { Name2 = "Renewal" },
            new ReqList() { Name2 = "Certification" }
        };
        /// <summary>
        /// A mutable public static string that starts out holding the same text as its name. Any
        /// assignment replaces it for every reader in the app, because there is one copy per app
        /// domain and not one per instance.
        /// </summary>
        public static string qwerty = "qwerty";
        /// <summary>
        /// Has no initializer, so it stays null until some code assigns an array to it. Reading
        /// Names.Length or indexing it before then throws a NullReferenceException. Assigning a new
        /// array swaps the reference for every reader at once, while changing one element changes
        /// it in place for all code holding that same array.
        /// </summary>
        public static string[] Names;
        /// <summary>
        /// Like Names, this starts null and keeps whatever array was last assigned to it, shared
        /// across the whole app. Callers must check for null before enumerating it, and a later
        /// assignment silently replaces what earlier code stored.
        /// </summary>
        public static string[] possibleDestinations;

    }
}
