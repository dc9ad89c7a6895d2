using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The engine stand-in's scene and clocks are static: its tests run with the other tests that drive frames.
    [Collection("Network")]
    public class EngineTests
    {
        public class Probe : MonoBehaviour
        {
            public UIChangeBase Finished;
            void OnChangeDone(UIChangeBase change) { Finished = change; }
        }

        [Fact]
        public void UIChangeScale_GrowsOverItsTime_ThenCallsTheReceiver()
        {
            GameObject go = new GameObject("Scaled");
            GameObject receiver = new GameObject("Receiver");
            try
            {
                Probe probe = receiver.AddComponent<Probe>();
                UIChangeScale change = go.AddComponent<UIChangeScale>();
                change.changeDirection = UIChangeBase.ChangeDirection.Forward;
                change.fromScale = Vector3.one;
                change.toScale = new Vector3(3f, 3f, 3f);
                change.eventReceiver = receiver;
                change.callWhenFinished = "OnChangeDone";
                change.StartToChange();

                // The first frame runs the delayed ToChange, which starts the clock.
                PlayerLoopRunner.RunFrame(0.5f);
                PlayerLoopRunner.RunFrame(0.5f);
                Assert.Equal(1.5f, go.transform.localScale.x, 3);
                Assert.Null(probe.Finished);

                // The clock is a float sum of the frame times: the frame that reaches the end may fall
                // short of it by a rounding, and then the next one ends the change.
                for (int i = 0; i < 4 && probe.Finished == null; i++)
                {
                    PlayerLoopRunner.RunFrame(0.5f);
                }
                Assert.Equal(3f, go.transform.localScale.x, 3);
                Assert.Same(change, probe.Finished);
            }
            finally
            {
                Object.Destroy(go);
                Object.Destroy(receiver);
            }
        }

        [Fact]
        public void UIChangeSpriteAnim_PingPong_ShowsEveryFrameAtTheTurns()
        {
            GameObject go = new GameObject("Animated");
            try
            {
                UISprite sprite = go.AddComponent<UISprite>();
                UIChangeSpriteAnim anim = go.AddComponent<UIChangeSpriteAnim>();
                anim._animSprite = sprite;
                anim._animSpriteNames = new string[] { "a", "b", "c" };
                anim._style = FrameAnimationBase.Style.PingPong;
                anim._ainmDeltaTime = 0.25f;

                string shown = "";
                for (int i = 0; i < 7; i++)
                {
                    sprite.spriteName = null;
                    PlayerLoopRunner.RunFrame(0.3f);
                    shown += sprite.spriteName ?? "-";
                }
                Assert.Equal("abcbabc", shown);
            }
            finally
            {
                Object.Destroy(go);
            }
        }
    }
}
