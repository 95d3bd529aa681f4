// The dozer's start: builds the scene, sends Unity's Start, then takes the operator's controls from
// standard input, one a line, and prints the state after each run of frames.
using System;

var scene = new DozerScene();
scene.Start();
string line;
// ReadLine gives null at the end of input, which ends the loop.
while ((line = Console.ReadLine()) != null)
{
    var output = scene.Control(line);
    if (output == null)
        Console.WriteLine("not understood, skipped: " + line);
    else if (output.Length > 0)
        Console.WriteLine(output);
}
