/*
 * The game's screens: menu, play, level end, two stores and settings.
 */
namespace DraroVik._Scripts
{
    public enum ScreenType
    {
        MainMenu,
        Gameplay,
        LevelComplete,
        Store1,
        Store2,
        Settings
    }
}
