// Stand-in for the Unity engine (UnityEngine): objects, components, messages, coroutines and the frame loop.
// Not Unity's code: written from the calls the game makes, so that its scripts run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		private readonly List<GameObject> children = new List<GameObject>();
		private GameObject parent;
		private bool active = true;

		// A UI object is made with typeof(RectTransform): its transform is then a RectTransform
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? AddComponent<RectTransform>() : AddComponent<Transform>();
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (parent == null || parent.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			// Deactivating here only stops coroutines; Unity also sends OnDisable, and OnEnable on
			// reactivation, which this stub never sends.
			if (wasActive && !value)
			{
				foreach (Component component in GetComponentsInChildren<Component>())
				{
					component.OnDeactivated();
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				// Awake waits for the next RunFrame in this stub, whereas Unity calls Awake inside
				// AddComponent when the object is active.
				Engine.behaviours.Add(behaviour);
			}
			if (component is Animator animator)
			{
				Engine.animators.Add(animator);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<T> GetComponents<T>()
		{
			return components.OfType<T>();
		}

		// Searches this object and its descendants, inactive ones too
		public T GetComponentInChildren<T>()
		{
			// Unity's parameterless GetComponentInChildren skips inactive objects, unlike this
			// stub.
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		internal IEnumerable<T> GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(children.SelectMany(child => child.GetComponentsInChildren<T>()));
		}

		internal void SetParent(GameObject newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal virtual void OnDeactivated()
		{
		}
	}

	// Positions are screen positions; a parent's move does not carry its children
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void SetParent(Transform parent)
		{
			gameObject.SetParent(parent?.gameObject);
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = FindMethod(methodName);
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, arguments), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(c => c.owner == this && c.name == methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(c => c.owner == this);
		}

		// Calls the method after that many seconds of scaled time
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}

		internal override void OnDeactivated()
		{
			StopAllCoroutines();
		}

		// A method of this class or its bases, private or protected ones too
		internal MethodInfo FindMethod(string methodName)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName);
				if (method != null)
				{
					return method;
				}
			}
			return null;
		}
	}

	// The frame loop the engine runs: Awake, Start, Update by name, animation events, coroutines, Invoke and OnApplicationQuit
	public static class Engine
	{
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animator> animators = new List<Animator>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static int frameCount;

		// A new launch: the last scene, its loaded assets, its time and its input are gone
		public static void Reset()
		{
			Resources.loaded.Clear();
			behaviours.Clear();
			animators.Clear();
			invokes.Clear();
			coroutines.Clear();
			Time.Reset();
			Input.EndFrame();
			Application.isQuitting = false;
		}

		// Runs one frame of that many seconds; false once the app has ended
		public static bool RunFrame(float seconds)
		{
			frameCount++;
			Time.Advance(seconds);
			foreach (MonoBehaviour behaviour in Active(behaviours))
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					SendMessage(behaviour, "Awake");
				}
			}
			foreach (MonoBehaviour behaviour in Active(behaviours))
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					SendMessage(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Active(behaviours))
			{
				SendMessage(behaviour, "Update");
			}
			foreach (Animator animator in Active(animators))
			{
				animator.Animate();
			}
			foreach (Tuple<MonoBehaviour, string, float> invoke in invokes.Where(i => i.Item3 <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				SendMessage(invoke.Item1, invoke.Item2);
			}
			foreach (Coroutine coroutine in coroutines.ToList())
			{
				if (!coroutine.done && coroutine.frame < frameCount)
				{
					Step(coroutine);
				}
			}
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();
			if (Application.isQuitting)
			{
				foreach (MonoBehaviour behaviour in behaviours.ToList())
				{
					SendMessage(behaviour, "OnApplicationQuit");
				}
				return false;
			}
			return true;
		}

		private static List<T> Active<T>(List<T> all) where T : Behaviour
		{
			return all.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
		}

		internal static void SendMessage(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.FindMethod(methodName);
			try
			{
				method?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		// Runs the body at once up to its first yield; it goes on in the next frames, after their Updates
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			// A coroutine on an inactive object gives null silently here; Unity also logs an
			// error.
			if (!owner.gameObject.activeInHierarchy)
			{
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, name = name, routine = routine };
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine coroutine in coroutines.Where(c => which(c)))
			{
				coroutine.done = true;
			}
		}

		private static void Step(Coroutine coroutine)
		{
			coroutine.frame = frameCount;
			try
			{
				// The yielded value is never read, so every yield waits one frame; Unity would
				// honour WaitForSeconds and other yield instructions.
				coroutine.done |= !coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				coroutine.done = true;
				Debug.Log(e);
			}
		}
	}
}
