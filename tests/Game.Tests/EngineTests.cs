using System.IO;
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
        public void PrefabView_BindsArrayFieldToChildrenInOrder_AndTheCopyAnimates()
        {
            string root = Path.Combine(Path.GetTempPath(), "engine-tests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "Views"));
            File.WriteAllText(Path.Combine(root, "Views", "Anim.prefab"),
                "Anim: UIActiveUIAnim\n  _animGameObjects\n    F0\n    F1\n    F2\n");
            string oldRoot = Resources.RootPath;
            Resources.RootPath = root;
            GameObject view = null;
            try
            {
                GameObject template = Resources.Load("Views/Anim") as GameObject;
                view = Object.Instantiate(template);
                UIActiveUIAnim anim = view.GetComponent<UIActiveUIAnim>();
                Transform frames = view.transform.Find("_animGameObjects");
                Assert.Equal(3, anim._animGameObjects.Length);
                for (int i = 0; i < 3; i++)
                {
                    Assert.Same(frames.GetChild(i).gameObject, anim._animGameObjects[i]);
                }

                // Frames step once more than _ainmDeltaTime (0.5 s) has passed: one shown at a time, in order.
                PlayerLoopRunner.RunFrame(0.3f);
                Assert.Equal(new[] { true, true, true }, System.Array.ConvertAll(anim._animGameObjects, g => g.activeSelf));
                PlayerLoopRunner.RunFrame(0.3f);
                Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(anim._animGameObjects, g => g.activeSelf));
                PlayerLoopRunner.RunFrame(0.3f);
                PlayerLoopRunner.RunFrame(0.3f);
                Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(anim._animGameObjects, g => g.activeSelf));
            }
            finally
            {
                Resources.RootPath = oldRoot;
                Object.Destroy(view);
                Directory.Delete(root, true);
            }
        }
    }
}
