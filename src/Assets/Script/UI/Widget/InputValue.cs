/*
 * Vertical slider whose handle follows the tracked touch and stays where it is released; GetValue
 * maps the handle's height to a value from 0 to 1.
 */
using UnityEngine;

namespace RENTALIO
{
    public class InputValue : InputWidget
    {
        [SerializeField]
        private UISprite mInputPoint;
        private readonly float PointMAX = -0.53f;
        private readonly float PointMin = -0.87f;
        private Vector3 m_position = Vector3.zero;

        public override void OnInit(Camera _UICamera)
        {
            base.OnInit(_UICamera);

            Helper.InitUIEventTrigger(this, mInputPoint.gameObject, "OnMousePress", "OnMouseRelease");
            Helper.InitUIEventTrigger(this, gameObject, "OnMousePress", "OnMouseRelease");
            m_position = mInputPoint.transform.position;
            // The handle starts at the bottom, so the value starts at 0.
            m_position.y = PointMin;
            mInputPoint.transform.position = m_position;
        }

        public override void OnUpdate()
        {
            Vector3 position = Vector3.zero;
            if (IsMousePress(out position))
            {
                float y = Mathf.Clamp(position.y, PointMin, PointMAX);
                mInputPoint.transform.position = new Vector3(m_position.x, y, m_position.z);
                Vector3 pos = mInputPoint.transform.localPosition;
                // Local x and z are reset so the handle stays on the slider's axis.
                mInputPoint.transform.localPosition = new Vector3(0, pos.y, 0);
            }
            base.OnUpdate();
        }

        public override float GetValue()
        {
            // Linear mapping between the two world heights: y = -0.70 gives (-0.70 + 0.87) / 0.34
            // = 0.5, and the clamp keeps results within 0 to 1.
            return Mathf.Clamp01((mInputPoint.transform.position.y - PointMin) / (PointMAX - PointMin));
        }
    }
}
