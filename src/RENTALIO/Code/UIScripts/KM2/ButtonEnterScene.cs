/*
 * A button that passes its inspector-set scene name and index to a callback when clicked. OnInit
 * stores the callback and adds a UIButton if one is missing. It then sets the pressed, default and
 * hover colors and registers OnPressed by name on the click list.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
    public class ButtonEnterScene : MonoBehaviour
    {
        [SerializeField]
        String m_sceneName = string.Empty;

        [SerializeField]
        int m_nowch;

        Action<String, int> m_pressCallBack;

        public void OnInit(Action<String, int> r_callback)
        {
            m_pressCallBack = r_callback;

            UIButton button = this.transform.GetComponent<UIButton>();
            if(button == null)
            {
                button = this.gameObject.AddComponent<UIButton>();
            }
            if(button)
            {
                button.pressed = Color.green;
                button.defaultColor = Color.white;
                button.hover = Color.yellow;

                EventDelegate e = new EventDelegate();
                e.target = this;
                e.methodName = "OnPressed";
                button.onClick.Add(e);
            }
        }

        /// <summary>
        /// Both values are sent unchecked; the receiving screens decide whether they are usable.
        /// </summary>
        void OnPressed()
        {
            if(m_pressCallBack != null)
            {
                m_pressCallBack(m_sceneName, m_nowch);
            }
        }
    }
}
