// The start: reads the player's commands from standard input, one a line.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        var session = new Session();
        string line;
        while (!session.Quit && (line = Console.ReadLine()) != null)
        {
            string shown = session.Run(line);
            if (shown.Length > 0) Console.WriteLine(shown);
        }
        return 0;
    }
}
