/*
 * Shows one product's text and contact fields on a page. It wires three tappable controls to open
 * the product file link, the phone dialer and the mail client through URIs.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using App5.Modele;

using Xamarin.Forms;

namespace App5
{
	public partial class OpisProduktu : ContentPage
	{
		/// <summary>
		/// Kept so that the tap handlers can read the product after the constructor returns.
		/// </summary>
		Produkt p;

		public OpisProduktu(Produkt p)
		{

			InitializeComponent ();

			this.p = p;

			Title = "Opis";


			nazwa.Text = p.name;
			short_desc.Text = p.short_desc;
			opis.Text = p.description;
			nazwisko.Text = p.contact_person;
			numer.Text = p.contact_phone;
			mail.Text = p.contact_mail;
				// Each tap recognizer is attached to its own control, so each control opens a
				// different URI.
				var cos = new TapGestureRecognizer ();
				cos.Tapped += link;
				przycisk.GestureRecognizers.Add (cos);
            var cos2 = new TapGestureRecognizer();
            cos2.Tapped += zadzwon;
                przyciskTelefon.GestureRecognizers.Add (cos2);
            var cos3 = new TapGestureRecognizer();
            cos3.Tapped += wyslijEmail;
                przyciskMail.GestureRecognizers.Add(cos3);
		}

		void link(object sender, EventArgs args){
			
            // Substring(1) drops the first character of file before appending it to App.ADRES. For
            // example, "/a.pdf" becomes ADRES + "a.pdf". The file value therefore needs at least
            // one character.
            Device.OpenUri(new Uri(App.ADRES + p.file.Substring(1)));
		}

		void zadzwon(object sender, EventArgs args)
		{
			// The tel: and mailto: schemes below hand the value to whatever the platform registers
			// for calls and mail.
			Device.OpenUri(new Uri("tel:" + p.contact_phone));
		}

		void wyslijEmail(object sender, EventArgs args)
		{
			Device.OpenUri(new Uri("mailto:" + p.contact_mail));
		}
	}
}
