// Stand-in for the Unity player's loop and screen: starts the first scene's object, runs frames and takes the commands that stand for touch.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The host's part of the game: the first scene holds one object, "MainFramework", with the
    /// start component. Commands: click PATH, type PATH TEXT, tap X Y (a screen point), drag X0 Y0
    /// X1 Y1 N (a finger down at one point, held N frames at the other, up), key NAME (a key pressed
    /// for a frame), frames N, dump, pause, resume, quit. A PATH is the names of the objects from the
    /// root down, joined by '/'.
    /// </summary>
    public class PlayerLoop
    {
        public const string MAIN_OBJECT_NAME = "MainFramework";

        public GameObject MainObject { get; private set; }
        public bool Quit { get; private set; }

        // Game time of a frame; a paced loop also waits that long, so that the network has the
        // time it would have in a real player.
        public float FrameTime = 1f / 30f;
        public bool Paced = true;

        public void Start()
        {
            MainObject = new GameObject(MAIN_OBJECT_NAME);
            MainObject.AddComponent<UEMainFrame>();
        }

        public void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                PlayerLoopRunner.RunFrame(FrameTime);
                // The game asked to quit (Application.Quit): the player ends.
                if (Application.QuitRequested)
                {
                    Execute("quit");
                    return;
                }
                if (Paced)
                    Thread.Sleep((int)(FrameTime * 1000));
            }
        }

        /// <summary>
        /// Runs one command line and returns what it prints.
        /// </summary>
        public string Execute(string line)
        {
            if (line == null)
                return string.Empty;
            line = line.Trim();
            if (line.Length == 0)
                return string.Empty;

            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

            switch (command)
            {
                case "click":
                    return Click(rest);
                case "type":
                    {
                        int sep = rest.IndexOf(' ');
                        string path = sep < 0 ? rest : rest.Substring(0, sep);
                        string text = sep < 0 ? string.Empty : rest.Substring(sep + 1);
                        return Type(path, text);
                    }
                case "frames":
                    {
                        int count;
                        if (!int.TryParse(rest, out count) || count < 0)
                            return "frames: not a count: " + rest;
                        RunFrames(count);
                        return string.Empty;
                    }
                case "tap":
                    {
                        string[] xy = rest.Split(' ');
                        float x, y;
                        if (xy.Length != 2 || !float.TryParse(xy[0], out x) || !float.TryParse(xy[1], out y))
                            return "tap: not a point: " + rest;
                        EasyTouch.Tap(new Vector2(x, y));
                        RunFrames(1);
                        return string.Empty;
                    }
                case "drag":
                    {
                        string[] args = rest.Split(' ');
                        float[] v = new float[5];
                        for (int i = 0; i < v.Length; i++)
                        {
                            if (args.Length != v.Length || !float.TryParse(args[i], out v[i]))
                                return "drag: not X0 Y0 X1 Y1 N: " + rest;
                        }
                        EasyTouch.Press(new Vector2(v[0], v[1]));
                        for (int i = 0; i < (int)v[4]; i++)
                        {
                            EasyTouch.Hold(new Vector2(v[2], v[3]));
                            RunFrames(1);
                        }
                        EasyTouch.Release(new Vector2(v[2], v[3]));
                        RunFrames(1);
                        return string.Empty;
                    }
                case "key":
                    {
                        KeyCode key;
                        if (!Enum.TryParse(rest, out key))
                            return "key: no key " + rest;
                        Input.SetKey(key, true);
                        RunFrames(1);
                        Input.SetKey(key, false);
                        return string.Empty;
                    }
                case "dump":
                    return Dump();
                case "pause":
                case "resume":
                    // As a phone does when the game goes to the background and comes back.
                    PlayerLoopRunner.Pause(command == "pause");
                    RunFrames(1);
                    return string.Empty;
                case "quit":
                    Quit = true;
                    PlayerLoopRunner.Quit();
                    if (MainObject != null)
                    {
                        GameObject.DestroyImmediate(MainObject);
                        MainObject = null;
                    }
                    return string.Empty;
                default:
                    return "unknown command: " + command;
            }
        }

        /// <summary>
        /// Presses, releases and clicks the object, as a tap on it does, and runs a frame for it to
        /// take effect.
        /// </summary>
        public string Click(string path)
        {
            GameObject obj = Find(path);
            if (obj == null)
                return "click: no active object " + path;

            UICamera.Click(obj);
            RunFrames(1);
            return string.Empty;
        }

        public string Type(string path, string text)
        {
            GameObject obj = Find(path);
            UIInput input = obj == null ? null : obj.GetComponent<UIInput>();
            if (input == null)
                return "type: no input at " + path;

            input.value = text;
            return string.Empty;
        }

        /// <summary>
        /// The active object at the path, or null.
        /// </summary>
        public GameObject Find(string path)
        {
            return GameObject.Find("/" + path.Trim('/'));
        }

        /// <summary>
        /// One line per active object under the UI root: its path, then the text of its label or
        /// the value of its input; then the labels that the last frame's OnGUI drew.
        /// </summary>
        public string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in GetRoots())
            {
                if (root.name == MAIN_OBJECT_NAME || root.GetComponentInChildren<UIWidget>(true) == null)
                    continue;
                DumpObject(root.transform, root.name, sb);
            }
            foreach (string text in GUI.FrameLabels)
                sb.Append("GUI  label=\"").Append(text).Append("\"\n");
            return sb.ToString();
        }

        private void DumpObject(Transform trans, string path, StringBuilder sb)
        {
            if (!trans.gameObject.activeSelf)
                return;

            sb.Append(path);
            UIInput input = trans.GetComponent<UIInput>();
            UILabel label = trans.GetComponent<UILabel>();
            if (input != null)
                sb.Append("  input=\"").Append(input.value).Append('"');
            else if (label != null)
                sb.Append("  label=\"").Append(label.text).Append('"');
            sb.Append('\n');

            for (int i = 0; i < trans.childCount; i++)
            {
                Transform child = trans.GetChild(i);
                DumpObject(child, path + "/" + child.name, sb);
            }
        }

        private List<GameObject> GetRoots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (Transform trans in GameObject.FindObjectsOfType<Transform>())
            {
                if (trans.parent == null)
                    roots.Add(trans.gameObject);
            }
            return roots;
        }
    }
}
