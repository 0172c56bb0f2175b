/*
 * Boots the app: it starts analytics, then shortly after clears every child under the UI camera
 * and shows the loading screen. The loading screen loads Scene_TopUI and opens the start UI when
 * it finishes.
 */
using UnityEngine;

namespace RENTALIO
{
        public class GameStart : MonoBehaviour
        {
            void Start()
            {
                MTATimeCompute.OnInit();
                // The 0.1 s delay runs as a coroutine on this component, so StartGame never runs
                // if the component is destroyed first.
                Helper.DelayToDo(this, 0.1f, () =>
                {
                    StartGame();
                });
            }

            void StartGame()
            {
                KM1Data.GetInstance();
                UICamera camera = FindObjectOfType<UICamera>();
                if (camera)
                {
                    // Destroy takes effect at the end of the frame, so childCount and the child
                    // indices stay stable during this loop.
                    for (int n = 0; n < camera.transform.childCount; ++n)
                    {
                        Transform ui = camera.transform.GetChild(n);
                        if (ui)
                        {
                            Destroy(ui.gameObject);
                        }
                    }
                }
                LoadingUI ui_loading = UIControl.GetInstance().CreateUI(UIType.LoadingUI) as LoadingUI;
                if (ui_loading)
                {
                    ui_loading.EnterGameScene("Scene_TopUI", () =>
                       {
                           UIControl.GetInstance().CreateUI(UIType.StartUI);
                       });
                }
            }
        }
}
