/// <summary>
/// Names game scenes with explicit values 0 to 7, plus two play modes.
/// </summary>
public enum SceneName
{
    MainMenu = 0,
    LoadingGame = 1,
    Stage1 = 2,
    Stage2 = 3,
    Stage3 = 4,
    Stage4 = 5,
    Stage5 = 6,
    GameOver = 7,
}
public enum Mode
{
    Classic,
    Challenge
}
