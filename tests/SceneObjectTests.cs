using UnityEngine;
using Xunit;

namespace RENTALIO.Tests
{
    public class SceneObjectTests : Driving
    {
        [Fact]
        public void ASlowBumpSoundsLightAndAHardHitStallsTheEngine()
        {
            Enter("KM2", 0);
            Creep(0.15f);
            TheCar().transform.position = new Vector3(0, 0, 18);
            // Discards everything printed so far, so the checks below see only output from the
            // slow bump.
            Printed();
            Play("wait 6");
            string printed = Printed();
            Assert.Contains("sound: play ObstacleLight", printed);
            Assert.DoesNotContain("CarEngineShutDown", printed);

            // Back at z 13 with the throttle fully down, the car reaches the obstacle again, this
            // time at speed.
            TheCar().transform.position = new Vector3(0, 0, 13);
            Pedal("Throttle", 1);
            Play("wait 4");
            printed = Printed();
            Assert.Contains("sound: play ObstacleHeavy", printed);
            Assert.Contains("sound: play CarEngineShutDown", printed);
            // After the stall the car is still short of z 22.3 rather than past the obstacle.
            Assert.True(CarAt().z < 22.3f);
        }

        [Fact]
        public void APromptShowsOnceHidesAfterSixteenSecondsAndReArmsAfterLeaving()
        {
            Enter("KM2", 0);
            UILabel prompt = Find(G + "Prompt").GetComponent<UILabel>();
            // Clears the startup output so the count of Prompt sounds below covers only this one
            // entry.
            Printed();
            TheCar().transform.position = new Vector3(0, 0, 8);
            Play("wait 0.1");
            Assert.True(prompt.gameObject.activeSelf);
            Assert.Equal("前方进入考试区域，请减速慢行", prompt.text);
            Play("wait 15.5");
            // Splitting on the sound line and subtracting one counts its occurrences, so exactly
            // one sound plays over 15.6 seconds spent inside the zone.
            Assert.Equal(1, Printed().Split("sound: play Prompt").Length - 1);
            // By 16.6 seconds the label has been hidden, after it was still checked as shown at
            // 0.1.
            Play("wait 1");
            Assert.False(prompt.gameObject.activeSelf);

            // Leaving for the origin and waiting 3.5 seconds re-arms the zone, so re-entering
            // shows the prompt and plays the sound again.
            TheCar().transform.position = Vector3.zero;
            Play("wait 3.5");
            TheCar().transform.position = new Vector3(0, 0, 8);
            Play("wait 0.1");
            Assert.True(prompt.gameObject.activeSelf);
            Assert.Contains("sound: play Prompt", Printed());
        }

        [Fact]
        public void AStopZoneWaitsUntilTheCarHasStoodStill()
        {
            Enter("KM3", 0);
            UILabel prompt = Find(G + "Prompt").GetComponent<UILabel>();
            TheCar().transform.position = new Vector3(0, 0, 7);
            // With a speed of 1 along z, no prompt has appeared after 1.5 seconds, but one has
            // appeared by 4.5 seconds.
            TheCar().GetRigidBody().velocity = new Vector3(0, 0, 1);
            Play("wait 1.5");
            Assert.False(prompt.gameObject.activeSelf);
            Play("wait 3");
            Assert.True(prompt.gameObject.activeSelf);
            Assert.Equal("请在停车区域停稳", prompt.text);
        }
    }
}
