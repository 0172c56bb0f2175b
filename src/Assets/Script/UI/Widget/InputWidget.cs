/*
 * Base for touch widgets. On press it picks the touch closest to the widget and remembers its
 * finger id; IsMousePress then finds that finger each frame and returns its position in UI-camera
 * world space, and release forgets it. Subclasses must call OnInit with the UI camera before any
 * of this works.
 */
using UnityEngine;

namespace RENTALIO
{
    public class InputWidget : MonoBehaviour
    {
        protected Camera mUICamera;
        /// <summary>
        /// -1 means no finger is tracked.
        /// </summary>
        protected int mTouchFingerId = -1;

        public virtual void OnInit(Camera _UICamera)
        {
            mUICamera = _UICamera;
            mTouchFingerId = -1;
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnMousePress()
        {
            if(mUICamera != null)
            {
                // Starts with touch 0 and swaps in any touch nearer to the widget, so with several
                // fingers down the one on this widget is claimed.
                var t = Input.GetTouch(0);
                Vector3 t_pos = mUICamera.ScreenToWorldPoint(t.position);
                float t_distance = Vector3.Distance(t_pos, transform.position);
                mTouchFingerId = t.fingerId;
                for (int i = 1; i < Input.touchCount; i++)
                {
                    t = Input.GetTouch(i);
                    t_pos = mUICamera.ScreenToWorldPoint(t.position);
                    float d = Vector3.Distance(t_pos, transform.position);
                    if(t_distance > d)
                    {
                        t_distance = d;
                        mTouchFingerId = t.fingerId;
                    }
                }
            }
        }

        public virtual void OnMouseRelease()
        {
            mTouchFingerId = -1;
        }

        protected virtual bool IsMousePress(out Vector3 _mousePos)
        {
            _mousePos = Vector3.zero;
            // Returns false when there is no camera, no tracked finger, or that finger is no
            // longer touching.
            if(mUICamera != null && mTouchFingerId > -1)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    var t = Input.GetTouch(i);
                    if (t.fingerId == mTouchFingerId)
                    {
                        _mousePos = mUICamera.ScreenToWorldPoint(t.position);
                        return true;
                    }
                }
            }
            return false;
        }

        public virtual float GetValue()
        {
            return 0.0f;
        }
    }
}
