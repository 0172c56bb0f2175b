/*
 * Gear lever widget. While the tracked touch is held, a drag handle follows it inside a clamped
 * box, the nearest GearPos marker becomes the selected gear, and a coroutine slides the visible
 * knob to that marker along an H-shaped path. GetValue reports the selected marker's gear number,
 * which changes as soon as the nearest marker does, before the knob finishes moving.
 */
using UnityEngine;
using System.Collections;

namespace RENTALIO
{
    public class Gear : InputWidget
    {
        [SerializeField]
        private UISprite mPoint;
        [SerializeField]
        private UISprite mPointCollision;
        [SerializeField]
        private GearPos[] mGearPos;
        /// <summary>
        /// Index into mGearPos; it starts at 0, so the first marker is selected initially.
        /// </summary>
        private int mCurrentGearPosIndex;
        private IEnumerator mGearPosMoveIEnumerator = null;
        public override void OnInit(Camera _UICamera)
        {
            // Press and release are hooked on both the widget and the drag handle, so touching
            // either starts tracking.
            Helper.InitUIEventTrigger(this, gameObject, "OnMousePress", "OnMouseRelease");
            Helper.InitUIEventTrigger(this, mPointCollision.gameObject, "OnMousePress", "OnMouseRelease");
            base.OnInit(_UICamera);
        }

        public override void OnUpdate()
        {
            Vector3 worldPos = Vector3.zero;
            if (IsMousePress(out worldPos))
            {
                Vector3 _position = mPointCollision.transform.position;
                mPointCollision.transform.position = new Vector3(worldPos.x, worldPos.y, _position.z);

                Vector3 _localPosition = mPointCollision.transform.localPosition;
                // The handle is clamped in local space to ±60 in x and ±50 in y, keeping it inside
                // the lever's area.
                _localPosition.x = Mathf.Clamp(mPointCollision.transform.localPosition.x, -60, 60);
                _localPosition.y = Mathf.Clamp(mPointCollision.transform.localPosition.y, -50, 50);
                mPointCollision.transform.localPosition = _localPosition;

                float distance = Vector3.Distance(mGearPos[0].transform.position, mPointCollision.transform.position);
                int gearPosIndex = 0;
                // Finds the nearest marker; the strict comparison means a tie keeps the lower
                // index.
                for (int i = 1; i < mGearPos.Length; i++)
                {
                    float d = Vector3.Distance(mGearPos[i].transform.position, mPointCollision.transform.position);
                    if (d < distance)
                    {
                        distance = d;
                        gearPosIndex = i;
                    }
                }

                // Only a change of gear restarts the animation; an unfinished slide is stopped and
                // the new one starts from wherever the knob currently is.
                if(gearPosIndex != mCurrentGearPosIndex)
                {
                    if(mGearPosMoveIEnumerator != null)
                    {
                        StopCoroutine(mGearPosMoveIEnumerator);
                        mGearPosMoveIEnumerator = null;
                    }
                    mCurrentGearPosIndex = gearPosIndex;
                    mGearPosMoveIEnumerator = MoveGearPos(mPoint.transform, mGearPos[0].transform.position, mGearPos[mCurrentGearPosIndex].transform.position);
                    StartCoroutine(mGearPosMoveIEnumerator);
                }
            }

            base.OnUpdate();
        }

        /// <summary>
        /// Moves first to the y of the first marker, then along x, then to the target's y, each at
        /// 2 world units per second; MoveTowards lands exactly on the target, so each != loop ends.
        /// A shift between two markers off the first marker's row therefore goes back to that row,
        /// across, then out.
        /// </summary>
        IEnumerator MoveGearPos(Transform _transform, Vector3 _zeroPos, Vector3 _position)
        {
            Vector3 pos = _transform.position;
            while(pos.y != _zeroPos.y)
            {
                pos.y = Mathf.MoveTowards(pos.y, _zeroPos.y, Time.deltaTime * 2);
                _transform.position = pos;
                yield return 0;
            }
            while (pos.x != _position.x)
            {
                pos.x = Mathf.MoveTowards(pos.x, _position.x, Time.deltaTime * 2);
                _transform.position = pos;
                yield return 0;
            }
            while (pos.y != _position.y)
            {
                pos.y = Mathf.MoveTowards(pos.y, _position.y, Time.deltaTime * 2);
                _transform.position = pos;
                yield return 0;
            }
            mGearPosMoveIEnumerator = null;
        }

        public int GetValue()
        {
            return mGearPos[mCurrentGearPosIndex].GetGearNum();
        }
    }
}
