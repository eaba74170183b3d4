/// <summary>
/// Plain data holder for one user's name, score, rank and id, with no behaviour.
/// </summary>
public class UserData
{
    public string name;
    public int score;
    public int rank;
    public string id;
}
