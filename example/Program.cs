using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example [-- SCENE]` loads "menu" (or SCENE) and reads commands
/// from standard input, one a line, answering each on standard output. Log lines are printed as
/// they happen; a line logged again and again is printed once with its count, as a collapsed
/// console shows it.
/// </summary>
public static class Program
{
    static string last;
    static int repeats;

    public static void Main(string[] args)
    {
        Engine.output = Print;
        Host.Start(args.Length > 0 ? args[0] : "menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string answer = Host.Run(line);
            Flush();
            if (answer.Length > 0) Console.WriteLine(answer);
        }
        Flush();
        if (Engine.quit) Console.WriteLine("quit");
    }

    static void Print(string line)
    {
        if (line == last) { repeats++; return; }
        Flush();
        Console.WriteLine(line);
        last = line;
    }

    static void Flush()
    {
        if (repeats > 0) Console.WriteLine("(" + repeats + " more times)");
        repeats = 0;
        last = null;
    }
}
