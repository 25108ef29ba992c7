/*
 * Plain mutable record of text fields; Answer is a jagged string array.
 */
namespace App5.Classes
{
    public class FaqList
    {
        public string Head;
        public string[] Question;
        public string[][] Answer;
        public string Title;
        public string[] Other;
    }

}
