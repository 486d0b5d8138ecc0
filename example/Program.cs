// Plays the game scene from the words typed on standard input; see README.md.
using System;

GameScene scene = GameScene.Build();
scene.Play("1");
Console.Write(scene.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        scene.Play(word);
    Console.Write(scene.Screen());
}
