/*
 * Pause screen whose buttons each choose a car position. Choosing one, or restarting at the
 * current index, stores the index in Scene.mCarPosIndex and asks the scene to reset the car. It
 * then hides both pause screens and restores a time scale of 1. Returning to the main page loads
 * Scene_TopUI and then creates StartUI.
 */
using UnityEngine;

namespace RENTALIO
{
    public class PauseUI : UI
    {
        private Car mCar;

        [SerializeField]
        private ButtonSetCarPosPauseUI[] mButtons; 

        public void SetCar(Car car)
        {
            mCar = car;
        }

        public override void OnInit(Camera _camera)
        {
            base.OnInit(_camera);

            for (int i = 0; i < mButtons.Length; i++)
            {
                mButtons[i].OnInit(ResetCarPos);
            }
        }
        public void OnReturnToMainPage()
        {
            Time.timeScale = 1;
            LoadingUI ui = UIControl.GetInstance().CreateUI(UIType.LoadingUI) as LoadingUI;
            if (ui)
            {
                ui.EnterGameScene("Scene_TopUI", () =>
                {
                    UIControl.GetInstance().CreateUI(UIType.StartUI);
                });
            }
        }

        public void OnButtonRestart()
        {
            ResetCarPos((int)Scene.mCarPosIndex);
        }

        void ResetCarPos(int carPosIndex)
        {
            // Without a scene set through SetScene, the index is left unchanged and only the
            // hiding and the time reset happen.
            if (mScene!=null)
            {
                Scene.mCarPosIndex = (uint)carPosIndex;
                mScene.ResetCarPos();
            }
            UIControl.GetInstance().DestroyUI(UIType.PauseUIKm2, false);
            UIControl.GetInstance().DestroyUI(UIType.PauseUIKm3, false);

            Time.timeScale = 1;
        }
    }
}
