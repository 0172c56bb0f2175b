/*
 * Holds the base class for every screen that UIControl manages, plus the UIType enumeration that
 * names those screens. UIControl uses each UIType name as a prefab path and loops up to MAX, so
 * MAX must stay last and any new type must go before it.
 */
using UnityEngine;

namespace RENTALIO
{
    public enum UIType
    {
        /// <summary>
        /// 模式选择页
        /// </summary>
        StartUI = 0,

        /// <summary>
        /// 关于页
        /// </summary>
        AboutUI,

        GameUI,

        KM1UI,
        KM2UI,
        KM3UI,

        /// <summary>
        /// 场景加载UI
        /// </summary>
        LoadingUI,

        /// <summary>
        /// 科目二暂停页
        /// </summary>
        PauseUIKm2,

        /// <summary>
        /// 科目三暂停页
        /// </summary>
        PauseUIKm3,

        /// <summary>
        /// 常规提示上
        /// </summary>
        MessageBox,

        MAX,
    }

    public class UI :MonoBehaviour
    {
        protected Camera mUICamera;
        protected Scene mScene;

        /// <summary>
        /// The overrides in the shown screens call this base first, before their own setup.
        /// </summary>
        public virtual void OnInit(Camera _camera)
        {
            mUICamera = _camera;
        }
        public virtual void SetScene(Scene _scene)
        {
            mScene = _scene;
        }
        public virtual void OnUpdate()
        {

        }
        public virtual void OnVisible(bool r_visible)
        {
        	
        }
        public virtual void OnRelease()
        {

        }
    }
}
