/*
 * Checks the start menu that World's constructor leaves on screen, after three seconds of startup.
 * The tests cover which tab page is visible and which button has the pressed sprite, and the exit
 * message box. They also cover the analytics events sent when a subject page is entered and left,
 * the single kept object that survives scene loads, and how UIControl makes, hides and destroys
 * views.
 */
using RENTALIO;
using UnityEngine;
using Xunit;

namespace RENTALIO.Tests
{
    public class StartTests : World
    {
        [Fact]
        public void GameStartLeadsToTheMenuWithTheAboutPage()
        {
            // Startup ends on the About tab with the loading page hidden again.
            Assert.Equal("StartUI_Button_bg_Pressed", Find(UI + "StartUI/About").GetComponent<UISprite>().spriteName);
            Assert.True(Find(UI + "AboutUI").activeInHierarchy);
            Assert.False(Find(UI + "LoadingUI").activeSelf);
            Assert.Contains("scene: loaded Scene_TopUI", Printed());
        }

        [Fact]
        public void ATabPressSwitchesThePageAndThePressedButton()
        {
            // A tab click swaps both the pressed sprite and the visible page, and the second click
            // shows that the switch also works back the other way.
            Play("click " + UI + "StartUI/KM2");
            Assert.Equal("StartUI_Button_bg_Pressed", Find(UI + "StartUI/KM2").GetComponent<UISprite>().spriteName);
            Assert.Equal("StartUI_Button_bg", Find(UI + "StartUI/About").GetComponent<UISprite>().spriteName);
            Assert.False(Find(UI + "AboutUI").activeSelf);
            Assert.True(Find(UI + "KM2UI").activeSelf);

            Play("click " + UI + "StartUI/About");
            Assert.True(Find(UI + "AboutUI").activeSelf);
            Assert.False(Find(UI + "KM2UI").activeSelf);
        }

        [Fact]
        public void TheExitBoxQuitsOnlyOnThePositiveButton()
        {
            Play("click " + UI + "StartUI/Exit");
            Assert.Equal("确定退出软件?", Label(UI + "MessageBox/Text"));
            Assert.Equal("确定", Label(UI + "MessageBox/Positive"));
            Assert.Equal("取消", Label(UI + "MessageBox/Negative"));

            // Unity's Destroy takes effect at the end of a frame, so the short wait is needed
            // before the box's absence under StartUI's parent is checked.
            Play("click " + UI + "MessageBox/Negative", "wait 0.1");
            Assert.Null(Find(UI + "StartUI").transform.parent.Find("MessageBox"));
            Assert.False(Engine.s_quit);

            // The positive button sets Engine.s_quit and prints quit straight away, with no wait
            // in between.
            Play("click " + UI + "StartUI/Exit", "click " + UI + "MessageBox/Positive");
            Assert.True(Engine.s_quit);
            Assert.Contains("quit", Printed());
        }

        [Fact]
        public void SubjectEventsReachTheSdkWithTheUserIdButNotOnWindows()
        {
            Printed();
            // Opening KM1 and then leaving it for About brackets one begin event and one end
            // event, each tagged with the id from MtaService.GetMid.
            Play("click " + UI + "StartUI/KM1", "click " + UI + "StartUI/About");
            string printed = Printed();
            Assert.Contains("mta: TrackCustomBeginKVEvent Count_KeMu1 UserID=" + MtaService.GetMid(), printed);
            Assert.Contains("mta: TrackCustomEndKVEvent Count_KeMu1 UserID=" + MtaService.GetMid(), printed);

            // On the Windows player the same clicks print no mta line at all.
            Engine.s_platform = RuntimePlatform.WindowsPlayer;
            Play("click " + UI + "StartUI/KM1", "click " + UI + "StartUI/About");
            Assert.DoesNotContain("mta:", Printed());
        }

        [Fact]
        public void OnlyTheFirstKeptObjectOutlivesASceneLoad()
        {
            // A second DontDestroyOnLoad object is destroyed within the wait, so Unity's
            // overloaded bool reports it as gone, while the first one's UIRoot survives the reload
            // below.
            GameObject second = new GameObject("Second");
            second.AddComponent<DontDestroyOnLoad>();
            Play("wait 0.1");
            Assert.False(second);

            Application.LoadLevel("Scene_TopUI");
            Assert.True(Find("UIRoot"));
        }

        [Fact]
        public void UIControlMakesAViewOnceAndHidesOrDestroysIt()
        {
            // GetUI returns the view that startup already made, and CreateUI hands back that same
            // object instead of a new one.
            UIControl control = UIControl.GetInstance();
            UI about = control.GetUI(UIType.AboutUI);
            Assert.Same(about, control.CreateUI(UIType.AboutUI));

            // Without the flag, DestroyUI only drops the view from GetUI, and CreateUI still
            // returns the same object.
            control.DestroyUI(UIType.AboutUI);
            Assert.Null(control.GetUI(UIType.AboutUI));
            Assert.Same(about, control.CreateUI(UIType.AboutUI));

            // With true the object is really destroyed once a frame passes, and CreateUI then
            // builds a different one.
            control.DestroyUI(UIType.AboutUI, true);
            Play("wait 0.1");
            Assert.False(about);
            UI again = control.CreateUI(UIType.AboutUI);
            Assert.True(again && again != about);
        }
    }
}
