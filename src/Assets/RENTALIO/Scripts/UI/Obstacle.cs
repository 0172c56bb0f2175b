/*
 * On contact, plays a light or heavy hit sound depending on car speed, and shuts the engine down
 * on a heavy hit.
 */
using UnityEngine;

namespace RENTALIO
{
		public class Obstacle : GCollider {

			[SerializeField]
			protected AudioClip mBigBroken = null;
			[SerializeField]
			protected AudioClip mNormalBroken = null;
			[SerializeField]
			protected float mColliderVelocity = 1.2f;

			public override void CollisionEnter ( Car r_car )
			{	
				if (r_car != null) {
					CarSoundControl soundControl = r_car.GetCarSoundControl ();
					Rigidbody rb = r_car.GetRigidBody ();
					if (soundControl != null && rb != null) {
						// Example with the default 1.2: speed 0.8 plays only the normal clip,
						// while speed 2.0 plays the big clip and stops the engine. The 1.5 s
						// interval keeps repeated contacts from stacking sounds.
						if (rb.velocity.magnitude < mColliderVelocity) {
							if (mNormalBroken != null) {
								soundControl.StartAudioIEnumerator (mNormalBroken, 0, 1.5f);
							}
						} else {
							if (mBigBroken != null) {
								soundControl.StartAudioIEnumerator (mBigBroken, 0, 1.5f);
							}
							r_car.EngineShutDown();
						}
					}
					base.CollisionEnter (r_car);
				}
			}
		
		}
}
