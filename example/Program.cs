using System;
using System.Linq;

/// <summary>
/// dotnet run --project example -- SCENE [ACTION...]: loads the scene (build index or name), plays the
/// actions and prints the frame.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: SCENE [click NAME | hold NAME SECONDS | drag NAME X Y | tap X Y | key KEY | wait SECONDS | anim NAME]...");
            return 1;
        }
        Host.Start(args[0]);
        Host.Play(args.Skip(1).ToArray());
        Console.Write(Host.Frame());
        return 0;
    }
}
