/// <summary>
/// One part of a level: a number of rows of opponents or of stars.
/// </summary>
[System.Serializable]
public class Sekcja
{
	public enum Rodzaj { Przeciwnicy, Gwiazdki }

	public int Liczba;
	public Rodzaj rodzaj;
}
