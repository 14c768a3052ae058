// Stand-in for the Unity engine's UI, scene and event-system modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.EventSystems, UnityEngine.Events): each holds what the
// game sets and reads; scenes load through the host at the next step.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite selectedSprite;
		public Sprite disabledSprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public SpriteState spriteState;
		public Graphic targetGraphic;
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } }

		/// <summary>
		/// Empty here; Unity's Select makes this object the event system's current selection.
		/// </summary>
		public virtual void Select() { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float minValue;
		public float maxValue = 1f;
		float sliderValue;
		public float value { get { return sliderValue; } set { sliderValue = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class Canvas : Behaviour { }

	public class CanvasScaler : Behaviour { }
}

namespace UnityEngine
{
	public class Font : Object { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		static EventSystem currentSystem;
		GameObject selected;

		public static EventSystem current
		{
			get { return currentSystem != null ? currentSystem : UnityEngine.Object.FindObjectOfType<EventSystem>(); }
			set { currentSystem = value; }
		}

		public GameObject currentSelectedGameObject { get { return selected; } }

		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public bool IsValid() { return name != null; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }

		/// <summary>
		/// The mode is ignored, so Additive loads the same way as Single here; in Unity an additive
		/// load keeps the scenes already open.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.RequestScene(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Host.RequestScene(sceneName);
			return new AsyncOperation();
		}

		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone = true;
		public float progress = 1f;
		public bool allowSceneActivation = true;
	}
}
