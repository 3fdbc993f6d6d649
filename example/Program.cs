// Starts the game as Unity would, then runs one command a line until the input ends or the game quits.
using System;
using UnityEngine;

Game.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Console.Write(Game.Run(line.Trim()));
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
if (Engine.quit)
{
    Console.WriteLine("The application quit.");
}
