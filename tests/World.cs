/*
 * Builds a fresh game world for each test. It resets the engine, deletes the saved KM1 file,
 * clears three singletons by reflection, sends console output to a buffer, starts the scenes and
 * lets three seconds pass. Tests then drive the game with text commands and read the buffer.
 * Parallel runs are turned off for the assembly because the engine fields and the console are
 * static and shared.
 */
using System;
using System.IO;
using System.Reflection;
using RENTALIO;
using RENTALIO.Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENTALIO.Tests
{
    // The game as the player starts it, in a fresh world each time; commands as the player takes them; what the stand-ins print.
    public abstract class World
    {
        /// <summary>
        /// Paths given to Find start with these prefixes, and G is the game screen under the same
        /// camera.
        /// </summary>
        protected const string UI = "UIRoot/Camera/";
        protected const string G = "UIRoot/Camera/GameUI/";
        protected StringWriter m_out = new StringWriter();

        static World()
        {
            // Runs once per process, so each test process gets its own temp data folder, named
            // with its process id.
            Engine.s_dataPath = Path.Combine(Path.GetTempPath(), "rentalio-tests-" + Environment.ProcessId);
        }

        protected World()
        {
            Engine.Reset();
            File.Delete(Path.Combine(Application.persistentDataPath, "km1.bin"));
            SetStatic(typeof(UIControl), "instance", null);
            SetStatic(typeof(KM1Data), "instance", null);
            SetStatic(typeof(DontDestroyOnLoad), "m_instance", null);
            // From here on, all console output lands in m_out, which is what Printed reads.
            Console.SetOut(m_out);
            Scenes.Start();
            Play("wait 3");
        }

        protected static void SetStatic(Type r_type, string r_field, object r_value)
        {
            // These flags find only non-public static fields, and a wrong name makes GetField
            // return null so SetValue throws.
            r_type.GetField(r_field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, r_value);
        }

        protected void Play(params string[] r_commands)
        {
            foreach (string command in r_commands)
            {
                // Each command is echoed with a leading "> " before it runs, so the output shows
                // which command caused it. Splitting on spaces turns "wait 6" into two words.
                m_out.WriteLine("> " + command);
                Program.Play(command.Split(' '));
            }
        }

        protected static GameObject Find(string r_path)
        {
            return Program.Find(r_path);
        }

        protected static string Label(string r_path)
        {
            // Takes the first UILabel on the object or any of its children, so a button's text can
            // be read as well.
            return Find(r_path).GetComponentInChildren<UILabel>().text;
        }

        protected static Car TheCar()
        {
            // FindObjectOfType returns a single active Car, or null when there is none.
            return UnityEngine.Object.FindObjectOfType<Car>();
        }

        // What the stand-ins printed since the last call.
        protected string Printed()
        {
            // Reading and then clearing means each call returns only the output since the previous
            // call, and the first call also returns the constructor's startup output.
            string s = m_out.ToString();
            m_out.GetStringBuilder().Clear();
            return s;
        }
    }
}
