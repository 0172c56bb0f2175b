/*
 * Builds the KM3 exercise menu from ITEMS, whose length also sets SceneKm3's start points.
 */
using UnityEngine;

namespace Prefab.UI
{
    public static class KM3UI
    {
        public static readonly string[] ITEMS = { "起步", "直线行驶", "变更车道", "靠边停车", "掉头" };

        public static GameObject Build()
        {
            return View.Exercises<RENTALIO.KM3UI>("KM3UI", "SceneKm3", ITEMS);
        }
    }
}
