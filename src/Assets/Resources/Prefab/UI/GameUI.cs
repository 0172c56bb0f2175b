/*
 * Builds the driving screen's NGUI layout in code and hands each widget to the RENTALIO.GameUI
 * component by field name through View.Set. The parts are steering wheel, three pedals, a
 * seven-slot gear shifter, ignition and horn buttons, two meters, a prompt label, turn, pause and
 * camera buttons, and a Gravity button. Positions are UI pixels from the root's centre.
 */
using UnityEngine;
using RENTALIO;

namespace Prefab.UI
{
    public static class GameUI
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("GameUI");
            RENTALIO.GameUI ui = root.AddComponent<RENTALIO.GameUI>();

            Steer steer = View.Add<Steer>(root, "Steer", -420, -170);
            View.Set(steer, "mSteerSprite", View.Sprite(steer.gameObject, "Wheel", "CarControl_Steer"));
            View.Set(steer, "mCenter", View.Sprite(steer.gameObject, "Center", "CarControl_SteerCenter"));
            View.Set(ui, "mSteer", steer);

            // 离合、刹车、油门，踏板点在世界高度 -0.87 ~ -0.53 之间移动
            string[] pedals = { "Clutch", "Brake", "Throttle" };
            InputValue[] values = new InputValue[pedals.Length];
            for (int i = 0; i < pedals.Length; i++)
            {
                // Pedals sit side by side at x 220, 340 and 460, all at y -250.
                values[i] = View.Add<InputValue>(root, pedals[i], 220 + i * 120, -250);
                View.Set(values[i], "mInputPoint", View.Sprite(values[i].gameObject, "Point", "CarControl_Pedal"));
            }
            View.Set(ui, "mInputValues", values);

            Gear gear = View.Add<Gear>(root, "Gear", -120, -230);
            View.Set(gear, "mPoint", View.Sprite(gear.gameObject, "Knob", "CarControl_Gear"));
            View.Set(gear, "mPointCollision", View.Sprite(gear.gameObject, "Collision", "CarControl_GearCollision"));
            string[] gearNames = { "N", "1", "2", "3", "4", "5", "R" };
            // R is -1 and N is 0, the signs CarControl reads from gearInput to pick backward drive
            // or no drive.
            int[] gearNums = { 0, 1, 2, 3, 4, 5, -1 };
            float[] gearX = { 0, -60, -60, 0, 0, 60, 60 };
            // The slots form an H around N at (0, 0): 1, 3 and 5 at y 50 and 2, 4 and R at y -50,
            // in columns x -60, 0 and 60.
            float[] gearY = { 0, 50, -50, 50, -50, 50, -50 };
            GearPos[] gearPos = new GearPos[gearNames.Length];
            for (int i = 0; i < gearPos.Length; i++)
                gearPos[i] = View.Set(View.Add<GearPos>(gear.gameObject, gearNames[i], gearX[i], gearY[i]), "mGearNum", gearNums[i]);
            View.Set(gear, "mGearPos", gearPos);
            View.Set(ui, "mGear", gear);

            View.Set(ui, "mFireButton", View.Sprite(root, "Ignition", "CarControl_Fire", 560, -60).gameObject.AddComponent<InputButton>());
            View.Set(ui, "mSpeaderHornButton", View.Sprite(root, "Horn", "CarControl_Horn", -250, -60).gameObject.AddComponent<InputButton>());

            Meter speed = View.Add<Meter>(root, "SpeedMeter", -120, 200);
            View.Set(speed, "mPoint", View.Sprite(speed.gameObject, "Needle", "CarControl_Needle"));
            View.Set(ui, "mMeterSpeed", speed);
            Meter engine = View.Add<Meter>(root, "EngineMeter", 120, 200);
            View.Set(engine, "mPoint", View.Sprite(engine.gameObject, "Needle", "CarControl_Needle"));
            View.Set(ui, "mMeterEngine", engine);

            View.Set(ui, "m_labelPrompt", View.Label(root, "Prompt", "", 0, 100));

            UISprite left = View.Sprite(root, "TurnLeftLight", "CarControl_TurnLeft", -60, 280);
            UISprite right = View.Sprite(root, "TurnRightLight", "CarControl_TurnRight", 60, 280);
            View.Button(root, "TurnLeft", "左转", ui, "OnTurnLeft", -300, 60, left, right);
            View.Button(root, "TurnRight", "右转", ui, "OnTurnRight", -180, 60, left, right);
            View.Button(root, "Return", "暂停", ui, "OnReturn", -580, 320);
            View.Button(root, "Camera", "视角", ui, "OnChangeCamera", 580, 320);
            UIButton gravity = View.Button(root, "Gravity", null, ui, "OnButtonGravity", 580, 200);
            gravity.normalSprite = "CarControl_Joystick";
            // The button passes itself to OnButtonGravity, because EventDelegate.Execute hands
            // each parameter's obj to the method as an argument.
            gravity.onClick[0].parameters = new[] { new EventDelegate.Parameter { obj = gravity } };
            return root;
        }
    }
}
