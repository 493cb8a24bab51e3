// Runs the game the way the engine would, and answers the host's commands:
//   tap <Type>.<Method> [int]   calls that public method on the active component of that type, with the int as its
//                              argument; for a method without one, the int picks which active component (0 first)
//   touch <x> <y> | move <x> <y> | release   one finger on the screen, in screen pixels
//   key escape                 the back key
//   wait <seconds>             runs frames at 60 a second
//   show                       the current menu, the level, the ball, the run's figures and the screen's texts
//   quit                       ends
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example
{
    public class GameHost
    {
        public bool Quit { get; private set; }

        /// <summary>Registers the two scenes, starts the GIF upload service and runs until the home screen is open.</summary>
        public void Boot()
        {
            // Both the default culture for new threads and the current thread's culture are set
            // invariant, so numbers in commands and output use '.' on any machine.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            UnityHost.Reset();
            foreach (DataTypes.Leaderboards board in Data.Leaderboards) // the time boards rank the smallest first, as set in the Play console
                if (board.id.StartsWith("DailyChallenge") || board.id.StartsWith("Community_Time_")) GooglePlayManager.Instance.smallerIsBetter.Add(board.idGooglePlay);
            WWW.baseAddress = GifUploadService.Start(Path.Combine(Application.persistentDataPath, "uploads"));
            UnityHost.RegisterScene((int)Scenes.PreGameLoader, Scene.BuildLoader);
            UnityHost.RegisterScene((int)Scenes.RunScene, Scene.BuildRun);
            UnityHost.LoadScene((int)Scenes.PreGameLoader);
            // Stepping is capped at 600 frames. If the home screen never opens, Boot returns
            // anyway and raises no error.
            for (int frame = 0; frame < 600 && !HomeOpen(); frame++) UnityHost.Step();
        }

        /// <summary>
        /// This is true only once the home menu is current and its transition has finished, so
        /// commands start on a settled screen.
        /// </summary>
        static bool HomeOpen() => MonoSingleton<UIScreenManager>.IsInstantiated && UIScreenManager.CurrentMenu == UIMenus.Home && !UIScreenManager.Transitioning;

        public string Execute(string line)
        {
            // A null separator array splits on any whitespace, and empty entries are dropped, so a
            // blank line yields no words.
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            try
            {
                switch (words[0])
                {
                    // A missing target throws IndexOutOfRange, and a bad or too-large int throws
                    // Format or Overflow; the filter below turns each of these into "bad command".
                    case "tap": return Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : null);
                    // Each input command is followed by one frame step, so its effect is processed
                    // before the next command is read.
                    case "touch": UnityHost.Touch(F(words[1]), F(words[2])); UnityHost.Step(); return "";
                    case "move": UnityHost.Move(F(words[1]), F(words[2])); UnityHost.Step(); return "";
                    case "release": UnityHost.Release(); UnityHost.Step(); return "";
                    case "key":
                        if (words[1] != "escape") return "unknown key " + words[1];
                        UnityHost.PressKey(KeyCode.Escape); UnityHost.Step(); return "";
                    case "wait": UnityHost.Run(F(words[1])); return "";
                    case "show": return Show();
                    case "quit": Quit = true; return "";
                    default: return "unknown command " + words[0];
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
            {
                return "bad command: " + line;
            }
            finally
            {
                // finally runs on every exit, including returns and exceptions, so a quit
                // requested by the game always ends the loop.
                if (UnityHost.QuitRequested) Quit = true;
            }
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        string Tap(string target, int? arg)
        {
            // The target is split at its last dot: "Menu.Open" gives type "Menu" and method
            // "Open".
            int dot = target.LastIndexOf('.');
            if (dot < 0) throw new FormatException("no dot in " + target);
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            // The type is matched by short Name within the assembly that contains LevelCommon, and
            // the first match wins.
            Type type = typeof(LevelCommon).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
            if (type == null) return "no type " + typeName;
            // With an int argument, both a single-int overload and a parameterless method can
            // match, and whichever GetMethods lists first is chosen. Without an argument, only
            // parameterless methods match.
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == methodName
                && m.GetParameters().Length == (arg.HasValue && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(int) ? 1 : 0));
            if (method == null) return "no method " + target;
            List<Component> active = ActiveComponents(type);
            // The int selects a component only for a parameterless method. For example, "tap X.Go
            // 2" on a parameterless Go targets the third active X.
            int pick = method.GetParameters().Length == 0 && arg.HasValue ? arg.Value : 0;
            if (pick < 0 || pick >= active.Count) return "no active " + typeName;
            // A Button on the same object that is not interactable blocks the call, as a real tap
            // would be blocked.
            if (active[pick].GetComponent<UnityEngine.UI.Button>() is UnityEngine.UI.Button button && !button.interactable) return "not interactable " + typeName;
            // arg.Value is safe to read here because a one-parameter method is matched only when
            // an argument was given.
            method.Invoke(active[pick], method.GetParameters().Length == 1 ? new object[] { arg.Value } : null);
            UnityHost.Step();
            return "";
        }

        /// <summary>Active components of the type, those under the current screen first, in scene order.</summary>
        static List<Component> ActiveComponents(Type type)
        {
            // A component counts when its object is active in the hierarchy and, if it is a
            // Behaviour, when it is enabled. Other components count whenever their object is
            // active.
            var all = UnityHost.SceneRoots.SelectMany(r => r.GetComponentsInChildren<Component>()).Where(c => type.IsInstanceOfType(c)
                && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)).ToList();
            Transform screen = MonoSingleton<UIScreenManager>.IsInstantiated && UIScreenManager.GetMenu(UIScreenManager.CurrentMenu) != null
                ? UIScreenManager.CurrentScreen.transform : null;
            // OrderBy is stable, so each group keeps scene order while components under the
            // current screen come first.
            return all.OrderBy(c => screen != null && IsUnder(c.transform, screen) ? 0 : 1).ToList();
        }

        static bool IsUnder(Transform t, Transform root)
        {
            // The walk includes t itself, so the screen root counts as being under itself.
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        public string Show()
        {
            var s = new StringBuilder();
            bool ui = MonoSingleton<UIScreenManager>.IsInstantiated;
            s.AppendLine("menu: " + (ui ? UIScreenManager.CurrentMenuName : "loading"));
            LevelCommon level = LevelCommon.CurrentLevel;
            if (level == null) s.AppendLine("level: none");
            else
            {
                // The level number is shown one-based.
                s.AppendLine("level: " + level.GameType + " \"" + level.LevelName + "\" " + (level.LevelNum + 1));
                Ball ball = level.GetComponentInChildren<Ball>();
                if (ball != null && Camera.main != null)
                {
                    Vector3 c = Camera.main.transform.position;
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera: world {0:0.00} {1:0.00} size {2:0.00}", c.x, c.y, Camera.main.orthographicSize));
                    // The ball's screen position is rounded to whole pixels, in the same units the
                    // touch and move commands take.
                    Vector3 p = ball.transform.position, sp = Camera.main.WorldToScreenPoint(p);
                    s.AppendLine(string.Format(CultureInfo.InvariantCulture, "ball: world {0:0.00} {1:0.00} screen {2:0} {3:0} velocity {4:0.00} {5:0.00}",
                        p.x, p.y, sp.x, sp.y, ball.ballRigidBody.velocity.x, ball.ballRigidBody.velocity.y));
                }
                s.AppendLine(string.Format(CultureInfo.InvariantCulture, "distance: {0:0.00} time: {1:0.00} bounces: {2} coins: {3} deaths: {4}",
                    ScoreManager.CurrentDistance, ScoreManager.CurrentTime, ScoreManager.CurrentBounces, ScoreManager.CurrentCoins, level.GetDeaths()));
            }
            // Only enabled, non-empty texts under the current screen are listed. Newlines become "
            // / " so each text stays on one line.
            if (ui && UIScreenManager.GetMenu(UIScreenManager.CurrentMenu) != null)
                foreach (TMPro.TextMeshProUGUI text in UIScreenManager.CurrentScreen.GetComponentsInChildren<TMPro.TextMeshProUGUI>())
                    if (text.enabled && text.text.Length > 0) s.AppendLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
            return s.ToString().TrimEnd();
        }
    }
}
