/*
 * Plain data holders: Punkt carries a scored entry with a description and a creation string, and
 * Wynik wraps a single score.
 */
namespace App5
{
	public class Punkt
	{

		public int id { get; set; }
		public int score { get; set; }
		public string description { get; set; }
		public string created { get; set; }

		public Punkt()
		{
		}
	}

	class Wynik
	{
		public int score { get; set; }

		public Wynik (int wartosc) {
			score = wartosc;
		}

		public Wynik () { }
	}
}
