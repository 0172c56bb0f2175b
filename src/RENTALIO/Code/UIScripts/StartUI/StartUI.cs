/*
 * Start screen with four selector buttons, one for each EnSelectType value below MAX. OnInit gives
 * each button its type, label and handler, then starts tracking. Each handler marks its own button
 * as pressed and the others as normal, creates its screen and hides the other three. Every time
 * the screen becomes visible it selects About. The exit button asks for confirmation through
 * MessageBox before quitting.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
    public class StartUI : UI
    {
        public enum EnSelectType
        {
            About = 0,
            KM1 = 1,
            KM2 = 2,
            KM3 = 3,
            MAX = 4
        }

        /// <summary>
        /// Filled in the inspector in EnSelectType order; OnInit and ResetButtonSelectType index it
        /// by type, so it needs an entry at each index from 0 to 3.
        /// </summary>
        [SerializeField]
        private ButtonSelectType []m_buttonSelectType = new ButtonSelectType[(int)EnSelectType.MAX];

        public override void OnInit(Camera _camera)
        {
            base.OnInit(_camera);

            // Handlers and texts are listed in EnSelectType order, so index i matches type i.
            Action<EnSelectType>[] pressCallBacks = new Action<EnSelectType>[(int)EnSelectType.MAX] { OnButtonAbout, OnButtonKM1, OnButtonKM2, OnButtonKM3 };

            String[] buttonText = new String[(int)EnSelectType.MAX] { "关于", "科目一", "科目二", "科目三" };


            for(int i=0;i<(int)EnSelectType.MAX;++i)
            {
                m_buttonSelectType[i].OnInit( (EnSelectType)i, buttonText[i]);
                m_buttonSelectType[i].SetPressCallBack(pressCallBacks[i]);
            }

            MTATimeCompute.OnInit();  
        }

        public override void OnVisible(bool r_visible)
        {
            if(r_visible == true)
            {
                // Because this runs on every show, returning to the start screen resets to About
                // rather than the last tab chosen.
                OnButtonAbout(EnSelectType.About);

                
            }

            base.OnVisible(r_visible);
        }

        void OnButtonAbout(EnSelectType r_type)
        {
            ResetButtonSelectType(r_type);

            UIControl.GetInstance().CreateUI(UIType.AboutUI);
            UIControl.GetInstance().DestroyUI(UIType.KM2UI, false);
            UIControl.GetInstance().DestroyUI(UIType.KM3UI, false);
            UIControl.GetInstance().DestroyUI(UIType.KM1UI, false);
        }

        void OnButtonKM1(EnSelectType r_type)
        {
            ResetButtonSelectType(r_type);

            UIControl.GetInstance().DestroyUI(UIType.AboutUI, false);
            UIControl.GetInstance().DestroyUI(UIType.KM2UI, false);
            UIControl.GetInstance().DestroyUI(UIType.KM3UI, false);
            UIControl.GetInstance().CreateUI(UIType.KM1UI);
        }

        void OnButtonKM2(EnSelectType r_type)
        {
            ResetButtonSelectType(r_type);

            UIControl.GetInstance().DestroyUI(UIType.AboutUI, false);
            UIControl.GetInstance().CreateUI(UIType.KM2UI);
            UIControl.GetInstance().DestroyUI(UIType.KM3UI, false);
            UIControl.GetInstance().DestroyUI(UIType.KM1UI, false);
        }

        void OnButtonKM3(EnSelectType r_type)
        {
            ResetButtonSelectType(r_type);

            UIControl.GetInstance().DestroyUI(UIType.AboutUI, false);
            UIControl.GetInstance().DestroyUI(UIType.KM2UI, false);
            UIControl.GetInstance().CreateUI(UIType.KM3UI);
            UIControl.GetInstance().DestroyUI(UIType.KM1UI, false);
        }

        void ResetButtonSelectType(EnSelectType r_pressed)
        {
            for(int i=0;i<(int)EnSelectType.MAX;++i)
            {
                // The pressed sprite also makes that button's own OnButtonPress ignore presses
                // until another tab is chosen.
                if (i==(int)r_pressed)
                {
                    m_buttonSelectType[i].SetPressed();
                }
                else
                {
                    m_buttonSelectType[i].SetNormal();
                }

            }
        }

        public void OnButtonExit()
        {
            // The negative button has no callback, so cancelling only destroys the dialog.
            MessageBox.Show("确定退出软件?", "确定",()=> {
                print("exit");
                Application.Quit();
            }, "取消",null);
        }
    }
}
