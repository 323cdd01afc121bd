// The start: registers the scenes, loads the first one, and runs the typed commands from the file
// named on the command line, else from standard input, until their end or Application.Quit.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene(Scenes.First, true);
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Commands.Execute(line);
        }
    }
}
