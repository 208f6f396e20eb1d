using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using com.unity3d.player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's commands: wait, click, swipe, press, release, key, toggle, native, offline,
    /// online, screen and quit. Each input takes one frame.
    /// </summary>
    public class Commands
    {
        private readonly TextWriter _output;

        public Commands(TextWriter output)
        {
            _output = output;
        }

        /// <summary>Runs one line; false for "quit".</summary>
        public bool Run(string line)
        {
            int comment = line.IndexOf('#');
            line = (comment >= 0 ? line.Substring(0, comment) : line).Trim();
            if (line.Length == 0)
            {
                return true;
            }
            Host.Print("> " + line);
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string argument = line.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "wait":
                    Host.Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(words);
                    break;
                case "swipe":
                    Swipe(words.Skip(1).Select(ParsePoint).ToArray());
                    break;
                case "press":
                    Pointer(argument, true);
                    break;
                case "release":
                    Pointer(argument, false);
                    break;
                case "key":
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                    Host.Frame();
                    break;
                case "toggle":
                    WithComponent<Toggle>(argument, toggle => toggle.OnPointerClick(new PointerEventData()));
                    break;
                case "native":
                    UnityPlayer.UnitySendMessage("SenSDKEventPrefab", "UnityReceiver", argument);
                    Host.Frame();
                    break;
                case "offline":
                    Host.SetInternetReachability(NetworkReachability.NotReachable);
                    break;
                case "online":
                    Host.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
                    break;
                case "screen":
                    Screen();
                    break;
                case "quit":
                    return false;
                default:
                    Host.Print("Unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>Active objects of that name in the loaded scenes, in hierarchy order.</summary>
        private static List<GameObject> Find(string name) =>
            AllObjects().Where(go => go.name == name && go.activeInHierarchy).ToList();

        private static IEnumerable<GameObject> AllObjects()
        {
            var roots = SceneManager.GetActiveScene().GetRootGameObjects().ToList();
            // The objects kept by DontDestroyOnLoad are in a scene of their own.
            GameObject kept = GameObject.Find("SenSDKEventPrefab");
            if (kept != null && kept.scene.name != SceneManager.GetActiveScene().name)
            {
                roots.AddRange(kept.scene.GetRootGameObjects());
            }
            return roots.SelectMany(Tree);
        }

        private static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
            {
                foreach (GameObject each in Tree(child.gameObject))
                {
                    yield return each;
                }
            }
        }

        /// <summary>True when a CanvasGroup above the object lets clicks through it.</summary>
        private static bool BlocksNothing(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return true;
                }
                if (group != null && group.ignoreParentGroups)
                {
                    break;
                }
            }
            return false;
        }

        private static bool Hidden(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>"click NAME [N]": the button on the Nth active object of that name.</summary>
        private static void Click(string[] words)
        {
            int index = words.Length > 2 ? int.Parse(words[2]) : 1;
            var buttons = Find(words[1]).Where(go => go.GetComponent<Button>() != null).ToList();
            if (buttons.Count < index)
            {
                Host.Print("No active button " + words[1]);
                return;
            }
            var button = buttons[index - 1].GetComponent<Button>();
            if (!button.IsInteractable() || BlocksNothing(button.gameObject))
            {
                Host.Print(words[1] + " is not interactable");
                return;
            }
            Host.Run(() => button.OnPointerClick(new PointerEventData()));
            Host.Frame();
        }

        private static void WithComponent<T>(string name, Action<T> action) where T : Component
        {
            var target = Find(name).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
            if (target == null)
            {
                Host.Print("No active " + typeof(T).Name + " " + name);
                return;
            }
            Host.Run(() => action(target));
            Host.Frame();
        }

        private static void Pointer(string name, bool down)
        {
            var go = Find(name).FirstOrDefault();
            if (go == null)
            {
                Host.Print("No active object " + name);
                return;
            }
            foreach (var handler in go.GetComponents<MonoBehaviour>())
            {
                if (down && handler is IPointerDownHandler downHandler)
                {
                    Host.Run(() => downHandler.OnPointerDown(new PointerEventData()));
                }
                else if (!down && handler is IPointerUpHandler upHandler)
                {
                    Host.Run(() => upHandler.OnPointerUp(new PointerEventData()));
                }
            }
            Host.Frame();
        }

        private static Vector2 ParsePoint(string text)
        {
            string[] parts = text.Split(',');
            return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
        }

        /// <summary>Presses at the first world point, spends a frame at each, releases at the last.</summary>
        public static void Swipe(Vector2[] points)
        {
            if (points.Length == 0)
            {
                return;
            }
            Func<Vector2, Vector2> toScreen = p => Camera.main.WorldToScreenPoint(p);
            Host.PressMouse(toScreen(points[0]));
            Host.Frame();
            foreach (Vector2 point in points.Skip(1))
            {
                Host.MoveMouse(toScreen(point));
                Host.Frame();
            }
            Host.ReleaseMouse(toScreen(points[points.Length - 1]));
            Host.Frame();
        }

        /// <summary>What the player sees: texts, buttons, toggles, partly filled images, points and lines.</summary>
        public void Screen()
        {
            _output.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
            foreach (GameObject go in AllObjects().Where(go => go.activeInHierarchy && !Hidden(go)))
            {
                foreach (string line in Describe(go))
                {
                    _output.WriteLine("  " + line);
                }
            }
        }

        private static IEnumerable<string> Describe(GameObject go)
        {
            var text = go.GetComponent<Text>();
            bool isButtonLabel = go.transform.parent != null && go.transform.parent.GetComponent<Button>() != null && go.name == "Label";
            if (text != null && text.enabled && text.text.Length > 0 && !isButtonLabel)
            {
                yield return "Text " + go.name + ": " + text.text;
            }
            var textMesh = go.GetComponent<TextMesh>();
            if (textMesh != null && !string.IsNullOrEmpty(textMesh.text))
            {
                yield return "Text " + go.name + ": " + textMesh.text;
            }
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                var label = go.transform.Find("Label")?.GetComponent<Text>();
                yield return "Button " + go.name + (label != null && label.text.Length > 0 ? " \"" + label.text + "\"" : "") +
                    (button.IsInteractable() ? "" : " (not interactable)");
            }
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                yield return "Toggle " + go.name + ": " + (toggle.isOn ? "on" : "off");
            }
            var image = go.GetComponent<Image>();
            if (image != null && image.fillAmount < 1)
            {
                yield return "Image " + go.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            }
            var point = go.GetComponent<Point>();
            if (point != null)
            {
                yield return string.Format(CultureInfo.InvariantCulture, "Point {0} #{1} at {2:0.00},{3:0.00} -> [{4}]", go.transform.parent.name,
                    point.ID, point.Position.x, point.Position.y, string.Join(",", point.ConnectedPoints.Select(p => p.ID).OrderBy(id => id)));
            }
            var line = go.GetComponent<LineRenderer>();
            if (line != null && line.positionCount > 0)
            {
                var positions = new Vector3[line.positionCount];
                line.GetPositions(positions);
                yield return "Line " + go.name + ": " + string.Join(" ", positions.Select(p =>
                    string.Format(CultureInfo.InvariantCulture, "{0:0.00},{1:0.00}", p.x, p.y)));
            }
        }
    }
}
