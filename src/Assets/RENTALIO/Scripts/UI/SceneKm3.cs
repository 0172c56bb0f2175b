/*
 * Scene variant that adds the game UI, wired to this scene's car and the Km3 pause screen. It
 * updates the UI before the car each frame and brackets the scene's lifetime with the Count_KeMu3
 * analytics events.
 */
using UnityEngine;

namespace RENTALIO
{
        public class SceneKm3 : Scene
        {
            private GameUI mGameUI;

            public override void OnInit()
            {
                // Runs first so that mCar exists before it is handed to the UI.
                base.OnInit();
                UI ui = UIControl.GetInstance().CreateUI(UIType.GameUI);
                if (ui)
                {
                    mGameUI = (GameUI)ui;
                    mGameUI.SetCar(mCar);
                    mGameUI.SetScene(this);
                    mGameUI.SetPauseUIFullPath(UIType.PauseUIKm3);
                }
                MTATimeCompute.TrackCustomBeginKVEvent_Km3();
            }

            public override void OnUpdate()
            {
                if (mGameUI)
                {
                    mGameUI.OnUpdate();
                }
                base.OnUpdate();
            }

            public override void OnRelease()
            {
                MTATimeCompute.TrackCustomEndKVEvent_KM3();
                base.OnRelease();
            }
        }
}
