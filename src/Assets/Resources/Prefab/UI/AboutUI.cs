using UnityEngine;

namespace Prefab.UI
{
    public static class AboutUI
    {
        public static GameObject Build()
        {
            GameObject root = new GameObject("AboutUI");
            View.Label(root, "Label", "RENTALIO 驾考模拟：科目一题库练习，科目二、科目三模拟驾驶训练。", 120, 0);
            return root;
        }
    }
}
