// 替身：Unity 的对象模型（Object、GameObject、Component、Behaviour、MonoBehaviour、Transform）与特性
// 只保留 src/ 调用的成员；生命周期与消息由 EngineHost 驱动
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        // 已销毁对象与 null 相等，与 Unity 一致
        internal virtual bool Dead => destroyed;
        internal static bool Alive(Object o) => o is not null && !o.Dead;
        // 访问已销毁对象的引擎成员时抛出，与 Unity 一致
        internal void ThrowIfDead()
        {
            if (Dead) throw new MissingReferenceException($"The object of type '{GetType().Name}' has been destroyed but you are still trying to access it.");
        }
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is null ? !Alive(this) : ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static GameObject Instantiate(GameObject original) => EngineHost.Clone(original, original.transform.position, null);
        /// <summary>
        /// The rotation argument is ignored in this stub, while Unity applies it to the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position, null);
        public static GameObject Instantiate(GameObject original, Transform parent) => EngineHost.Clone(original, parent.position + original.transform.position, parent);
        public static void Destroy(Object obj, float t = 0f) => EngineHost.ScheduleDestroy(obj, t);
        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal readonly bool isAsset;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            isAsset = EngineHost.MakingAssets;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.Register(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            // On a destroyed object this stub returns quietly, while Unity throws
            // MissingReferenceException.
            if (activeSelf == value || Dead) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) EngineHost.ActiveChanged(this);
        }
        internal void SetActiveSilently(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            EngineHost.FillSerialized(c);
            components.Add(c);
            EngineHost.Wake(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Dead => destroyed || gameObject.Dead;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() { ThrowIfDead(); return gameObject.GetComponent<T>(); }
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EngineHost.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { ThrowIfDead(); return EngineHost.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)EngineHost.FindMethod(GetType(), methodName).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutine(r => r.handle == routine);
        public void StopCoroutine(IEnumerator routine) => EngineHost.StopCoroutine(r => r.body == routine);
        public void Invoke(string methodName, float time) => EngineHost.Invoke(this, methodName, time);
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new();
        internal float angle; // 绕 z 轴角度
        public Vector3 localScale = Vector3.one;

        // 子物体随父物体移动
        public Vector3 position
        {
            get => worldPosition;
            set => Shift(value - worldPosition);
        }
        void Shift(Vector3 d)
        {
            worldPosition += d;
            foreach (Transform c in children) c.Shift(d);
        }
        // 设置父物体时保持世界坐标
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 right => new(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
        /// <summary>
        /// Only the z angle is kept here and x and y are ignored, while Unity rotates about all
        /// three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => angle = (angle + z) % 360f;
        internal float LossyScale =>
            Mathf.Max(Mathf.Abs(localScale.x), Mathf.Abs(localScale.y)) * (parentTransform is null ? 1 : parentTransform.LossyScale);
    }

    public class ScriptableObject : Object { }
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class Coroutine { }
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub, while Unity's attribute keeps it in its header
        /// field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}
