// 替身：Unity 播放器的帧循环（消息、协程、Invoke、物理步、补间、销毁）与 Time、Input、Debug、
// Application、Resources。EngineHost 只给宿主（example/ 与测试）用：注册场景与资源、按键、跑帧
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, S, W, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new(), down = new();
        internal static bool mouseHeld, mouseDown, mouseUp;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxisRaw(string axis) => axis switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            _ => 0,
        };
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Write(message?.ToString());
        public static void LogError(object message) => EngineHost.Write("[Error] " + message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => EngineHost.assets.TryGetValue(path, out Object o) ? o as T : null;
    }

    public static class EngineHost
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle = new();
            public float resumeAt;
            public bool waitFixed;
            public int frame;
        }

        static readonly List<GameObject> scene = new();
        internal static readonly Dictionary<string, Object> assets = new();
        static readonly Dictionary<string, Action> builders = new();
        static readonly List<Routine> routines = new();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new();
        static readonly List<(Object target, float at)> destroys = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static List<Component> pendingWake;
        static double clock, fixedClock;
        static int frameCount;

        // 为 true 时新建的 GameObject 是资源（预制体）：不收消息、不参与物理、Find 找不到
        internal static bool MakingAssets;
        public static readonly List<string> Logs = new();
        public static string SceneName { get; private set; } = "";

        internal static void Write(string line)
        {
            Logs.Add(line);
            Console.WriteLine(line);
        }

        // ---------------- 宿主接口 ----------------
        public static void RegisterScene(string name, Action builder) => builders[name] = builder;
        public static void RegisterAsset(string path, Object asset) => assets[path] = asset;
        /// <summary>在 make 中新建的 GameObject 都是资源（预制体）</summary>
        public static void MakeAssets(Action make)
        {
            MakingAssets = true;
            try { make(); } finally { MakingAssets = false; }
        }

        /// <summary>活动场景中处于激活状态的某类组件</summary>
        public static List<T> FindAll<T>() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        public static void LoadScene(string name)
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent is null).ToList()) DestroyNow(go);
            scene.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); touching.Clear();
            SceneName = name;
            Batch(builders[name]);
        }

        public static void PressKey(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void ReleaseKey(KeyCode key) => Input.held.Remove(key);
        public static void Mouse(Vector3 screenPosition, bool? pressed)
        {
            Input.mousePosition = screenPosition;
            if (pressed == true) { Input.mouseDown = !Input.mouseHeld; Input.mouseHeld = true; }
            if (pressed == false) { Input.mouseUp = Input.mouseHeld; Input.mouseHeld = false; }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            clock += 1 / 60.0;
            Time.time = (float)clock;
            Time.deltaTime = 1 / 60f;
            foreach (Behaviour b in Behaviours(false))
                if (!b.started && b.awoken && Receives(b)) { b.started = true; Send(b, "Start"); }
            while (fixedClock + 0.02 <= clock + 1e-9)
            {
                fixedClock += 0.02;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                PhysicsStep(Time.fixedDeltaTime);
                foreach (Routine r in routines.Where(r => r.waitFixed).ToList()) { r.waitFixed = false; Step(r); }
                Time.deltaTime = 1 / 60f;
            }
            SendAll("Update");
            foreach (Routine r in routines.ToList())
                if (!r.waitFixed && r.frame < frameCount && Time.time >= r.resumeAt && routines.Contains(r)) Step(r);
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, FindMethod(inv.owner.GetType(), inv.method));
            }
            Tween.StepAll(Time.deltaTime);
            SendAll("LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.down.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }

        // ---------------- 对象与生命周期 ----------------
        internal static void Register(GameObject go)
        {
            if (!go.isAsset) scene.Add(go);
        }
        internal static IEnumerable<GameObject> Live() => scene.Where(g => !g.Dead);

        static List<Behaviour> Behaviours(bool startedOnly) =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>()
                .Where(b => b.enabled && (!startedOnly || b.started)).ToList();
        static bool Receives(Behaviour b) => !b.Dead && b.enabled && b.gameObject.activeInHierarchy;

        static void SendAll(string message)
        {
            foreach (Behaviour b in Behaviours(true)) if (Receives(b)) Send(b, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        static void Send(Component c, string message, params object[] args) => Call(c, FindMethod(c.GetType(), message), args);
        static void Call(Component c, MethodInfo m, params object[] args)
        {
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Write("[Error] " + e.InnerException); }
        }

        // 场景加载与 Instantiate 时，先建好整棵层级再统一 Awake/OnEnable
        static void Batch(Action build)
        {
            if (pendingWake != null) { build(); return; }
            pendingWake = new List<Component>();
            try { build(); }
            finally
            {
                List<Component> list = pendingWake;
                pendingWake = null;
                foreach (Component c in list) Wake(c);
            }
        }

        internal static void Wake(Component c)
        {
            if (c.gameObject.isAsset || c.awoken || c.Dead || !c.gameObject.activeInHierarchy) return;
            if (pendingWake != null) { pendingWake.Add(c); return; }
            c.awoken = true;
            Send(c, "Awake");
            if (c is Behaviour b && Receives(b)) Send(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.isAsset) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToList())
            {
                if (active) { if (!c.awoken) Wake(c); else if (c is Behaviour b && b.enabled) Send(b, "OnEnable"); }
                else if (c is Behaviour b && b.enabled && b.awoken) Send(b, "OnDisable");
            }
            if (!active) StopCoroutine(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.Dead || !b.gameObject.activeInHierarchy) return;
            Send(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component comp)
            {
                comp.destroyed = true;
                if (comp.awoken) Send(comp, "OnDestroy");
                return;
            }
            GameObject go = (GameObject)obj;
            go.destroyed = true;
            foreach (Component c in go.components.Where(c => c.awoken).ToList()) Send(c, "OnDestroy");
            StopCoroutine(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToList())
                DestroyNow(child.gameObject);
            scene.Remove(go);
        }

        // ---------------- 序列化（AddComponent 补空字段、Instantiate 复制字段） ----------------
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsList(t) && Serializable(t.GetGenericArguments()[0])
            || !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true && (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false));
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool PlainClass(Type t) => t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string);

        internal static void FillSerialized(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
                if (f.GetValue(c) == null && PlainClass(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Transform parent)
        {
            GameObject copy = null;
            bool making = MakingAssets;
            MakingAssets = false;
            try
            {
                Batch(() =>
                {
                    var map = new Dictionary<Object, Object>();
                    copy = CopyTree(original, map);
                    foreach (var (from, to) in map)
                        if (from is Component src && from is not Transform)
                            foreach (FieldInfo f in SerializedFields(src.GetType()))
                                f.SetValue(to, Map(f.GetValue(src), map));
                    copy.name = original.name + "(Clone)";
                    copy.transform.position = position;
                    if (parent) copy.transform.parent = parent;
                });
            }
            finally { MakingAssets = making; }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActiveSilently(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.position = source.transform.position;
            go.transform.localScale = source.transform.localScale;
            go.transform.angle = source.transform.angle;
            foreach (Component c in source.components.Where(c => c is not Transform && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
                Wake(n);
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.parent = go.transform;
            return go;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value != null && IsList(value.GetType()))
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Map(item, map));
                return list;
            }
            if (value != null && PlainClass(value.GetType()))
                return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            return value;
        }

        // ---------------- 协程与 Invoke ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
            r.frame = frameCount;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Write("[Error] " + e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.waitFixed = r.body.Current is WaitForFixedUpdate;
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void StopCoroutine(Predicate<Routine> match) => routines.RemoveAll(match);

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        // ---------------- 物理步 ----------------
        static void PhysicsStep(float dt)
        {
            List<Component> live = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            foreach (Rigidbody2D rb in live.OfType<Rigidbody2D>())
                if (rb.bodyType != RigidbodyType2D.Static) rb.transform.position += (Vector3)(rb.velocity * dt);
            foreach (DistanceJoint2D j in live.OfType<DistanceJoint2D>())
                if (j.enabled && j.connectedBody)
                {
                    Vector2 anchor = j.transform.position;
                    j.connectedBody.position = anchor + (j.connectedBody.position - anchor).normalized * j.distance;
                }
            List<CircleCollider2D> cols = live.OfType<CircleCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int k = i + 1; k < cols.Count; k++)
                {
                    CircleCollider2D a = cols[i], b = cols[k];
                    float reach = a.radius * a.transform.LossyScale + b.radius * b.transform.LossyScale;
                    if ((a.isTrigger || b.isTrigger) && Vector2.Distance(a.transform.position, b.transform.position) < reach) now.Add((a, b));
                }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach (var (a, b) in now.Where(p => !before.Contains(p))) Touch("OnTriggerEnter2D", a, b);
            foreach (var (a, b) in before.Where(p => !now.Contains(p))) Touch("OnTriggerExit2D", a, b);
        }

        static void Touch(string message, Collider2D a, Collider2D b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (Behaviour c in self.gameObject.components.OfType<Behaviour>().ToList())
                    if (a && b && Receives(c)) Send(c, message, other);
        }
    }
}
