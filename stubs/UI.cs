// Stand-in for Unity's UI and events: the components keep what a player would see; nothing is drawn.
namespace UnityEngine.Events {
    public class UnityEvent {
        readonly List<Action> calls = new();

        public void AddListener(Action call) => calls.Add(call);

        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    public class UnityEvent<T> {
        readonly List<Action<T>> calls = new();

        public void AddListener(Action<T> call) => calls.Add(call);

        public void Invoke(T value) => calls.ToList().ForEach(call => call(value));
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
    }

    public class Button : Selectable {
        public readonly UnityEvent onClick = new();
    }

    public class Slider : Selectable {
        float current;
        public readonly UnityEvent<float> onValueChanged = new();

        public float value {
            get => current;
            // This stub stores any value as given, unlike Unity's Slider, which clamps the value
            // to minValue and maxValue (0 to 1 by default).
            set {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Text : MonoBehaviour {
        public string text = "";
    }

    public class Image : MonoBehaviour {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class RawImage : MonoBehaviour { }

    public class CanvasScaler : MonoBehaviour { }
}
