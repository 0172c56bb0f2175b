/*
 * Trigger zone that shows a text prompt and plays a sound when the car is inside. If m_isCarStop
 * is set, this waits until the car has stood nearly still for m_carStopTime seconds. m_isTrigger
 * latches after the first showing, so the prompt appears once per visit. The latch clears
 * m_recoveryTime seconds after the car leaves.
 */
using UnityEngine;
using System.Collections;

namespace RENTALIO
{
		public class Prompt : GCollider {

			[SerializeField]
			protected string m_promptText = string.Empty;

			[SerializeField]
			protected AudioClip m_promptClip = null;

			[SerializeField]
			protected float m_recoveryTime = 3;

			[SerializeField]
			protected bool m_isCarStop = false;

			[SerializeField]
			protected float m_carStopTime = 0;

			private bool m_isTrigger = false;
			private IEnumerator m_ienumPrompt = null;
			private IEnumerator m_ienumRecovery = null;

			public override void TriggerStay(Car r_car)
			{
				if (r_car != null) {
					if (m_isCarStop) {
						Rigidbody rb = r_car.GetRigidBody ();
						if (rb != null) {
							// Below 0.05 speed, a single delayed showing is scheduled; moving
							// faster cancels it, so the wait starts over at the next stop. After
							// it fires the handle stays set, so no new timer starts until the car
							// moves or leaves.
							if (rb.velocity.magnitude < 0.05f) {
                                    if (m_ienumPrompt == null) { 
                                        m_ienumPrompt = Helper.DelayToDo<Car>(this, m_carStopTime, (car) =>
                                        {
                                            if (!m_isTrigger)
                                            {
                                                m_isTrigger = true;
                                                ShowPrompt(car);
                                            }
                                        }, r_car);
                                    }
						} else if (m_ienumPrompt != null) {
							StopCoroutine (m_ienumPrompt);
							m_ienumPrompt = null;
						}
					}
					}
					else
					{
						if (!m_isTrigger) {
							m_isTrigger = true;
							ShowPrompt (r_car);
						}
					}
					base.TriggerStay (r_car);
				}
			}

			public override void TriggerExit ( Car r_car )
			{
				// Only one recovery timer runs at a time, and leaving again while it is pending
				// does not restart it.
				if (m_ienumRecovery == null) {
					m_ienumRecovery = Helper.DelayToDo (this, m_recoveryTime, () => {
						if(m_isTrigger){
							m_isTrigger = false;
						}
						m_ienumRecovery = null;
					});
				}
				if (m_ienumPrompt != null) {
					StopCoroutine (m_ienumPrompt);
					m_ienumPrompt = null;
				}
				if(r_car!=null){
					base.TriggerExit (r_car);
				}
			}

			protected virtual void ShowPrompt(Car r_car){
				GameUI ui = UIControl.GetInstance().GetUI(UIType.GameUI) as GameUI;
				CarSoundControl soundControl = r_car.GetCarSoundControl ();
				// The caller has already set m_isTrigger, so if either object is missing the
				// prompt is skipped for this visit.
				if (ui != null && soundControl != null) {
					ui.ShowPrompt (m_promptText);
					soundControl.PlayEffect (m_promptClip);
				}
			}
		}
}
