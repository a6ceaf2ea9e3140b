// Does Unity's part: loads the game's scene, then plays one frame for each line of standard input.
using System;

Scene scene = Scene.Load();
Console.WriteLine(scene.Status());
string line;
// ReadLine gives null at the end of input, which ends the run.
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(scene.Play(line));
