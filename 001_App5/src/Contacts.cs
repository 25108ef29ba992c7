/*
 * SQLite row model for a job: an integer primary key, the category and employee ids, then twelve
 * numbered slots, each with a value, a type string and an upload flag. JobProcessPage reaches the
 * slots by name through reflection, so the Label, _Type and _Upload properties must keep the same
 * numbering pattern.
 */
using SQLite;

namespace App5
{
    /// <summary>
    /// One job: its category, the employee, up to twelve label values with their types, and
    /// whether each value has reached the server.
    /// </summary>
    public class Contacts
    {
        /// <summary>
        /// Not auto-incremented, so callers set the id; saving again with the same id replaces the
        /// row through InsertOrReplace.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }
        public int Category_Id { get; set; }
        public int Emp_ID { get; set; }
        public string Label1 { get; set; }
        public string Label2 { get; set; }
        public string Label3 { get; set; }
        public string Label4 { get; set; }
        public string Label5 { get; set; }
        public string Label6 { get; set; }
        public string Label7 { get; set; }
        public string Label8 { get; set; }
        public string Label9 { get; set; }
        public string Label10 { get; set; }
        public string Label11 { get; set; }
        public string Label12 { get; set; }
        public string Label1_Type { get; set; }
        public string Label2_Type { get; set; }
        public string Label3_Type { get; set; }
        public string Label4_Type { get; set; }
        public string Label5_Type { get; set; }
        public string Label6_Type { get; set; }
        public string Label7_Type { get; set; }
        public string Label8_Type { get; set; }
        public string Label9_Type { get; set; }
        public string Label10_Type { get; set; }
        public string Label11_Type { get; set; }
        public string Label12_Type { get; set; }
        /// <summary>
        /// False marks the matching label's value as changed since it was last sent; editing a
        /// label in JobProcessPage clears its flag.
        /// </summary>
        public bool Label1_Upload { get; set; }
        public bool Label2_Upload { get; set; }
        public bool Label3_Upload { get; set; }
        public bool Label4_Upload { get; set; }
        public bool Label5_Upload { get; set; }
        public bool Label6_Upload { get; set; }
        public bool Label7_Upload { get; set; }
        public bool Label8_Upload { get; set; }
        public bool Label9_Upload { get; set; }
        public bool Label10_Upload { get; set; }
        public bool Label11_Upload { get; set; }
        public bool Label12_Upload { get; set; }
    }
}
