// The start: loads the start-up objects, then reads commands, one a line, from standard input:
//   click NAME     a pointer click on the topmost active object of that name (or path)
//   wait SECONDS   runs the game clock that long, frame by frame
//   show           prints the active objects in drawing order, with texts, sprites and alphas
//   quit           (or the end of the input) quits the game
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Host.Wait(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (words[0] == "quit")
                {
                    break;
                }
                else if (words[0] == "click" && words.Length == 2)
                {
                    string refused = Host.Click(words[1]);
                    if (refused != null)
                    {
                        Console.WriteLine(refused);
                    }
                }
                else if (words[0] == "wait" && words.Length == 2)
                {
                    Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                }
                else if (words[0] == "show")
                {
                    Host.Show(Console.Out);
                }
                else
                {
                    Console.WriteLine("commands: click NAME, wait SECONDS, show, quit");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        Engine.Quit();
    }
}
