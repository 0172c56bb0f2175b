/*
 * Uses the same wiring as KM2UI: each ButtonEnterScene child reports to one handler. The handler
 * ignores an empty scene name or a negative index; otherwise it stores the index in
 * Scene.mCarPosIndex and has LoadingUI load the scene.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
    public class KM3UI : UI
    {
        public override void OnInit(Camera _camera)
        {
            base.OnInit(_camera);

            ButtonEnterScene[] buttons = this.transform.GetComponentsInChildren<ButtonEnterScene>();
            foreach (ButtonEnterScene button in buttons)
            {
                button.OnInit(OnButtonEnterScenePressed);
            }
        }
        void OnButtonEnterScenePressed(String r_sceneName, int r_carPosIndex)
        {
            if (r_sceneName.Equals(string.Empty) == false && r_carPosIndex >= 0)
            {
                Scene.mCarPosIndex = (uint)r_carPosIndex;
                LoadingUI ui = UIControl.GetInstance().CreateUI(UIType.LoadingUI) as LoadingUI;
                if (ui)
                {
                    ui.EnterGameScene(r_sceneName);
                }
            }
        }
    }
}
