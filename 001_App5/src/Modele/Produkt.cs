/*
 * Maps one product row of the local SQLite "Produkty" table and carries the fields that the
 * product pages display and link to.
 */
using SQLite;
namespace App5.Modele
{
	[Table("Produkty")]
	public class Produkt
	{


        [PrimaryKey]
        int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string file { get; set; }
        public string contact_person { get; set; }
        public string contact_mail { get; set; }
        public string contact_phone{ get; set; }

        public string short_desc { get; set; }

		/// <summary>
		/// Being lowercase, this is a separate method and not an override of ToString, so only
		/// explicit calls use it.
		/// </summary>
		public string toString()
		{
			return name;
		}

		public Produkt () {}

        public Produkt(int id, string short_description, string name, string description, string file, string contact_person,string contact_mail, string contact_phone)
        {
            this.id = id;
            // The short_description parameter is stored in short_desc.
            this.short_desc = short_description;
            this.name = name;
            this.description = description;
            this.file = file;
            this.contact_person =contact_person;
            this.contact_mail = contact_mail;
            this.contact_phone = contact_phone;


        }
       
	}
}
