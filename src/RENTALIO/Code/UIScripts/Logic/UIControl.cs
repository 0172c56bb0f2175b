/*
 * Lazily created singleton that keeps one UI component per UIType. On first use, CreateUI loads
 * the prefab named after the type from Resources, hands it with the camera transform to
 * Helper.CreateChild and calls OnInit once. Later calls only reactivate the cached screen, and
 * every call ends with OnVisible(true). DestroyUI either deactivates a screen or removes and
 * destroys it, so a destroyed type is loaded again next time.
 */
using UnityEngine;
using System; 
using System.Collections.Generic;

namespace RENTALIO
{
    public class UIControl
    {
        /// <summary>
        /// The null check is repeated inside the lock so that two threads which both see null
        /// create only one instance.
        /// </summary>
        public static UIControl GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new UIControl();
                    }
                }
            }
            return instance;
        }
        private static UIControl instance = null;
        private static System.Object _lock = new System.Object();

        /// <summary>
        /// Looked up when first needed and cached; if no UICamera exists, it stays null and Init is
        /// retried on the next load.
        /// </summary>
        private Camera mUICamera;
        private Dictionary<UIType, UI> mDictionary = new Dictionary<UIType, UI>();
                
        private void Init()
        {
            UICamera current_UICamera = GameObject.FindObjectOfType<UICamera>();
            if (current_UICamera)
            {
                mUICamera = current_UICamera.gameObject.GetComponent<Camera>();
            }
        }

        //创建新的UI或者激活已创建的UI。
        public UI CreateUI( UIType type)
        {
            UI ui = null;
            if( mDictionary.ContainsKey(type) == true )
            {
                mDictionary.TryGetValue(type, out ui);
                ui.gameObject.SetActive(true);
            }
            else
            {
                // For example, UIType.LoadingUI loads the Resources path Prefab/UI/LoadingUI and
                // names the child LoadingUI.
                if (type < UIType.MAX)
                {
                    ui = LoadUIFromResource("Prefab/UI/" + type.ToString(), type.ToString());
                }
                // A missing prefab returns null and nothing is cached, so the next call tries the
                // load again.
                if (ui != null)
                {
                    mDictionary.Add(type, ui);

                    if (mUICamera == null)
                    {
                        Init();
                    }
                    ui.OnInit(mUICamera);
                }
            }

            if(ui)
            {
                ui.OnVisible(true);
            }

            return ui;
        }

        UI LoadUIFromResource(String fullPath, string name)
        {
            if (mUICamera == null)
            {
                Init();
            }
            GameObject source = Resources.Load<GameObject>(fullPath);
            if (source)
            {
                GameObject child = GameObject.Instantiate(source);
                child = Helper.CreateChild(mUICamera.transform, child, name);

                UI ui = child.GetComponent<UI>();
                if (ui == null)
                {
                    // A prefab without a UI component still gets a plain base UI, so the caller
                    // has something to cache.
                    ui = child.AddComponent<UI>();
                }
                return ui;
            }
            return null;
        }

        //销毁UI
        public void DestroyUI(UIType type, bool r_isDestroy = false)
        {
            UI ui = null;
            mDictionary.TryGetValue(type, out ui);
            if (ui != null)
            {
                // Pending coroutines and invokes are cancelled first, and OnVisible(false) then
                // runs whether the screen is hidden or destroyed.
                ui.StopAllCoroutines();
                ui.CancelInvoke();
                ui.OnVisible(false);

                if(r_isDestroy)
                {
                    mDictionary.Remove(type);
                    ui.OnRelease();

                    GameObject.Destroy(ui.gameObject);
                }
                else
                {
                    ui.gameObject.SetActive(false);
                }
            }
        }

		//销毁所有的界面
		public void DestroyAllUI(UIType r_special = UIType.MAX, bool r_isDestroy = false)
		{
			// Types that were never created are skipped by the lookup in DestroyUI.
			for(int i = 0; i < (int)UIType.MAX; ++i)
			{
				if(i != (int)r_special)
				{
					DestroyUI((UIType)i, r_isDestroy);
				}

			}
		}
        //查询对应UIType 的 UI
        public UI GetUI( UIType r_type )
        {
            UI ui = null;
            if( r_type < UIType.MAX )
            {
                mDictionary.TryGetValue(r_type, out ui);
                if (ui && ui.gameObject.activeSelf == false)
                {
                    return null;
                }
            }

            return ui;
        }
    }
}
