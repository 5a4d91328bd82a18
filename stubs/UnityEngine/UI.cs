// 替身：UGUI（Image、Button、UnityEvent）、TextMeshPro（TMP_Text、TMP_Dropdown）、Visual Scripting
// 的 AddComponent 扩展，以及 Cinemachine / UnityEngine.Serialization 命名空间（src/ 只 using 它们）
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [SerializeField] float m_FillAmount = 1;
        // 与 Unity 一样限制在 0-1
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp(value, 0, 1);
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new();
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        /// <summary>
        /// Setting value here notifies no one, while TextMeshPro's dropdown raises onValueChanged
        /// when value changes.
        /// </summary>
        public int value;
    }
}

namespace Unity.VisualScripting
{
    using UnityEngine;

    public static class ComponentExtensions
    {
        public static T AddComponent<T>(this Component component) where T : Component => component.gameObject.AddComponent<T>();
    }
}

namespace Cinemachine
{
    static class Namespace { }
}

namespace UnityEngine.Serialization
{
    static class Namespace { }
}
