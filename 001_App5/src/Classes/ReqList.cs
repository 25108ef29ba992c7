/*
 * Plain mutable record: two name strings and three string-array fields, initially null.
 */
namespace App5.Classes
{
    public class ReqList
    {
        public string Name;
        public string Name2;
        public string[][] Req;
        public string[] Proc;
        public string[] Payment;
    }
}
