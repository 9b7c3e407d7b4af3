// Stand-in for Unity's UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems).
// Not Unity's code: written from the calls the game makes. Nothing is drawn: the host reads these parts.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public FontStyle fontStyle;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			private readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call)
			{
				listeners.Add(call);
			}

			public void RemoveAllListeners()
			{
				listeners.Clear();
			}

			public void Invoke()
			{
				foreach (Action call in listeners.ToArray())
				{
					call();
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 delta;
	}
}
