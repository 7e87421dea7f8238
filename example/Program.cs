// The start: does Unity's part for the game's scripts (see Scene) and plays commands read one a line
// from standard input, until input ends or the game quits.
using System;
using System.Text;
using UnityEngine;

Console.OutputEncoding = Encoding.UTF8;
Scene scene = new Scene();
Console.WriteLine("bubble text: " + scene.bubbleText.text);
Console.WriteLine(Scene.Usage);
Console.WriteLine(scene.State());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    scene.Run(line);
}
