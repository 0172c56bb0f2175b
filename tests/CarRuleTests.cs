using UnityEngine;
using Xunit;

namespace RENTALIO.Tests
{
    public class CarRuleTests : Driving
    {
        [Fact]
        public void InGearTheEngineStartsOnlyWithTheClutchDown()
        {
            Enter("KM2", 1);
            Gear("1");
            Printed();
            Ignition();
            string printed = Printed();
            Assert.Contains("sound: play FireGearNoNull", printed);
            Assert.DoesNotContain("CarEngine (loop)", printed);

            Pedal("Clutch", 1);
            Ignition();
            Assert.Contains("sound: play CarEngine (loop)", Printed());
        }

        [Fact]
        public void LettingTheClutchUpAtRestInGearStalls()
        {
            Enter("KM2", 1);
            Pedal("Clutch", 1);
            Ignition();
            Gear("1");
            Printed();
            Pedal("Clutch", 0);
            Assert.Contains("sound: play CarEngineShutDown", Printed());
            Assert.Equal(20, CarAt().z + 20, 1);
        }

        [Fact]
        public void IdlingInFourthWithoutThrottleShutsDownAfterFiveSeconds()
        {
            Enter("KM2", 1);
            Creep(0);
            Pedal("Throttle", 1);
            Play("wait 3");
            Pedal("Clutch", 1);
            Pedal("Throttle", 0);
            Gear("2");
            Gear("4");
            Printed();
            Pedal("Clutch", 0);
            Play("wait 4.6");
            Assert.DoesNotContain("CarEngineShutDown", Printed());
            Assert.True(TheCar().GetRigidBody().velocity.magnitude > 1.6f);
            Play("wait 0.5");
            Assert.Contains("sound: play CarEngineShutDown", Printed());
        }

        [Fact]
        public void TheHandbrakeHoldsTheCarStill()
        {
            Enter("KM2", 1);
            TheCar().mJoystick.mHandBrake = true;
            Creep(0.2f);
            Pedal("Throttle", 1);
            Play("wait 2");
            Assert.Equal(new Vector3(20, 0, 0), CarAt());
            Assert.Contains("CarEngine", TheCar().GetComponentInChildren<AudioSource>().ToString());
        }

        [Fact]
        public void ASkippedGearAndAShiftWithoutTheClutchWarn()
        {
            Enter("KM2", 1);
            Pedal("Clutch", 1);
            Ignition();
            Gear("1");
            Play("wait 2");
            Printed();
            Gear("4");
            Assert.Contains("sound: play JumpGear", Printed());

            Gear("N");
            Pedal("Clutch", 0);
            Play("wait 2");
            Printed();
            Gear("1");
            Assert.Contains("sound: play GearChangeWhithCluth", Printed());
        }
    }
}
