namespace App5
{
    /// <summary>
    /// A job category (an employee type) that the job pages list.
    /// </summary>
    public class Contact_Category
    {
        public int Emp_Type_ID { get; set; }
        public string Emp_Type { get; set; }
    }
}
