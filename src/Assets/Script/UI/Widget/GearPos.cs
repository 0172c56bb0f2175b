/*
 * Marks one gear lever position and holds the gear number it reports.
 */
using UnityEngine;

namespace RENTALIO
{
    public class GearPos : MonoBehaviour
    {
        [SerializeField]
        private int mGearNum;

        public int GetGearNum()
        {
            return mGearNum;
        }
    }
}
