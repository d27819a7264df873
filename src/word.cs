/// <summary>
/// Plain data holder pairing a word's text with a detail string.
/// </summary>
public class word {
    public string wordStr;
    public string detail;
}
