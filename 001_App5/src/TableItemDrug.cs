/*
 * Carries five strings describing one drug entry, copied as given by the constructor into public
 * fields that any caller can read or overwrite.
 */
namespace App5
{
    public class TableItemDrug
    {
        public string varName;
        public string varTime;
        public string varidDrug;
        public string varEndDate;
        public string varcase_Dgdate;

        /// <summary>
        /// Nothing is checked, so null or empty values are kept as passed.
        /// </summary>
        public TableItemDrug(string varName, string varTime, string varidDrug, string varEndDate, string varcase_Dgdate)
        {
            this.varName = varName;
            this.varTime = varTime;
            this.varidDrug = varidDrug;
            this.varEndDate = varEndDate;
            this.varcase_Dgdate = varcase_Dgdate;
        }
    }
}
