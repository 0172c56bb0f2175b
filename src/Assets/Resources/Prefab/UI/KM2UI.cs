/*
 * Builds the KM2 exercise menu from ITEMS, whose length also sets SceneKm2's start-point count.
 */
using UnityEngine;

namespace Prefab.UI
{
    public static class KM2UI
    {
        public static readonly string[] ITEMS = { "倒车入库", "侧方停车", "坡道定点停车和起步", "直角转弯", "曲线行驶" };

        public static GameObject Build()
        {
            return View.Exercises<RENTALIO.KM2UI>("KM2UI", "SceneKm2", ITEMS);
        }
    }
}
