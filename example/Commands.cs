// The typed input of the host: one command a line, in place of a tap, a contact between two
// objects or time passing. The tests give the game its input through the same calls.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>A line the host can't carry out; it prints the message and goes on.</summary>
    public class BadCommandException : Exception
    {
        public BadCommandException(string message) : base(message) { }
    }

    public static class Commands
    {
        /// <summary>Carries out one typed line; false when the program should end.</summary>
        public static bool Execute(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            try
            {
                switch (words[0])
                {
                    case "quit": return false;
                    case "click":
                        int dot = words.Length > 1 ? words[1].LastIndexOf('.') : -1;
                        if (dot < 0) throw new BadCommandException("usage: click <Component>.<Method> [argument]");
                        Click(words[1].Substring(0, dot), words[1].Substring(dot + 1), words.Skip(2).ToArray());
                        break;
                    case "enter": Contact(words, Enter); break;
                    case "exit": Contact(words, Exit); break;
                    case "hit": Contact(words, Hit); break;
                    case "part": Contact(words, Part); break;
                    case "wait":
                        if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                            throw new BadCommandException("usage: wait <seconds>");
                        Wait(seconds);
                        break;
                    case "show":
                        if (words.Length != 2) throw new BadCommandException("usage: show <object>");
                        Console.WriteLine(Show(words[1]));
                        break;
                    case "where":
                        if (words.Length != 2) throw new BadCommandException("usage: where <object>");
                        Console.WriteLine(Where(words[1]));
                        break;
                    case "drive":
                        if (words.Length != 2) throw new BadCommandException("usage: drive <vehicle>");
                        Drive(words[1]);
                        break;
                    case "walk": Walk(); break;
                    case "axis":
                        if (words.Length != 3) throw new BadCommandException("usage: axis <name> <value>");
                        Axis(words[1], Number(words[2]));
                        break;
                    case "touch":
                        if (words.Length == 1) Lift();
                        else if (words.Length == 3) Touch(Number(words[1]), Number(words[2]));
                        else throw new BadCommandException("usage: touch [<dx> <dy>]");
                        break;
                    default: throw new BadCommandException("unknown command: " + words[0]);
                }
            }
            catch (BadCommandException e)
            {
                Console.WriteLine(e.Message);
            }
            return !Application.quitRequested;
        }

        static void Contact(string[] words, Action<string, string> contact)
        {
            if (words.Length != 3) throw new BadCommandException("usage: " + words[0] + " <object> <object>");
            contact(words[1], words[2]);
        }

        /// <summary>What a button, toggle or animation event does: calls the public method on the first active component of that type.
        /// Like every input, it lands at the start of a frame: one frame runs first.</summary>
        public static void Click(string component, string method, params string[] arguments)
        {
            Type type = new[] { typeof(LevelManager).Assembly, typeof(Object).Assembly }.SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == component && typeof(Component).IsAssignableFrom(t))
                ?? throw new BadCommandException("unknown component: " + component);
            Component target = EngineLoop.SceneObjects().Where(go => go.activeInHierarchy)
                .Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null)
                ?? throw new BadCommandException("no active " + component);
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == arguments.Length)
                ?? throw new BadCommandException("unknown method: " + component + "." + method + " with " + arguments.Length + " argument(s)");
            object[] values = m.GetParameters().Select((p, i) => Convert(arguments[i], p.ParameterType)).ToArray();
            EngineLoop.Run(0f);
            try
            {
                m.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static object Convert(string text, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject go = Find(text);
                return type == typeof(GameObject) ? go : go.GetComponent(type) ?? throw new BadCommandException(text + " has no " + type.Name);
            }
            try
            {
                return type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException)
            {
                throw new BadCommandException("not a " + type.Name + ": " + text);
            }
        }

        static float Number(string text) { return (float)Convert(text, typeof(float)); }

        /// <summary>Trigger contact: both objects receive OnTriggerEnter with the other's collider.</summary>
        public static void Enter(string a, string b) { Send(a, b, "OnTriggerEnter", false); }
        public static void Exit(string a, string b) { Send(a, b, "OnTriggerExit", false); }
        /// <summary>Collision contact: both objects receive OnCollisionEnter with the other's collider.</summary>
        public static void Hit(string a, string b) { Send(a, b, "OnCollisionEnter", true); }
        public static void Part(string a, string b) { Send(a, b, "OnCollisionExit", true); }

        static void Send(string a, string b, string message, bool collision)
        {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            EngineLoop.Run(0f);
            ca.gameObject.SendMessage(message, collision ? new Collision(cb) : (object)cb);
            cb.gameObject.SendMessage(message, collision ? new Collision(ca) : (object)ca);
        }

        /// <summary>An object touches others only through an enabled collider of its own.</summary>
        static Collider ColliderOf(string name)
        {
            return Find(name).GetComponents<Collider>().FirstOrDefault(c => c.enabled)
                ?? throw new BadCommandException(name + " has no enabled collider");
        }

        static GameObject Find(string name)
        {
            return GameObject.Find(name) ?? throw new BadCommandException("no active object: " + name);
        }

        public static void Wait(float seconds) { EngineLoop.Run(seconds); }

        /// <summary>What the vehicle kit does when the player gets in: CarDrive for a vehicle whose root is tagged Driving, BikeDrive for Biker.</summary>
        public static void Drive(string vehicle)
        {
            GameObject root = Find(vehicle).transform.root.gameObject;
            LevelManager.PlayerState state = root.tag == "Driving" ? LevelManager.PlayerState.CarDrive
                : root.tag == "Biker" ? LevelManager.PlayerState.BikeDrive : throw new BadCommandException("not a vehicle: " + vehicle);
            LevelManager level = Level();
            EngineLoop.Run(0f);
            level.playerState = state;
            level.tempVehicle = root;
        }

        /// <summary>What the vehicle kit does when the player gets out.</summary>
        public static void Walk()
        {
            LevelManager level = Level();
            EngineLoop.Run(0f);
            level.playerState = LevelManager.PlayerState.Walk;
            level.tempVehicle = null;
        }

        static LevelManager Level()
        {
            return LevelManager._levelManager ? LevelManager._levelManager : throw new BadCommandException("no LevelManager in this scene");
        }

        /// <summary>Holds an input axis (Horizontal, Vertical) at the value until it is set again.</summary>
        public static void Axis(string name, float value)
        {
            EngineLoop.Run(0f);
            Input.SetAxis(name, value);
        }

        /// <summary>One finger on the screen, moving by (dx, dy) each frame until it is lifted.</summary>
        public static void Touch(float dx, float dy)
        {
            EngineLoop.Run(0f);
            Input.touches.Clear();
            Input.touches.Add(new UnityEngine.Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, dy) });
        }

        public static void Lift()
        {
            EngineLoop.Run(0f);
            Input.touches.Clear();
        }

        /// <summary>Where an object is: its position and rotation (Euler angles).</summary>
        public static string Where(string name)
        {
            Transform t = Any(name).transform;
            return name + ": position " + t.position + " rotation " + t.rotation.eulerAngles;
        }

        /// <summary>What a player sees of an object: shown or hidden, its text, its image, its renderer's material.</summary>
        public static string Show(string name)
        {
            GameObject go = Any(name);
            StringBuilder s = new StringBuilder(name + ": " + (go.activeInHierarchy ? "shown" : "hidden"));
            Text text = go.GetComponent<Text>();
            if (text != null) s.Append(" text \"" + text.text + "\"");
            Image image = go.GetComponent<Image>();
            if (image != null) s.Append((image.enabled ? "" : " image off") + " sprite " + Name(image.sprite) + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer != null) s.Append((renderer.enabled ? "" : " renderer off") + " material " + Name(renderer.material));
            Button button = go.GetComponent<Button>();
            if (button != null && !button.interactable) s.Append(" disabled");
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) s.Append(toggle.isOn ? " on" : " off");
            return s.ToString();
        }

        static GameObject Any(string name)
        {
            return GameObject.Find(name) ?? EngineLoop.SceneObjects().FirstOrDefault(o => o.name == name)
                ?? throw new BadCommandException("no object: " + name);
        }

        static string Name(Object o) { return o ? o.name : "none"; }
    }
}
