/*
 * FollowValue holds one set of camera follow settings: distance, height, two damping rates and a
 * following flag. CarCameraFollowValue.GetValue returns one of three preset sets, chosen by the
 * integer value of a CarCameraFollowType.
 */
using UnityEngine;

namespace RENTALIO
{
    public struct FollowValue
    {
        public float mDistance;
        public float mHeight;
        public float mHeightDamping;
        public float mRotationDamping;
        public bool mIsFollowing;

        public FollowValue(float distance,  float height, float heightDamping, float rotationDamping, bool isFollow)
        {
            mDistance           = distance;
            mHeight             = height;
            mHeightDamping      = heightDamping;
            mRotationDamping    = rotationDamping;
            mIsFollowing        = isFollow;
        }
    }

  

    public class CarCameraFollowValue
    {

        /// <summary>
        /// Rebuilds the table on every call; the first two rows differ only in the following flag,
        /// and any type value outside 0..2 throws IndexOutOfRangeException.
        /// </summary>
        public FollowValue GetValue(CarCameraFollowType type)
        {
            FollowValue[] followValues =
            {
                new FollowValue(15, 6,2,2,false),
                new FollowValue(15, 6,2,2,true),
                new FollowValue(0.5f, 20f,4,10,true),
            };

            return followValues[(int)type];
        }
    }
}
