/*
 * Holds one WebServiceChildren1114 instance and sets its Url to a fixed service address every time
 * aa is read.
 */
using App5.WebRefChild;

namespace App5
{
    class CUrl
    {
        WebServiceChildren1114 sss = new WebServiceChildren1114();
        public WebServiceChildren1114 aa
        {
            get
            {
                sss.Url = "http://service.example/WebServiceChildren1114.asmx";
                return sss;

            }
        }

    }
}
