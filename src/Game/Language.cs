/// <summary>The languages of the game; each name is its flag sprite and its language file.</summary>
public enum Language
{
    English = 0,
    Vietnamese = 1,
    TQ_GianThe = 2,
    TQ_PhonThe = 3,
    Thai = 4,
    Indo = 5,
    Japanese = 6,
    Korea = 7,
    Hindi = 8
}
