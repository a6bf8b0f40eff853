// Test helper: runs the game as the Player does, on a fresh server, and reads what the commands print.
using System.IO;
using Player;
using PlayFab;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Run
    {
        readonly StringWriter output = new StringWriter();
        readonly Commands commands;

        public Run(string device = "test-device-1", bool freshServer = true)
        {
            if (freshServer)
            {
                PlayFabServer.Reset();
            }
            Game.Start(new Options { Device = device });
            commands = new Commands(output);
        }

        // Runs the commands, one a line, and gives what they printed.
        public string Do(params string[] lines)
        {
            output.GetStringBuilder().Clear();
            foreach (string line in lines)
            {
                commands.Run(line);
            }
            return output.ToString();
        }
    }
}
