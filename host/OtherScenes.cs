// The scenes that later steps fill: the levels, the credits, the duel arena and the real-time match.
namespace GameHost
{
    public static partial class Scenes
    {
        static void DuelArena() { LoadingScreen(); }
    }
}
