/*
 * Builds the KM3 pause screen from KM3UI's exercise names.
 */
using UnityEngine;

namespace Prefab.UI
{
    public static class PauseUIKm3
    {
        public static GameObject Build()
        {
            return View.Pause("PauseUIKm3", KM3UI.ITEMS);
        }
    }
}
