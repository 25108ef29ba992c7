using System.Collections.Generic;
using ViewModelOperations;

namespace App5
{
    /// <summary>
    /// The job pages' settings and shared state: the employee, the categories and the labels of a
    /// job, the selection, and the upload service's addresses.
    /// </summary>
    public partial class Constants
    {
        public static UserInfo UserInfo = new UserInfo { Emp_Id = 1 };

        public static List<Contact_Category> ContactCategoryList = new List<Contact_Category>
        {
            new Contact_Category { Emp_Type_ID = 1, Emp_Type = "Installation" },
            new Contact_Category { Emp_Type_ID = 2, Emp_Type = "Repair" },
            new Contact_Category { Emp_Type_ID = 3, Emp_Type = "Inspection" }
        };

        public static Contacts LabelsRecord = new Contacts
        {
            Label1 = "Job Id", Label1_Type = "Text",
            Label2 = "Address", Label2_Type = "Text",
            Label3 = "Remarks", Label3_Type = "Text",
            Label4 = "Photos", Label4_Type = "Photo"
        };

        public static int CategoryId;
        public static Contacts Contact_Selected;
        public static List<Contacts> ContactList;

        public static string Url => ServerAddress.Resolve("http://jobs.example/api/");
        public static string WebUrl => ServerAddress.Resolve("http://jobs.example/Uploads/");
    }
}
