using System;

// Starts the game as Unity would: registers the scenes, loads MainMenu, and plays from commands read
// one a line from standard input.
Scenes.Register();
Host.Load(SceneName.MainMenu.ToString());
Console.WriteLine(Host.Help);
Console.Write(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    string wrong = Host.Run(line);
    if (wrong != null) Console.WriteLine(wrong);
    Console.Write(Host.Screen());
}
