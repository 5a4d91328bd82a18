// 替身：Unity 的内建组件（Camera、Animator、音频、2D 刚体/碰撞体/关节、LineRenderer）与场景管理。
// 不渲染、不出声、没有碰撞反弹：只保存 src/ 读写的状态，物理步见 EngineHost
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => EngineHost.Live().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        // 屏幕 1920 x 1080，像素偏移乘以 2 x orthographicSize / 屏幕高
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float k = 2 * orthographicSize / 1080f;
            Vector3 c = transform.position;
            return new Vector3(c.x + (screen.x - 960) * k, c.y + (screen.y - 540) * k, c.z + screen.z);
        }
    }

    public class Animator : Behaviour
    {
        public string currentState = "";
        public string lastTrigger = "";
        public void Play(string stateName) => currentState = stateName;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        // 质量为 1：力按物理步长累加到速度上
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class DistanceJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public float distance = 1;
        public bool autoConfigureDistance = true;
    }

    public class LineRenderer : Behaviour
    {
        public float widthMultiplier = 1;
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // 销毁当前场景的对象，再运行宿主为该名字注册的场景构建
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
        public static Scene GetActiveScene() => new() { name = EngineHost.SceneName };
    }
}
