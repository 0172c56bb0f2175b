/*
 * Hold-type touch button: pressing turns its sprite green and sets the pressed flag, releasing
 * turns it white and clears it, and the base class tracks which finger pressed it. GetValue
 * reports whether it is held.
 */
using UnityEngine;
namespace RENTALIO
{
    public class InputButton : InputWidget
    {
        private UISprite mUISprite;
        private bool mIsPress = false;

        public override void OnInit(Camera _UICamera)
        {
            base.OnInit(_UICamera);

            Helper.InitUIEventTrigger(this, gameObject, "OnMousePress", "OnMouseRelease");
            mUISprite = transform.GetComponent<UISprite>();
        }

        public override void OnMousePress()
        {
            mUISprite.color = Color.green;
            mIsPress = true;
            base.OnMousePress();
        }

        public override void OnMouseRelease()
        {
            mUISprite.color = Color.white;
            mIsPress = false;
            base.OnMouseRelease();
        }

        public bool GetValue()
        {
            return mIsPress;
        }
    }
}
