using System;
using System.IO;

/// <summary>
/// The start: dotnet run --project example [commands-file]. Commands come from the file, else from
/// standard input, one a line; saved values live in progress.json in the working folder.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        Host.Start(Path.Combine(Environment.CurrentDirectory, "progress.json"));
        using (TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
            Host.Run(input);
        UnityEngine.Engine.Quit();
    }
}
