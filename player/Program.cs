// The player: does the engine's part for RENTALIO on the stand-ins. It builds the first scene, registers the driving scenes,
// runs frames at 30 a second and plays the commands of a file (or typed ones), as README.md lists them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace RENTALIO.Player
{
    public static class Program
    {
        /// <summary>
        /// Maps each pressed object path to the finger id of the touch Press added, so Release can
        /// take that touch off Engine.s_touches; a path holds one id, and a later press of it
        /// replaces the stored one.
        /// </summary>
        static Dictionary<string, int> s_fingers = new Dictionary<string, int>();
        static int s_nextFinger;

        public static void Main(string[] r_args)
        {
            TextReader input = r_args.Length > 0 ? File.OpenText(r_args[0]) : Console.In;
            // Scenes.Start has to run before the first command, so Find and Press have the UI root
            // and its UICamera to work on.
            Scenes.Start();
            string line;
            while (!Engine.s_quit && (line = input.ReadLine()) != null)
            {
                // Everything after # is dropped, e.g. "wait 2 # roll" plays as "wait 2", and a
                // line left empty is skipped.
                string command = line.Split('#')[0].Trim();
                if (command.Length == 0)
                    continue;
                if (r_args.Length > 0)
                    Console.WriteLine("> " + command);
                try
                {
                    Play(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    // Scripts are reached through reflection, such as MethodInfo.Invoke in
                    // EventDelegate, which wraps their exceptions, so the innermost one is
                    // printed. ArgumentException, thrown by Find and Press for bad input, shows
                    // only its message; anything else shows its full trace.
                    while (e.InnerException != null)
                        e = e.InnerException;
                    Console.WriteLine("error: " + (e is ArgumentException ? e.Message : e.ToString()));
                }
            }
        }

        public static void Play(string[] r_words)
        {
            switch (r_words[0])
            {
                case "wait":
                    Wait(float.Parse(r_words[1]));
                    break;
                case "click":
                    Press(r_words[1], 0, 0);
                    Release(r_words[1], true);
                    break;
                case "press":
                    // The offset is used only when both dx and dy are given; "press Steer 40"
                    // presses at the centre.
                    Press(r_words[1], r_words.Length > 3 ? float.Parse(r_words[2]) : 0, r_words.Length > 3 ? float.Parse(r_words[3]) : 0);
                    break;
                case "drag":
                    // Moves the newest touch still down; with no touch down, Last() throws.
                    Touch t = Engine.s_touches.Last();
                    t.position = new Vector2(t.position.x + float.Parse(r_words[1]), t.position.y + float.Parse(r_words[2]));
                    Engine.s_touches[Engine.s_touches.Count - 1] = t;
                    break;
                case "release":
                    Release(r_words[1], false);
                    break;
                case "tilt":
                    Engine.s_acceleration = new Vector3(float.Parse(r_words[1]), 0, 0);
                    break;
                case "show":
                    if (r_words.Length == 1)
                        Console.WriteLine(string.Format("time {0:0.##} s, time scale {1}", Engine.s_time, Time.timeScale));
                    foreach (GameObject go in r_words.Length > 1 ? new[] { Find(r_words[1]) } : Roots())
                        Show(go.transform, "");
                    break;
                case "quit":
                    Engine.s_quit = true;
                    break;
                default:
                    Console.WriteLine("error: unknown command " + r_words[0]);
                    break;
            }
        }

        public static void Wait(float r_seconds)
        {
            // Seconds are rounded to whole frames, e.g. 0.5 s at 30 frames a second runs 15 frames
            // and 0.01 s runs none; a quit set during a frame ends the loop early.
            for (int i = (int)Math.Round(r_seconds / Engine.FRAME_TIME); i > 0 && !Engine.s_quit; i--)
                Engine.RunFrame();
        }

        static GameObject[] Roots()
        {
            return Engine.Objects().Where(go => go.transform.parent == null).ToArray();
        }

        public static GameObject Find(string r_path)
        {
            // Only the first name is split off: "GameUI/Steer/Wheel" finds the first root named
            // GameUI and passes "Steer/Wheel" to Transform.Find.
            string[] parts = r_path.Split('/', 2);
            GameObject root = Roots().FirstOrDefault(go => go.name == parts[0]);
            Transform t = root == null ? null : (parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform);
            if (t == null)
                throw new ArgumentException("no object at " + r_path);
            return t.gameObject;
        }

        // A finger put on the object at r_path, moved by r_dx, r_dy screen pixels, and pressed, as NGUI sends it.
        public static void Press(string r_path, float r_dx, float r_dy)
        {
            // Only shown objects can be pressed. The touch lands at the object's world position
            // put through the UICamera's camera, plus the offset; e.g. an object at the camera's
            // position with offset (10, 0) is touched at (650, 360).
            GameObject go = Find(r_path);
            if (!go.activeInHierarchy)
                throw new ArgumentException(r_path + " is hidden");
            Camera camera = UnityEngine.Object.FindObjectOfType<UICamera>().GetComponent<Camera>();
            Vector3 screen = camera.WorldToScreenPoint(go.transform.position);
            Engine.s_touches.Add(new Touch { fingerId = s_nextFinger, position = new Vector2(screen.x + r_dx, screen.y + r_dy) });
            s_fingers[r_path] = s_nextFinger++;
            // The touch is already in Engine.s_touches when OnPress(true) is sent, so the handler
            // can find it.
            go.SendMessage("OnPress", true);
        }

        public static void Release(string r_path, bool r_click)
        {
            // Unlike Press, this skips the visibility check. The touch is removed only after
            // OnPress(false) and OnClick, so handlers still see it.
            GameObject go = Find(r_path);
            go.SendMessage("OnPress", false);
            if (r_click)
                go.SendMessage("OnClick");
            if (s_fingers.Remove(r_path, out int finger))
                Engine.s_touches.RemoveAll(t => t.fingerId == finger);
        }

        static void Show(Transform r_t, string r_indent)
        {
            // Lists only components whose type overrides ToString, since object's own version
            // would print just the type name.
            IEnumerable<string> parts = r_t.GetComponents<Component>().Where(c => c.GetType().GetMethod("ToString").DeclaringType != typeof(object)).Select(c => c.ToString());
            float z = r_t.localEulerAngles.z;
            Console.WriteLine(r_indent + r_t.name + (r_indent.Length > 0 || r_t.gameObject.activeInHierarchy ? "" : " (hidden)") + (z != 0 ? string.Format(" rotation {0:0.#}", z) : "") + (parts.Any() ? ": " + string.Join("; ", parts) : ""));
            for (int i = 0; i < r_t.childCount; i++)
            {
                if (r_t.GetChild(i).gameObject.activeSelf)
                    Show(r_t.GetChild(i), r_indent + "  ");
            }
        }
    }
}
