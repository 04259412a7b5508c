// The start: plays Unity's part for the game, with typed commands for what a player does.
using UnityEngine;

Play.Begin();
Console.WriteLine(Play.Screen());
for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Play.Run(line) ? Play.Screen() : Play.Usage);
}
