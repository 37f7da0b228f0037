/// <summary>
/// The hints left in each mode, kept for as long as the game runs. mode: 0 original, 1 genius, 2 easy.
/// </summary>
public class HintManager
{
    public static readonly HintManager Instance = new HintManager();

    // btn_hint holds one button per count, 0 to 5.
    int[] hints = { 5, 5, 5 };

    public int getHint(int mode)
    {
        return hints[mode];
    }

    public void UseHint(int mode)
    {
        hints[mode]--;
    }
}
