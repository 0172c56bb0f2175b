/*
 * Builds the KM2 pause screen from KM2UI's exercise names.
 */
using UnityEngine;

namespace Prefab.UI
{
    public static class PauseUIKm2
    {
        public static GameObject Build()
        {
            return View.Pause("PauseUIKm2", KM2UI.ITEMS);
        }
    }
}
