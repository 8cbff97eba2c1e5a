using System;
using System.IO;

/// <summary>
/// dotnet run --project example [-- --seed N] [--save DIR] [--scene NAME]: runs the game on the commands read from
/// standard input, one a line, until the input ends, `quit`, or the game quits.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int seed = 0;
        string scene = null;
        string save = Path.Combine(Directory.GetCurrentDirectory(), "save");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--seed")
                seed = int.Parse(args[++i]);
            else if (args[i] == "--scene")
                scene = args[++i];
            else if (args[i] == "--save")
                save = Path.GetFullPath(args[++i]);
        }
        TextWriter stdout = Console.Out;
        GameHost host = new GameHost(save, seed, scene);
        stdout.Write(host.Startup);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            stdout.WriteLine("> " + line.Trim());
            stdout.Write(host.Run(line));
        }
        stdout.Flush();
        return 0;
    }
}
