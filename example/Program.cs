// Starts the game: reads typed input a line at a time until it ends or the game quits.
using System;
using UnityEngine;

var host = new Host();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
    Console.Write(host.Run(line));
