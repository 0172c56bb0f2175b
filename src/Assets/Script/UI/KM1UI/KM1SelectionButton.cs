/*
 * One numbered cell in the quiz question grid: it shows a 1-based question number, colours its
 * sprite by state, and on click parses its own label back into a 0-based index for the callback
 * given to OnInit.
 */
using UnityEngine;

namespace RENTALIO
{
    public class KM1SelectionButton : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_label;
        [SerializeField]
        private UISprite m_sprite;
        private System.Action<int> m_callback;
        private GameObject m_gameObject;
        private Type m_type;

        public enum Type
        {
            Normal,
            Right,
            Wrong,
            Disable
        }

        public void OnInit(System.Action<int> r_callback)
        {
            // The click handler is bound by the method name "OnClicked" through an NGUI
            // EventDelegate, so renaming OnClicked breaks the link; a trigger component is added
            // if the object has none.
            m_gameObject = this.gameObject;
            UIEventTrigger eventTrigger = GetComponent<UIEventTrigger>();
            if (eventTrigger == null)
                eventTrigger = this.gameObject.AddComponent<UIEventTrigger>();
            if (eventTrigger)
            {
                EventDelegate ed = new EventDelegate();
                ed.target = this;
                ed.methodName = "OnClicked";
                eventTrigger.onClick.Add(ed);
            }
            m_callback = r_callback;
            SetType(Type.Normal);
        }

        private void OnClicked()
        {
            // Disabled buttons ignore clicks.
            if (m_type != Type.Disable && m_callback != null)
            {
                int index = 0;
                // Label "51" gives index 50; a blank or non-numeric label leaves 0, so the
                // callback receives -1.
                int.TryParse(m_label.text, out index);
                m_callback(index - 1);
            }
        }

        public void SetIndex(int r_index)
        {
            // Index -1 gives 0 and clears the label, while index 49 shows "50"; the text is only
            // written when it differs.
            string strIndex = string.Empty;
            int index = r_index + 1;
            if (index > 0)
                strIndex = index.ToString();
            if(!m_label.text.Equals(strIndex))
                m_label.text = strIndex;
        }

        public void SetType(Type r_type)
        {
            // Only a changed type recolours the sprite: white for normal, gray for disabled, green
            // for right and red for wrong.
            if (m_type != r_type)
            {
                switch (r_type)
                {
                    case Type.Normal:
                        m_sprite.color = Color.white;
                        break;
                    case Type.Disable:
                        m_sprite.color = Color.gray;
                        break;
                    case Type.Right:
                        m_sprite.color = Color.green;
                        break;
                    case Type.Wrong:
                        m_sprite.color = Color.red;
                        break;
                    default:
                        break;
                }
                m_type = r_type;
            }
        }
    }
}
