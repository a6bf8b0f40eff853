// Test helper: runs the game as the Player does, on a fresh server, and reads what the commands print.
using System.IO;
using System.Linq;
using AssetBundles;
using Player;
using PlayFab;
using UnityEngine;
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

        // The targets' art (a blank placeholder here, so every shot misses) painted in one colour; red is the centre zone.
        public static Texture2D PaintTargets(Color paint)
        {
            string error;
            Texture2D mask = AssetBundleManager.GetLoadedAssetBundle("targets", out error).m_AssetBundle.LoadAsset<Texture2D>("target01_mask");
            mask.SetPixels(Enumerable.Repeat(paint, mask.width * mask.height).ToArray());
            return mask;
        }

        // Turns the player's view to (u, v) of the current target's face.
        public static void Aim(float u = 0.5f, float v = 0.5f)
        {
            LookAtMouse.instance.transform.LookAt(LevelManager.Instance.currentTarget.transform.Find("hitPoint").TransformPoint(new Vector3(u - 0.5f, v - 0.5f, -0.5f)));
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
