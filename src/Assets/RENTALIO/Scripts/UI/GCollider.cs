/*
 * Base for scene objects that react to a Car. Every collision and trigger hook is an empty virtual
 * method, so subclasses override only the events they need.
 */
using UnityEngine;

namespace RENTALIO
{
		public class GCollider : MonoBehaviour {
                                                                    
			public virtual void CollisionEnter(Car r_car){}
			public virtual void CollisionStay(Car r_car){}    
			public virtual void CollisionExit(Car r_car){}   

			public virtual void TriggerEnter(Car r_car){}
			public virtual void TriggerStay(Car r_car){}
			public virtual void TriggerExit(Car r_car){}                             
		}
}
