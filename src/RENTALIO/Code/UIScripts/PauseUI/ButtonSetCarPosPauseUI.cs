/*
 * Button that passes its inspector-set number to a callback on click. OnInit stores the callback,
 * adds a UIButton when one is missing, sets the pressed and hover colors to white and registers
 * OnButtonClick by name.
 */
using UnityEngine;
using System;

namespace RENTALIO
{
public class ButtonSetCarPosPauseUI : MonoBehaviour {
    [SerializeField]
    protected int mClickNumber;

    protected Action<int> mOnClick;

    public void OnInit(Action<int> _callback)
        {
            mOnClick = _callback;
            UIButton uibutton = transform.GetComponent<UIButton>();
            if (uibutton == null)
            {
                uibutton = gameObject.AddComponent<UIButton>();
            }

            uibutton.pressed = Color.white;
            uibutton.hover = Color.white;

            EventDelegate e = new EventDelegate();
            e.target = this;
            // Bound by method name, so renaming OnButtonClick breaks the hookup.
            e.methodName = "OnButtonClick";
            uibutton.onClick.Add(e);
        }

    protected void OnButtonClick()
    {
        if (mOnClick != null)
        {
            mOnClick(mClickNumber);
        }
    }
}
}
