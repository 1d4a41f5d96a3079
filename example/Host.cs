using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

namespace Example
{
    /// <summary>
    /// The Unity player's part: builds the first scene, runs frames, and carries out the typed
    /// commands as a user's touches and the camera would.
    /// </summary>
    public static class Host
    {
        public const string FirstScene = "01_Start";

        /// <summary>
        /// Waits pace frames to real time, so that server replies arrive; tests run frames unpaced.
        /// </summary>
        public static bool Paced;

        static readonly float FrameMs = 1000f / 60;

        public static void Boot()
        {
            Scenes.RegisterAll();
            SceneManager.LoadSceneAsync(FirstScene);
            // The first scene, then the login scene that its start loads.
            EngineHost.Frame();
            EngineHost.Frame();
        }

        public static void Execute(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            try
            {
                switch (words[0])
                {
                    case "click": Click(words[1]); break;
                    case "type": Type(words[1], string.Join(" ", words.Skip(2))); break;
                    case "drag": Drag(words[1], Number(words[2]), Number(words[3]), words.Length > 4 ? (int)Number(words[4]) : 0); break;
                    case "card": Card(int.Parse(words[1])); break;
                    case "wait": Wait((int)Number(words[1])); break;
                    case "show": Console.Write(Show()); break;
                    case "load": SceneManager.LoadSceneAsync(words[1]); break;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e)
            {
                // As Unity's event system does, a failing handler is logged and the app goes on.
                UnityEngine.Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
            EngineHost.Frame();
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        public static void Wait(int ms)
        {
            var clock = Stopwatch.StartNew();
            for (int frame = 1; frame * FrameMs <= ms; frame++)
            {
                EngineHost.Frame();
                var ahead = frame * FrameMs - clock.ElapsedMilliseconds;
                if (Paced && ahead > 0)
                {
                    Thread.Sleep((int)ahead);
                }
            }
        }

        /// <summary>
        /// The active object at a path as show prints it, or null.
        /// </summary>
        public static GameObject Find(string path)
        {
            return All().FirstOrDefault(o => Path(o) == path);
        }

        static GameObject Need(string path)
        {
            var go = Find(path);
            if (go == null)
            {
                Console.WriteLine("no active object " + path);
            }
            return go;
        }

        public static void Click(string path)
        {
            var button = Need(path)?.GetComponent<Button>();
            if (button == null)
            {
                return;
            }
            if (!button.interactable)
            {
                Console.WriteLine(path + " is disabled");
                return;
            }
            button.onClick.Invoke();
        }

        public static void Type(string path, string text)
        {
            var field = Need(path)?.GetComponent<InputField>();
            if (field == null)
            {
                return;
            }
            field.text = text;
            field.onEndEdit.Invoke(text);
        }

        /// <summary>
        /// Pressed on the object, moved to the point, held, released: the drop goes to the
        /// topmost drop handler whose rectangle holds the point.
        /// </summary>
        public static void Drag(string path, float x, float y, int holdMs)
        {
            var go = Need(path);
            if (go == null)
            {
                return;
            }
            Vector2 press = go.transform.position;
            var data = new PointerEventData(null) { position = press, pressPosition = press };
            data.pointerCurrentRaycast = new RaycastResult { screenPosition = press };
            foreach (var handler in go.GetComponents<IBeginDragHandler>())
            {
                handler.OnBeginDrag(data);
            }
            data.position = new Vector2(x, y);
            data.pointerCurrentRaycast = new RaycastResult { screenPosition = data.position };
            foreach (var handler in go.GetComponents<IDragHandler>())
            {
                handler.OnDrag(data);
            }
            Wait(holdMs);
            var drop = All().LastOrDefault(o => o != go && o.GetComponent<IDropHandler>() != null && Holds(o, data.position));
            drop?.GetComponent<IDropHandler>().OnDrop(data);
            foreach (var handler in go.GetComponents<IEndDragHandler>())
            {
                handler.OnEndDrag(data);
            }
        }

        static bool Holds(GameObject go, Vector2 point)
        {
            var rect = go.GetComponent<RectTransform>();
            if (rect == null)
            {
                return false;
            }
            var centre = rect.position;
            return Math.Abs(point.x - centre.x) <= rect.sizeDelta.x / 2 && Math.Abs(point.y - centre.y) <= rect.sizeDelta.y / 2;
        }

        /// <summary>
        /// The camera finds card N: the Nth trackable in the scene turns TRACKED.
        /// </summary>
        public static void Card(int n)
        {
            var cards = All().Select(o => o.GetComponent<TrackableBehaviour>()).Where(t => t != null).ToList();
            if (n < 0 || n >= cards.Count)
            {
                Console.WriteLine("no card " + n);
                return;
            }
            cards[n].SetStatus(TrackableBehaviour.Status.TRACKED);
        }

        /// <summary>
        /// Every active object, parents before children.
        /// </summary>
        public static List<GameObject> All()
        {
            var all = new List<GameObject>();
            foreach (var root in EngineHost.RootObjects)
            {
                Collect(root.transform, all);
            }
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            all.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
            {
                Collect(t.GetChild(i), all);
            }
        }

        public static string Path(GameObject go)
        {
            var t = go.transform;
            return t.parent == null ? go.name : Path(t.parent.gameObject) + "/" + go.name;
        }

        public static string Show()
        {
            var text = new StringBuilder();
            foreach (var go in All())
            {
                text.Append(Path(go)).Append(" pos=").Append(go.transform.position);
                if (!go.transform.eulerAngles.Equals(Vector3.zero))
                {
                    text.Append(" rot=").Append(go.transform.eulerAngles);
                }
                var label = go.GetComponent<Text>();
                if (label != null)
                {
                    text.Append(" text=\"").Append(label.text).Append('"');
                }
                var field = go.GetComponent<InputField>();
                if (field != null)
                {
                    text.Append(" text=\"").Append(field.text).Append('"');
                }
                var image = go.GetComponent<Image>();
                if (image != null && image.sprite != null)
                {
                    text.Append(" image=").Append(image.sprite.name);
                }
                var button = go.GetComponent<Button>();
                if (button != null && !button.interactable)
                {
                    text.Append(" disabled");
                }
                var group = go.GetComponent<CanvasGroup>();
                if (group != null)
                {
                    text.Append(" alpha=").Append(group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
                }
                var audio = go.GetComponent<AudioSource>();
                if (audio != null && audio.clip != null)
                {
                    text.Append(" clip=").Append(audio.clip.name).Append(audio.isPlaying ? " playing" : "");
                }
                text.AppendLine();
            }
            return text.ToString();
        }
    }
}
