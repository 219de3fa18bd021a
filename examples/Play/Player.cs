// The host's part of Unity's player: it loads the scene that a script describes, runs the frames,
// feeds the touches and calls what a button, an animation event or a native callback would call.
// The commands are listed in README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Play
{
    /// <summary>
    /// Run adds the script line number to this exception's message, and Main prints it and returns
    /// 1; exceptions of other types pass through both.
    /// </summary>
    public class ScriptException : Exception
    {
        public ScriptException(string message) : base(message) { }
    }

    public class Player
    {
        /// <summary>
        /// DeclaredOnly returns each type's own members, private ones included, so Call and Member
        /// walk BaseType themselves and still find private members of base classes.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// TypeNamed searches these in order: the location's assembly, the one holding
        /// PluginManager, then the one holding GameObject.
        /// </summary>
        private readonly Assembly[] assemblies;
        /// <summary>
        /// Filled by object commands and checked before the hierarchy, so an object stays reachable
        /// by the path it was created with even after it is moved.
        /// </summary>
        private readonly Dictionary<string, GameObject> paths = new Dictionary<string, GameObject>();

        public Player(string location)
        {
            Assembly first;
            try
            {
                // The location is an assembly name; one that can't be found becomes a
                // ScriptException so Main reports it.
                first = Assembly.Load(new AssemblyName(location));
            }
            catch (FileNotFoundException)
            {
                throw new ScriptException("unknown location: " + location);
            }
            assemblies = new[] { first, typeof(BrivaRex.PluginManager).Assembly, typeof(GameObject).Assembly };
            Engine.Reset();
        }

        /// <summary>
        /// Every line read is counted, blank and comment lines too, so a failure is reported with
        /// its line number in the file.
        /// </summary>
        public void Run(TextReader script)
        {
            int number = 0;
            for (string line = script.ReadLine(); line != null; line = script.ReadLine())
            {
                number++;
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    Execute(line);
                }
                catch (ScriptException e)
                {
                    throw new ScriptException("line " + number + ": " + e.Message + ": " + line);
                }
                Console.Out.Flush();
            }
        }

        /// <summary>
        /// A command given fewer words than it reads throws ArgumentOutOfRangeException from the
        /// list, which Run does not wrap.
        /// </summary>
        private void Execute(string line)
        {
            List<string> words = Split(line);
            switch (words[0])
            {
                case "object":
                    CreateObject(words[1], words.Skip(2));
                    break;
                // Set also gets the raw line so the value can be cut from the text after the third
                // word, with its spaces kept.
                case "set":
                    Set(words, line);
                    break;
                case "asset":
                    Resources.Register(words[1], Find(words[2]));
                    break;
                case "start":
                    Engine.LoadScene();
                    break;
                case "down":
                case "move":
                case "up":
                    Touch(words, words[0] == "down" ? TouchPhase.Began : words[0] == "move" ? TouchPhase.Moved : TouchPhase.Ended);
                    break;
                // tap runs one Engine.Frame between feeding the press and the release; down, move
                // and up run none.
                case "tap":
                    Touch(words, TouchPhase.Began);
                    Engine.Frame();
                    Touch(words, TouchPhase.Ended);
                    break;
                case "wait":
                    // The frame count is the seconds divided by Engine.FrameTime, rounded: at
                    // 0.02, wait 0.5 runs 25 frames, and a wait under half a frame time runs none.
                    for (int i = (int)Math.Round(ParseFloat(words[1]) / Engine.FrameTime); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "call":
                    Call(words);
                    break;
                case "show":
                    Show(words[1]);
                    break;
                default:
                    throw new ScriptException("unknown command");
            }
        }

        /// <summary>
        /// "a/b/c" makes c under a/b, which must already resolve through Find; with no slash, or
        /// only a leading one, the object is a root.
        /// </summary>
        private void CreateObject(string path, IEnumerable<string> typeNames)
        {
            int slash = path.LastIndexOf('/');
            GameObject go = new GameObject(path.Substring(slash + 1));
            if (slash > 0)
            {
                go.transform.SetParent(Find(path.Substring(0, slash)).transform, false);
            }
            paths[path] = go;
            foreach (string typeName in typeNames)
            {
                Type type = TypeNamed(typeName) ?? throw new ScriptException("unknown type " + typeName);
                // Skipped because the GameObject already has its Transform.
                if (type != typeof(Transform))
                {
                    go.AddComponent(type);
                }
            }
        }

        /// <summary>
        /// "set Label Text.text Hello world" writes "Hello world", where words[3] alone would give
        /// only "Hello".
        /// </summary>
        private void Set(List<string> words, string line)
        {
            List<int> ends = new List<int>();
            Split(line, ends);
            string value = Unquote(line.Substring(ends[2]).Trim());
            (object target, Type type, string member) = Reach(words[1], words[2]);
            MemberInfo info = Member(type, member, m => m is FieldInfo || m is PropertyInfo);
            if (info is FieldInfo f)
            {
                f.SetValue(target, Parse(value, f.FieldType));
            }
            else
            {
                PropertyInfo p = (PropertyInfo)info;
                p.SetValue(target, Parse(value, p.PropertyType));
            }
        }

        /// <summary>
        /// Picks the first method of that name, searched from the reached type up through its
        /// bases, whose non-delegate parameter count fits the given values.
        /// </summary>
        private void Call(List<string> words)
        {
            (object target, Type type, string name) = Reach(words[1], words[2]);
            string[] args = words.Skip(3).ToArray();
            MethodInfo method = null;
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(All).FirstOrDefault(m => m.Name == name && Fits(m, args.Length));
            }
            if (method == null)
            {
                throw new ScriptException("no method " + name + " taking " + args.Length + " values on " + type.Name);
            }
            int next = 0;
            // Values fill the non-delegate parameters in order, delegate parameters get a printing
            // Handler, and the rest take their defaults: for Foo(int a, Action<bool> done, string
            // s = "x"), "call X T.Foo 3" passes 3, a handler and "x".
            object[] values = method.GetParameters().Select(p =>
                typeof(Delegate).IsAssignableFrom(p.ParameterType) ? Handler(p.ParameterType)
                : next < args.Length ? Parse(args[next++], p.ParameterType)
                : p.DefaultValue).ToArray();
            try
            {
                object result = method.Invoke(target, values);
                // A MonoBehaviour's method returning IEnumerator is started as a coroutine; on any
                // other target, a static call included, the enumerator is dropped.
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                // Exceptions from the called method are logged and the script goes on; Invoke
                // wraps them, hence InnerException.
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// For the Foo above, one or two values fit, while zero or three don't.
        /// </summary>
        private static bool Fits(MethodInfo m, int count)
        {
            ParameterInfo[] ps = m.GetParameters().Where(p => !typeof(Delegate).IsAssignableFrom(p.ParameterType)).ToArray();
            return count <= ps.Length && count >= ps.Count(p => !p.IsOptional);
        }

        // A delegate that a caller would hand in: it prints what it is given.
        private static Delegate Handler(Type delegateType)
        {
            ParameterExpression[] ps = delegateType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression print = Expression.Call(typeof(Player).GetMethod(nameof(Handled), BindingFlags.Static | BindingFlags.NonPublic),
                Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
            Type returns = delegateType.GetMethod("Invoke").ReturnType;
            // A delegate with a result returns that type's default after printing, such as false
            // for a Func<bool>.
            Expression body = returns == typeof(void) ? print : Expression.Block(print, Expression.Default(returns));
            return Expression.Lambda(delegateType, body, ps).Compile();
        }

        /// <summary>
        /// An Action&lt;int, bool&gt; called with 3 and true prints "handler: 3, True".
        /// </summary>
        private static void Handled(object[] values) => Console.WriteLine("handler: " + string.Join(", ", values));

        /// <summary>
        /// Prints one line: the path, the active state, the world position, the rotation and scale
        /// only when they are not zero and one, the parent's name or "scene", then each component's
        /// non-null Describe text.
        /// </summary>
        private void Show(string path)
        {
            GameObject go = FindOrNull(path);
            if (!go)
            {
                Console.WriteLine(path + ": gone");
                return;
            }
            Transform parent = go.transform.parent;
            Vector3 turned = go.transform.eulerAngles;
            StringBuilder text = new StringBuilder(path + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position
                + (turned == Vector3.zero ? "" : " turned " + turned) + (go.transform.localScale == Vector3.one ? "" : " scaled " + go.transform.localScale)
                + " in " + (parent ? parent.name : "scene"));
            foreach (Component c in go.components)
            {
                string shows = c.Describe();
                if (shows != null)
                {
                    text.Append(" | " + shows);
                }
            }
            Console.WriteLine(text);
        }

        /// <summary>
        /// World x and y go through the main camera to screen coordinates when there is one and
        /// pass unchanged otherwise; an optional fourth word is the finger id, 0 by default.
        /// </summary>
        private void Touch(List<string> words, TouchPhase phase)
        {
            Vector3 world = new Vector3(ParseFloat(words[1]), ParseFloat(words[2]), 0f);
            Camera camera = Camera.main;
            Vector3 screen = camera ? camera.WorldToScreenPoint(world) : world;
            Input.Feed(words.Count > 3 ? int.Parse(words[3]) : 0, screen, phase);
        }

        // "Type.member.member": the object at path ("-" for a static member), the type and the last member's name.
        private (object, Type, string) Reach(string path, string chain)
        {
            // The longest prefix is tried first: for "Hero.stats.hp", "Hero.stats" is tried as a
            // type, then "Hero", whose stats value becomes the target and "hp" the member; a chain
            // with no dot tries nothing.
            string[] parts = chain.Split('.');
            for (int i = parts.Length - 1; i > 0; i--)
            {
                Type type = TypeNamed(string.Join(".", parts.Take(i)));
                if (type == null)
                {
                    continue;
                }
                // The target is the GameObject itself when the type is GameObject, otherwise its
                // component of that type, and null with "-".
                object target = path == "-" ? null : type == typeof(GameObject) ? Find(path) : (object)Find(path).GetComponent(type);
                if (path != "-" && target == null)
                {
                    throw new ScriptException(path + " has no " + type.Name);
                }
                for (int j = i; j < parts.Length - 1; j++)
                {
                    MemberInfo m = Member(type, parts[j], x => x is FieldInfo || x is PropertyInfo);
                    target = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
                    // The next step uses the value's runtime type, so a subclass's members are
                    // reachable; a null along the chain is an error.
                    type = target?.GetType() ?? throw new ScriptException(parts[j] + " is null");
                }
                return (target, type, parts[parts.Length - 1]);
            }
            throw new ScriptException("unknown type in " + chain);
        }

        private static MemberInfo Member(Type type, string name, Func<MemberInfo, bool> kind)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo m = t.GetMember(name, All).FirstOrDefault(kind);
                if (m != null)
                {
                    return m;
                }
            }
            throw new ScriptException(type.Name + " has no member " + name);
        }

        /// <summary>
        /// The full name is tried first, then a non-nested type with that simple name; beyond the
        /// listed assemblies only full names work, so a type elsewhere needs its namespace.
        /// </summary>
        private Type TypeNamed(string name)
        {
            foreach (Assembly a in assemblies)
            {
                Type t = a.GetType(name) ?? a.GetTypes().FirstOrDefault(x => x.Name == name && !x.IsNested);
                if (t != null)
                {
                    return t;
                }
            }
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        }

        private GameObject Find(string path) => FindOrNull(path) ?? throw new ScriptException("no object " + path);

        /// <summary>
        /// Script paths win; otherwise each root named like the first segment is tried, and the
        /// first one holding the rest of the path is used.
        /// </summary>
        private GameObject FindOrNull(string path)
        {
            if (paths.TryGetValue(path, out GameObject go))
            {
                return go;
            }
            string[] parts = path.Split('/');
            foreach (GameObject root in Engine.objects.Where(o => o.transform.parent is null && o.name == parts[0]).ToList())
            {
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// "null" gives null for any reference type, so a string can't be set to the word null.
        /// </summary>
        private object Parse(string text, Type type)
        {
            if (text == "null" && !type.IsValueType)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return Unquote(text);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type == typeof(bool) || type == typeof(int) || type == typeof(float) || type == typeof(double) || type == typeof(long))
            {
                // The invariant culture makes "1.5" read the same under any locale.
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Quaternion))
            {
                // "1,2" gives a Vector2, or a Vector3 with z 0; a Quaternion takes the numbers as
                // Euler angles; a Color needs three numbers, with alpha 1 when a fourth is
                // missing.
                float[] v = text.Split(',').Select(ParseFloat).ToArray();
                Vector3 xyz = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
                return type == typeof(Vector2) ? (object)(Vector2)xyz : type == typeof(Vector3) ? xyz
                    : type == typeof(Quaternion) ? Quaternion.Euler(xyz) : new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                // Items are separated by spaces, so "[1,2 3,4]" read as a Vector2[] gives two
                // vectors.
                List<string> texts = Split(text.Trim('[', ']'));
                IList list = type.IsArray ? Array.CreateInstance(item, texts.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < texts.Count; i++)
                {
                    if (type.IsArray)
                    {
                        list[i] = Parse(texts[i], item);
                    }
                    else
                    {
                        list.Add(Parse(texts[i], item));
                    }
                }
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                // Plain text is an asset name for Resources.Load; "@path" gives that object, or
                // its component of the wanted type.
                if (!text.StartsWith("@"))
                {
                    return Resources.Load(text, type) ?? throw new ScriptException("no asset " + text + " of type " + type.Name);
                }
                GameObject go = Find(text.Substring(1));
                object found = type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type);
                return found ?? throw new ScriptException(text + " has no " + type.Name);
            }
            throw new ScriptException("can't read a " + type.Name);
        }

        private static float ParseFloat(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        private static string Unquote(string text) => text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;

        // Words, with "quoted text" (unquoted) and [lists] kept whole; ends gets where each word ends.
        private static List<string> Split(string line, List<int> ends = null)
        {
            List<string> words = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i]))
                {
                    i++;
                    continue;
                }
                // Quoted and bracketed words end after their closing character; other words end
                // only at the next space character, so a tab inside does not split them.
                char close = line[i] == '"' ? '"' : line[i] == '[' ? ']' : ' ';
                int end = close == ' ' ? line.IndexOf(' ', i) : line.IndexOf(close, i + 1) + 1;
                // An unclosed quote or bracket, or no further space, runs to the end of the line.
                if (end <= 0)
                {
                    end = line.Length;
                }
                words.Add(Unquote(line.Substring(i, end - i)));
                // Records the index just past each word in the line, which Set uses to cut out the
                // value.
                ends?.Add(end);
                i = end;
            }
            return words;
        }
    }
}
