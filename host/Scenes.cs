// The build list: the scenes the game loads by index or name, each built in its plainest form with
// what its scripts look up or are wired to.
using System;
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        public const int Credits = 31;
        public static readonly string[] Names = BuildNames();

        static string[] BuildNames()
        {
            string[] n = new string[35];
            n[0] = "MAIN_MENU";
            for (int i = 1; i <= 30; i++) n[i] = "LEVEL_" + i;
            n[Credits] = "CREDITS";
            n[32] = "INTRO_SCENE";
            n[33] = "MULTIPLAYER_SELECT";
            n[34] = "REALTIME_MATCH";
            return n;
        }

        public static int IndexOf(string name) { return Array.IndexOf(Names, name); }

        public static void Register()
        {
            Engine.RegisterScene(Names[0], MainMenu);
            for (int i = 1; i <= 30; i++) { int level = i; Engine.RegisterScene(Names[i], () => Level(level)); }
            Engine.RegisterScene(Names[Credits], CreditsScene);
            Engine.RegisterScene(Names[32], Intro);
            Engine.RegisterScene(Names[33], DuelArena);
            Engine.RegisterScene(Names[34], RealTimeMatch);
        }
    }
}
