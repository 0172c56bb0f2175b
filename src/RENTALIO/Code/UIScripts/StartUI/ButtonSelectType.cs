/*
 * Selector button for the start screen. OnInit hooks OnButtonPress to the press event, caches the
 * sprite, stores the type and sets the label text, and SetNormal and SetPressed swap the sprite
 * between two names. A press reports the type to the callback only while the sprite shows the
 * normal name, so the selected button ignores further presses.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
    public class ButtonSelectType : MonoBehaviour
    {
        const String m_spriteNormal = "StartUI_Button_bg";
        const String m_spritePressed = "StartUI_Button_bg_Pressed";

        [SerializeField]
        UILabel m_label;
        /// <summary>
        /// Not serialized; it is found on this object in OnInit, so SetNormal and SetPressed do
        /// nothing before OnInit runs.
        /// </summary>
        UISprite m_sprite;

        StartUI.EnSelectType m_type = StartUI.EnSelectType.MAX;
        Action<StartUI.EnSelectType> m_actionPressed;

        public void OnInit(StartUI.EnSelectType r_type, String r_text)
        {
            UIEventTrigger trigger = transform.GetComponent<UIEventTrigger>();
            if (trigger == null)
            {
                trigger = gameObject.AddComponent<UIEventTrigger>();
            }

            if (trigger)
            {
                EventDelegate e = new EventDelegate();
                e.target = this;
                e.methodName = "OnButtonPress";
                trigger.onPress.Add(e);
            }

            m_sprite = transform.GetComponent<UISprite>();

            m_type = r_type;

            // A label left unset in the inspector is looked up among the children.
            if (m_label == null)
            {
                m_label = transform.GetComponentInChildren<UILabel>();
            }

            if(m_label)
            {
                m_label.text = r_text;
            }
        }

        void OnButtonPress()
        {
            if (m_sprite.spriteName.Equals(m_spriteNormal) == true)
            {
                if(m_actionPressed!=null)
                {
                    m_actionPressed(m_type);
                }   
            }
        }

        public void SetPressCallBack(Action<StartUI.EnSelectType> r_callback)
        {
            m_actionPressed = r_callback;
        }

        public void SetNormal()
        {
            if (m_sprite)
            {
                m_sprite.spriteName = m_spriteNormal;
            }
        }

        public void SetPressed()
        {
            if (m_sprite)
            {
                m_sprite.spriteName = m_spritePressed;
            }
        }
    }
}
