// The host program: does the engine's part for the game's scripts. It registers the build list,
// starts scene 0 (or the scene named), and reads commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Save data defaults to a game-data folder under the working directory.
            string data = Path.Combine(Directory.GetCurrentDirectory(), "game-data");
            string scene = "0";
            for (int i = 0; i < args.Length; i++)
            {
                // A flag missing its value, such as a trailing --data, falls through to the usage
                // message and exit code 2.
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--signed-out") PlayGamesPlatform.StartSignedOut = true;
                else { Console.Error.WriteLine("usage: host [--data DIR] [--scene INDEX|NAME] [--signed-out]"); return 2; }
            }
            // The scene is checked before Start, so a bad index or unknown name exits with code 2
            // before anything is registered.
            int index = SceneIndex(scene);
            if (index < 0 || index >= Scenes.Names.Length) { Console.Error.WriteLine("no scene " + scene); return 2; }
            Start(data, scene);
            string line;
            // The loop ends when the engine asks to quit, input ends, or a command returns null.
            // Empty replies print nothing.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string reply = Command(line);
                if (reply == null) break;
                if (reply.Length > 0) Console.Write(reply);
            }
            return 0;
        }

        /// <summary>Registers the build list and opens the scene, as the engine does when the game starts.</summary>
        public static void Start(string dataFolder, string scene)
        {
            // The data folder is set before registering and loading, so the scene already sees it
            // when it opens.
            Application.persistentDataPath = dataFolder;
            Scenes.Register();
            Engine.LoadSceneNow(SceneIndex(scene));
        }

        static int SceneIndex(string scene)
        {
            int index;
            // Digits are taken as an index, so "2" is scene 2; anything else is looked up by name.
            return int.TryParse(scene, out index) ? index : Scenes.IndexOf(scene);
        }

        /// <summary>Runs one command; returns what it prints, or null for quit.</summary>
        public static string Command(string line)
        {
            // The line splits into at most two pieces, the command word and the rest. The rest is
            // trimmed, so "tap  PanelWorld1/loadScene#10" gives tap and PanelWorld1/loadScene#10.
            string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            string arg = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "show": return Show();
                case "tap": return Tap(arg);
                case "wait": Engine.Run(Number(arg)); return "";
                case "key":
                    KeyCode key;
                    // The argument is matched against KeyCode names; a match is pressed and one
                    // engine step runs.
                    if (!Enum.TryParse(arg, out key)) return "unknown key: " + arg + "\n";
                    Input.PressKey(key);
                    Engine.Step();
                    return "";
                case "pad": TCKInput.SetPad(Number(arg)); return "";
                case "press":
                    // The press covers one engine step, after which EndFrame runs.
                    TCKInput.Press(arg);
                    Engine.Step();
                    TCKInput.EndFrame();
                    return "";
                case "quit": return null;
                default: return "unknown command: " + w[0] + "\n";
            }
        }

        static float Number(string arg)
        {
            float v;
            // Parsing uses the invariant culture, so "0.5" reads the same in any locale. Text that
            // does not parse gives 0, so a wait with no number runs 0.
            return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        /// <summary>Clicks the active Button or Toggle on the object named (a path A/B, or NAME#k for the k-th).</summary>
        public static string Tap(string target)
        {
            GameObject go = FindActive(target);
            if (go == null) return "no active object " + target + "\n";
            Button b = go.GetComponent<Button>();
            Toggle t = go.GetComponent<Toggle>();
            // A Button takes precedence over a Toggle on the same object, and one engine step
            // follows the press.
            if (b != null) b.Press();
            else if (t != null) t.Press();
            else return target + " is not a button\n";
            Engine.Step();
            return "";
        }

        public static GameObject FindActive(string target)
        {
            GameObject found = null;
            foreach (string part in target.Split('/'))
            {
                // NAME#k picks the k-th match, with k defaulting to 1. A # at position 0 stays in
                // the name, and non-digits after # make int.Parse throw.
                int k = 1, hash = part.LastIndexOf('#');
                string name = hash > 0 ? part.Substring(0, hash) : part;
                if (hash > 0) k = int.Parse(part.Substring(hash + 1));
                // The first part searches all active objects; each later part searches only the
                // active direct children of the last match, so A/B needs B directly under A.
                List<GameObject> among = found == null ? Engine.AllActive()
                    : found.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList();
                // Skip(k - 1) with FirstOrDefault gives null when fewer than k objects match,
                // which ends the search with null.
                found = among.Where(g => g.name == name).Skip(k - 1).FirstOrDefault();
                if (found == null) return null;
            }
            return found;
        }

        /// <summary>The active scene, then each active object, indented, with its UI state.</summary>
        public static string Show()
        {
            var s = new System.Text.StringBuilder();
            UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            s.Append("scene ").Append(scene.buildIndex).Append(' ').Append(scene.name).Append('\n');
            foreach (GameObject go in Engine.AllActive())
            {
                int depth = 0;
                // Indentation is two spaces per ancestor, so a child of a root object is indented
                // two spaces.
                for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
                s.Append(new string(' ', depth * 2)).Append(go.name).Append(State(go)).Append('\n');
            }
            return s.ToString();
        }

        static string State(GameObject go)
        {
            var parts = new List<string>();
            Text text = go.GetComponent<Text>();
            if (text != null) parts.Add(text.enabled ? "\"" + text.text + "\"" : "(text hidden)");
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) parts.Add("<" + image.sprite.name + ">");
            if (image != null && !image.enabled) parts.Add("(image hidden)");
            if (go.GetComponent<Button>() != null) parts.Add("[button]");
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) parts.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) parts.Add(Num(slider.value) + "/" + Num(slider.maxValue));
            // Position is printed for objects with a body or a Player or Enemy tag; a negative x
            // scale adds "facing left".
            if (go.GetComponent<Rigidbody2D>() != null || go.tag == "Player" || go.tag == "Enemy")
                parts.Add("at " + Num(go.transform.position.x) + "," + Num(go.transform.position.y) + (go.transform.localScale.x < 0 ? " facing left" : ""));
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            if (group != null) parts.Add("(alpha " + Num(group.alpha) + ")");
            Animator anim = go.GetComponent<Animator>();
            if (anim != null && anim.currentState != "") parts.Add("(" + anim.currentState + ")");
            return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
        }
        /// <summary>
        /// Values are rounded to two places in the invariant culture: 3.14159 prints as 3.14.
        /// </summary>
        static string Num(float v) { return Math.Round(v, 2).ToString(CultureInfo.InvariantCulture); }
    }
}
