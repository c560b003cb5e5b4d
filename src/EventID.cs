/// <summary>
/// Ids of the events posted to the game message hub with GameObject.PostEvent.
/// </summary>
public enum                             EventID                         {RoundDone,GameOver};

/// <summary>
/// The values posted with EventID.GameOver; FallTrigger posts a score of -99999.
/// </summary>
public class                            GameOverEventArg
{
    public int                          mScore;
    public bool                         mFlag0;
    public bool                         mFlag1;
    public int                          mValue;
    public bool                         mFlag2;

    public                              GameOverEventArg            (int inScore, bool inFlag0, bool inFlag1, int inValue, bool inFlag2)
    {
        mScore = inScore;
        mFlag0 = inFlag0;
        mFlag1 = inFlag1;
        mValue = inValue;
        mFlag2 = inFlag2;
    }
}
