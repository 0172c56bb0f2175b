using RENTALIO;
using UnityEngine;
using Xunit;

namespace RENTALIO.Tests
{
    public class DrivingTests : Driving
    {
        [Fact]
        public void AnExerciseLoadsItsSceneAtItsStartPosition()
        {
            // There is no wait yet, so the loading screen should still be up.
            Play("click " + UI + "StartUI/KM2", "click " + UI + "KM2UI/Item1");
            Assert.True(Find(UI + "LoadingUI").activeSelf);
            Play("wait 3");
            // KM2 item 1 starts the car at (20, 0, 0).
            Assert.Equal(new Vector3(20, 0, 0), CarAt());
            Assert.True(Find(UI + "GameUI").activeSelf);
            Assert.False(Find(UI + "LoadingUI").activeSelf);
            string printed = Printed();
            Assert.Contains("scene: loaded SceneKm2", printed);
            Assert.Contains("mta: TrackCustomBeginKVEvent Count_KeMu2", printed);
        }

        [Fact]
        public void TheControlsFillTheCarsJoystickAndMeters()
        {
            Enter("KM2", 1);
            Pedal("Clutch", 1);
            Pedal("Throttle", 0.5f);
            Gear("1");
            // Pedal values are compared to two decimals.
            Assert.Equal(1, TheCar().mJoystick.mClutch, 2);
            Assert.Equal(0.5f, TheCar().mJoystick.mOil, 2);
            Assert.Equal(1, TheCar().mJoystick.mGear);

            // A finger lifted before its release moves its pedal no more, and takes no other finger's place.
            Play("press " + G + "Clutch 0 59.6", "press " + G + "Throttle", "wait 0.1");
            // This drops the clutch finger straight from the engine's touch list while the clutch
            // is still pressed.
            Engine.s_touches.RemoveAt(0);
            Play("wait 0.1");
            // The clutch keeps the value from its lifted finger, 59.6 here, instead of taking the
            // throttle finger's place.
            Assert.Equal(1, TheCar().mJoystick.mClutch, 2);
            // Every touch is gone before the releases, which still must print no error.
            Engine.s_touches.Clear();
            Play("wait 0.1", "release " + G + "Clutch", "release " + G + "Throttle");
            Assert.DoesNotContain("error", Printed());

            // mFireUp holds only while Ignition is pressed.
            Play("press " + G + "Ignition", "wait 0.1");
            Assert.True(TheCar().mJoystick.mFireUp);
            Play("release " + G + "Ignition", "press " + G + "Horn", "wait 0.5");
            Assert.False(TheCar().mJoystick.mFireUp);
            Assert.True(TheCar().mJoystick.mSound);
            // After the engine has started, the rev needle sits below -10 degrees.
            Assert.True(Find(G + "EngineMeter/Needle").transform.localEulerAngles.z < -10);
        }

        [Fact]
        public void TheWheelTurnsByDragOrTiltAndComesBack()
        {
            Enter("KM2", 1);
            // Dragging left and up from the wheel's right side steers negative.
            Play("press " + G + "Steer/Wheel 90 0", "drag -80 90", "wait 0.2");
            Assert.True(TheCar().mJoystick.mSteer < -0.1f);
            // Within a second of release the wheel returns to exactly 0.
            Play("release " + G + "Steer/Wheel", "wait 1");
            Assert.Equal(0, TheCar().mJoystick.mSteer);
            Play("press " + G + "Steer/Wheel 90 10", "drag 0 -20", "wait 0.1");
            Assert.True(TheCar().mJoystick.mSteer > 0);
            // A fresh press and drag is also undone after release.
            Play("release " + G + "Steer/Wheel", "press " + G + "Steer/Wheel", "drag 0 90", "wait 0.1", "release " + G + "Steer/Wheel", "wait 1");
            Assert.Equal(0, TheCar().mJoystick.mSteer);

            // After the Gravity click, steering follows tilt: a tilt of 0.4 reads as 0.5 steer.
            Play("click " + G + "Gravity", "tilt 0.4", "wait 0.1");
            Assert.Equal("CarControl_Gravity", Find(G + "Gravity").GetComponent<UISprite>().spriteName);
            Assert.Equal(0.5f, TheCar().mJoystick.mSteer, 2);
        }

        [Fact]
        public void TheCarCreepsFasterWithThrottleTurnsAndStopsOnTheBrake()
        {
            Enter("KM2", 1);
            // At 0.15 clutch the car creeps forward along +z.
            Creep(0.15f);
            Play("wait 2");
            float creep = TheCar().GetRigidBody().velocity.magnitude;
            Assert.True(CarAt().z > 1 && creep > 0.3f);
            Assert.True(Find(G + "SpeedMeter/Needle").transform.localEulerAngles.z < -1);

            Pedal("Throttle", 1);
            Play("press " + G + "Steer/Wheel 90 0", "drag -80 90", "wait 2");
            // Full throttle must raise the speed by more than 1 over the creep speed.
            Assert.True(TheCar().GetRigidBody().velocity.magnitude > creep + 1);
            // A left turn takes the heading past 270 degrees and x below the start value of 20.
            Assert.True(TheCar().transform.eulerAngles.y > 270 && CarAt().x < 20);

            Pedal("Throttle", 0);
            Pedal("Brake", 1);
            Play("wait 2");
            // Braking brings the speed to exactly zero within two seconds.
            Assert.Equal(0, TheCar().GetRigidBody().velocity.magnitude);
        }

        [Fact]
        public void IgnitionEngineAndHornSounds()
        {
            Enter("KM2", 1);
            // This discards the output of entering the scene, so only the ignition sounds are
            // checked.
            Printed();
            Ignition();
            string printed = Printed();
            Assert.Contains("sound: play CarFireUp_0", printed);
            Assert.Contains("sound: play FireWithN", printed);
            Assert.Contains("sound: play CarEngine (loop)", printed);

            AudioSource engine = TheCar().GetComponentInChildren<AudioSource>();
            // The idle pitch is read after ignition, with no throttle applied.
            float idle = engine.pitch;
            Pedal("Throttle", 1);
            Play("wait 1.5");
            Assert.True(engine.pitch > idle + 0.1f);
            // Throttle in neutral plays its own sound.
            Assert.Contains("sound: play GainOilWithNullGear", Printed());

            Play("press " + G + "Horn", "wait 0.2");
            Assert.Contains("sound: play SpeakerHorn (loop)", Printed());
            Play("release " + G + "Horn", "wait 0.1");
            Assert.Contains("sound: stop SpeakerHorn", Printed());
        }

        [Fact]
        public void TheCameraGoesBehindAboveThenBackToTheDriver()
        {
            Enter("KM2", 1);
            Transform camera = TheCar().GetComponentInChildren<CarMainCamera>().transform;
            Vector3 driver = camera.localPosition;
            // Three clicks cycle the camera: behind the car, then above it, then back to the
            // driver.
            Play("click " + G + "Camera", "wait 3");
            Assert.True(camera.position.z < CarAt().z - 12 && camera.position.y > 5);
            Play("click " + G + "Camera", "wait 3");
            Assert.True(camera.position.y > 18);
            Play("click " + G + "Camera", "wait 0.1");
            // The driver view returns to its exact local position.
            Assert.Equal(driver, camera.localPosition);
        }

        [Fact]
        public void TurnSignalsBlinkSwitchAndStop()
        {
            Enter("KM2", 1);
            UISprite left = Find(G + "TurnLeftLight").GetComponent<UISprite>();
            UISprite right = Find(G + "TurnRightLight").GetComponent<UISprite>();
            Printed();
            Play("click " + G + "TurnLeft", "wait 0.1");
            // The blinker is dark 0.1 seconds after the click and lit again by 0.6 seconds.
            Assert.False(left.enabled);
            Play("wait 0.5");
            Assert.True(left.enabled);
            Assert.Contains("sound: play TurnLight", Printed());

            Play("click " + G + "TurnRight", "wait 0.1");
            // Switching to the right signal leaves the left light lit.
            Assert.True(left.enabled);
            Assert.False(right.enabled);

            // A second click on the same side stops it. From then on it stays lit and plays no
            // blink sound.
            Play("click " + G + "TurnRight", "wait 0.1");
            Printed();
            Play("wait 1");
            Assert.True(right.enabled);
            Assert.DoesNotContain("TurnLight", Printed());
        }

        [Fact]
        public void PauseJumpsRestartsAndReturnsToTheMenu()
        {
            Enter("KM2", 1);
            Play("click " + G + "Return");
            // The pause sets the time scale to 0.001 rather than 0.
            Assert.Equal(0.001f, Time.timeScale);
            Play("click " + UI + "PauseUIKm2/Pos3", "wait 0.1");
            // Pos3 places the car at (60, 0, 0) and restores the time scale to 1.
            Assert.Equal(new Vector3(60, 0, 0), CarAt());
            Assert.False(Find(UI + "PauseUIKm2").activeSelf);
            Assert.Equal(1, Time.timeScale);

            Pedal("Clutch", 1);
            Ignition();
            Printed();
            // The car is moved off the spot so the check shows that Restart returns it to the Pos3
            // spot.
            TheCar().transform.position = new Vector3(60, 0, 5);
            Play("click " + G + "Return", "click " + UI + "PauseUIKm2/Restart", "wait 0.1");
            Assert.Equal(new Vector3(60, 0, 0), CarAt());
            // Restart also shuts the engine off.
            Assert.Contains("sound: play CarEngineShutDown", Printed());

            Play("click " + G + "Return", "click " + UI + "PauseUIKm2/MainPage", "wait 3");
            Assert.True(Find(UI + "StartUI").activeSelf);
            // Back at the menu, no Car exists.
            Assert.Null(TheCar());
            Assert.Contains("mta: TrackCustomEndKVEvent Count_KeMu2", Printed());
        }
    }
}
