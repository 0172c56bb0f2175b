/*
 * A clickable answer toggle. OnInit attaches a click handler and stores a callback, and a click
 * passes this toggle to the callback only when its label has text. Check shows or hides the check
 * sprite, and GetAnswer returns the answer string set in the inspector.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
    public class KM1Toggle : MonoBehaviour
    {
        [SerializeField]
        UILabel m_label = null;

        [SerializeField]
        UISprite m_check = null;

        [SerializeField]
        String m_answer = "N";

        System.Action<KM1Toggle> m_callback;

        public void OnInit(System.Action<KM1Toggle> r_callback)
        {
            UIEventTrigger trigger = this.GetComponent<UIEventTrigger>();
            if (trigger == null)
            {
                trigger = this.gameObject.AddComponent<UIEventTrigger>();
            }

            if(trigger)
            {
                EventDelegate e = new EventDelegate();
                e.target = this;
                // The handler is bound by method name, so renaming OnToggleClicked breaks the
                // click hookup without any compile error.
                e.methodName = "OnToggleClicked";
                trigger.onClick.Add(e);
            }
            m_callback = r_callback;
        }

        void OnToggleClicked()
        {
            if (m_label.text.Equals(string.Empty) == false && m_callback != null)
            {
                m_callback(this);
            }
        }

        public void SetText(string r_text)
        {
            m_label.text = r_text;
        }

        public string GetAnswer()
        {
            return m_answer;
        }

        public void Check(bool r_isCheck)
        {
            if (m_check.enabled != r_isCheck)
            {
                m_check.enabled = r_isCheck;
            }
        }
    }
}
