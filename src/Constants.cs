public class Constants
{
    public enum GenerationType { Translation, Scale }

    // The names are the scenes' names, loaded with SceneToLoad.ToString().
    public enum Scenes { Menu, Game }

    // None leaves the menu state as it is; the others name CameraMenu's views.
    public enum MenuState { None, MainMenu, Shop, Board, Player, Bonus }
}
