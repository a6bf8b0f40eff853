// The start (stand-in for the Unity player): sets the stand-ins up, loads scene 0, then runs the commands read from standard input.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options = new Options();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--development":
                        options.Development = true;
                        break;
                    case "--device":
                        options.Device = args[++i];
                        break;
                    case "--server":
                        options.ServerFile = args[++i];
                        break;
                    case "--facebook":
                        options.FacebookUser = args[++i];
                        break;
                    default:
                        Console.Error.WriteLine("usage: Player [--development] [--device ID] [--server FILE] [--facebook ID]");
                        return 2;
                }
            }
            Game.Start(options);
            Commands commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null && commands.Run(line))
            {
            }
            Game.Stop();
            return 0;
        }
    }
}
