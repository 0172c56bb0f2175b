/*
 * Loading screen that hides every other screen, waits one second and loads the named scene. It
 * then runs an optional callback, fades its background out over about a second and hides itself.
 * While it is visible, a looping tween spins its rotation sprite, and hiding stops the spin.
 * Scene.mSceneName is set before loading starts.
 */
using UnityEngine;
using System;
using System.Collections;

namespace RENTALIO
{
    public class LoadingUI : UI
    {
        [SerializeField]
        UISprite m_bg = null;

        [SerializeField]
        UISprite m_rotation = null;

        public override void OnVisible(bool r_visible)
        {
            base.OnVisible(r_visible);

            TweenRotation tr = m_rotation.GetComponent<TweenRotation>();

            if (r_visible)
            {
                m_bg.alpha = 1;

                if (tr == null)
                {
                    tr = m_rotation.gameObject.AddComponent<TweenRotation>();
                }

                if (tr)
                {
                    tr.enabled = true;
                    tr.from = new Vector3(0, 0, 0);
                    tr.to = new Vector3(0, 0, -359);
                    tr.duration = 1;
                    tr.style = UITweener.Style.Loop;
                }
            }
            else
            {
                if(tr)
                {
                    tr.enabled = false;
                }
            }
        }

        public void EnterGameScene(String r_sceneName, Action r_callback = null)
        {
            Scene.mSceneName = r_sceneName;

            // Every screen except this one is only hidden, not destroyed, because DestroyAllUI
            // keeps its default false flag.
            UIControl.GetInstance().DestroyAllUI(UIType.LoadingUI);

            StartCoroutine(StartLoadScene(r_sceneName, r_callback));
        }

        IEnumerator StartLoadScene(String r_sceneName, Action r_callback)
        {
            yield return new WaitForSeconds(1);

            Application.LoadLevel(r_sceneName);
            yield return 0;

            if (r_callback!=null)
            {
                r_callback();
            }
            yield return 0;

            // Alpha drops by the same frame time the timer does, so starting from 1 it reaches 0
            // as the one-second loop ends.
            float time = 1.0f;
            while (time>0)
            {
                time -= Time.deltaTime;

                float alpha = m_bg.alpha;
                alpha -= Time.deltaTime * 1;
                if (alpha < 0) alpha = 0;
                m_bg.alpha = alpha;

                yield return 0;
            }
            UIControl.GetInstance().DestroyUI(UIType.LoadingUI, false);
        }
    }
}
