/*
 * Car subclass that adds no members, so it behaves exactly like Car.
 */
using UnityEngine;

namespace RENTALIO
{
		public class Car_Stick : Car {

		}
}
