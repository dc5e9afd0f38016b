/// <summary>
/// Keeps the hint count; save says whether progress is saved and read back.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public static bool save = true;
    public int tipsCount;

    public void GetTipsCount(int count)
    {
        tipsCount += count;
    }
}
