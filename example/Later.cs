public static partial class Scenes
{
    private static void Stage2Scene() { }
    private static void Stage3Scene() { }
    private static void Stage4Scene() { }
    private static void Stage5Scene() { }
}
