/*
 * Starts the game, then runs each input line until input ends.
 */
using System;

Commands.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    Commands.Run(line);
}
