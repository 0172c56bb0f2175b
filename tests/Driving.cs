using System.Collections.Generic;
using UnityEngine;

namespace RENTALIO.Tests
{
    // The driving screen as a learner works it: pedals, gear stick and ignition, through the player's commands.
    public abstract class Driving : World
    {
        /// <summary>
        /// Only these gears can be passed to Gear. Any other name throws KeyNotFoundException from
        /// the dictionary lookup.
        /// </summary>
        static readonly Dictionary<string, Vector3> GEARS = new Dictionary<string, Vector3>
        {
            { "N", new Vector3(0, 0) }, { "1", new Vector3(-60, 50) }, { "2", new Vector3(-60, -50) }, { "4", new Vector3(0, -50) }, { "5", new Vector3(60, 50) },
        };

        /// <summary>
        /// Clicks the subject tab and then its item. The three-second wait lets the loading screen
        /// give way to the game screen.
        /// </summary>
        protected void Enter(string r_subject, int r_item)
        {
            Play("click " + UI + "StartUI/" + r_subject, "click " + UI + r_subject + "UI/Item" + r_item, "wait 3");
        }

        // A pedal's point set to r_value (0 up, 1 down) and left there.
        protected void Pedal(string r_name, float r_value)
        {
            // This maps r_value onto the pedal's vertical press point: 0 gives -63.2, 0.5 gives
            // -2.0 and 1 gives 59.2.
            float dy = (-0.87f + 0.34f * r_value) * 360 + 250;
            Play("press " + G + r_name + " 0 " + dy, "wait 0.1", "release " + G + r_name);
        }

        protected void Gear(string r_gear)
        {
            // The drag is measured from where the stick is now, so it ends on the target from any
            // starting gear.
            Vector3 d = GEARS[r_gear] - Find(G + "Gear/Collision").transform.localPosition;
            Play("press " + G + "Gear/Collision", "drag " + d.x + " " + d.y, "wait 0.2", "release " + G + "Gear/Collision");
        }

        protected void Ignition()
        {
            // The hold lasts 0.3 seconds. The two-second wait after release gives the start sounds
            // time to play.
            Play("press " + G + "Ignition", "wait 0.3", "release " + G + "Ignition", "wait 2");
        }

        // Engine on in neutral, then first gear with the clutch let up to r_clutch.
        protected void Creep(float r_clutch)
        {
            // The clutch goes fully down before the engine starts and first gear goes in.
            Pedal("Clutch", 1);
            Ignition();
            Gear("1");
            Pedal("Clutch", 0.3f);
            // The car sits at 0.3 clutch for 1.5 seconds before the clutch settles at r_clutch.
            Play("wait 1.5");
            Pedal("Clutch", r_clutch);
        }

        protected static Vector3 CarAt()
        {
            return TheCar().transform.position;
        }
    }
}
