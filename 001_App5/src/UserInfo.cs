namespace App5
{
    /// <summary>
    /// The employee who records jobs on this device.
    /// </summary>
    public class UserInfo
    {
        public int Emp_Id { get; set; }
    }
}
