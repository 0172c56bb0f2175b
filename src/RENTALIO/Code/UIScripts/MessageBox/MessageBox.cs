/*
 * Two-button dialog shown through the static Show, which creates or reuses the MessageBox screen
 * and fills in its text, button labels and callbacks. Either button destroys the dialog before
 * running its callback, so the next Show loads a fresh instance. The logo sprite spins with a
 * looping tween only while the dialog is visible.
 */
using UnityEngine;
using System;


namespace RENTALIO
{
    public class MessageBox : UI
    {
        [SerializeField]
        UILabel m_labelText = null;

        [SerializeField]
        UILabel m_labelPositive = null;

        [SerializeField]
        UILabel m_labelNegative = null;

        [SerializeField]
        UISprite m_spriteLogo = null;

        Action m_positive;
        Action m_negative;

        public override void OnInit(Camera _camera)
        {
            base.OnInit(_camera);

            // The tween is configured once here; OnVisible only switches it on and off.
            TweenRotation tr = m_spriteLogo.GetComponent<TweenRotation>();
            if (tr == null)
            {
                tr = m_spriteLogo.gameObject.AddComponent<TweenRotation>();
            }

            if (tr)
            {
                tr.from = new Vector3(0, 0, 0);
                tr.to = new Vector3(0, 0, 359);
                tr.duration = 1.5f;
                tr.style = UITweener.Style.Loop;
            }
        }

        public override void OnVisible(bool r_visible)
        {
            TweenRotation tr = m_spriteLogo.GetComponent<TweenRotation>();
            if (tr)
            {
                tr.enabled = r_visible;
            }

            base.OnVisible(r_visible);
        }

        public void OnPositive()
        {
            // The callback runs after the dialog is removed from UIControl, so it may call Show
            // again and get a new dialog.
            UIControl.GetInstance().DestroyUI(UIType.MessageBox, true);
            if (m_positive != null)
            {
                m_positive();
            }
        }

        public void OnNegative()
        {
            UIControl.GetInstance().DestroyUI(UIType.MessageBox, true);
            if (m_negative != null)
            {
                m_negative();
            }
        }


        public static void Show(String r_text, String r_positive, Action r_positiveCallback, String r_negative, Action r_negativeCallback)
        {
            MessageBox ui = UIControl.GetInstance().CreateUI(UIType.MessageBox) as MessageBox;

            // Labels and callbacks are filled in after CreateUI, which has already called
            // OnVisible(true).
            if (ui)
            {
                ui.m_labelText.text = r_text;
                ui.m_labelPositive.text = r_positive;
                ui.m_labelNegative.text = r_negative;
                ui.m_positive = r_positiveCallback;
                ui.m_negative = r_negativeCallback;
            }
        }
    }
}
