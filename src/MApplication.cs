/// <summary>
/// State shared between the scenes: the level being raced and the menu view to come back to.
/// </summary>
public static class MApplication
{
    public static int CurrentLevel = 1;
    public static Constants.MenuState MenuState;
}
