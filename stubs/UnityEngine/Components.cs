// Stand-in for the engine (Unity): the built-in components, UI, events and the Android bridge
// that the game's scripts use. Nothing is drawn or played. Not the engine itself.
using System;

namespace UnityEngine
{
    public class Canvas : Component
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound device: nothing is played.</summary>
        public void Play()
        {
        }
    }

    /// <summary>A box of the given size centred on its object's world position.</summary>
    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        internal Vector2 velocity;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    /// <summary>No Java VM here: calls hand back a new object naming what was asked.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public string name { get; }

        public AndroidJavaObject(string name)
        {
            this.name = name;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(methodName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call)
            {
                listeners += call;
            }

            public void Invoke()
            {
                foreach (Action call in listeners?.GetInvocationList() ?? new Delegate[0])
                {
                    Engine.Guard(call);
                }
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }

        public void SetNativeSize()
        {
        }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
