/*
 * Moves a camera with a target. While following, each OnUpdate eases the camera's yaw toward the
 * target's heading and its height toward the target's height plus mHeight, puts it mDistance
 * behind along that yaw and aims it at the target. When not following, it returns to the local
 * pose saved by OnInit. OnInit must run first, and Reset must supply distance, height and damping
 * before following, since those fields start at 0.
 */
using UnityEngine;

namespace RENTALIO
{
    // 摄像机：跟随时在车后上方按距离和高度缓动并看向车，不跟随时回到车上原来的位置（驾驶位）
    public class CameraFollow
    {
        private Transform mTarget;
        private Transform mCamera;
        private Vector3 mLocalPosition;
        private Vector3 mLocalEulerAngles;

        private float mDistance;
        private float mHeight;
        private float mHeightDamping;
        private float mRotationDamping;
        private bool mIsFollow = false;

        public void OnInit(Transform r_target, Transform r_camera)
        {
            mTarget = r_target;
            mCamera = r_camera;
            mLocalPosition = r_camera.localPosition;
            mLocalEulerAngles = r_camera.localEulerAngles;
        }

        public void Reset(float r_distance, float r_height, float r_heightDamping, float r_rotationDamping)
        {
            mDistance = r_distance;
            mHeight = r_height;
            mHeightDamping = r_heightDamping;
            mRotationDamping = r_rotationDamping;
        }

        public void SetIsFollow(bool r_isFollow)
        {
            mIsFollow = r_isFollow;
            if (!mIsFollow)
            {
                mCamera.localPosition = mLocalPosition;
                mCamera.localEulerAngles = mLocalEulerAngles;
            }
        }

        public void OnUpdate()
        {
            if (!mIsFollow)
                return;

            Vector3 target = mTarget.position;
            // Damping times deltaTime is the share of each gap closed this frame, clamped to 1 by
            // Lerp; e.g. damping 3 at 1/30 s closes a tenth of the yaw and height gaps.
            float angle = Mathf.LerpAngle(mCamera.eulerAngles.y, mTarget.eulerAngles.y, mRotationDamping * Time.deltaTime);
            float height = Mathf.Lerp(mCamera.position.y, target.y + mHeight, mHeightDamping * Time.deltaTime);

            Vector3 position = target - Quaternion.Euler(new Vector3(0, angle, 0)) * Vector3.forward * mDistance;
            position.y = height;
            mCamera.position = position;
            mCamera.LookAt(mTarget);
        }
    }
}
