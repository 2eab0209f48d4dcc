// Working replacement for the EasyTouch plug-in: the host's finger. A tap or a swipe reaches every
// active scene object as the message On_TouchStart / On_SwipeEnd with a Gesture; an EasyButton raises
// its static events with the button's name while the host presses, holds and releases it.
using UnityEngine;

public enum SwipeDirection { None, Left, Right, Up, Down }

public class Gesture
{
	public GameObject pickObject;
	public SwipeDirection swipe;
}

public static class EasyTouch
{
	/// <summary>
	/// Picks the object only where a finger could: it is active, and its collider, where it has one,
	/// is enabled.
	/// </summary>
	public static void Tap(GameObject target)
	{
		bool reachable = target.activeInHierarchy && (target.collider == null || target.collider.enabled);
		Send("On_TouchStart", new Gesture { pickObject = reachable ? target : null });
	}

	public static void Swipe(SwipeDirection direction) { Send("On_SwipeEnd", new Gesture { swipe = direction }); }

	static void Send(string message, Gesture gesture)
	{
		foreach (GameObject go in Engine.objects.FindAll(go => go.InScene && go.activeInHierarchy))
		{
			go.SendMessage(message, gesture);
		}
	}
}

public class EasyButton : MonoBehaviour
{
	public delegate void ButtonHandler(string buttonName);

	public static event ButtonHandler On_ButtonDown;
	public static event ButtonHandler On_ButtonPress;
	public static event ButtonHandler On_ButtonUp;

	bool held;

	/// <summary>
	/// The host's press; a hidden button can't be pressed. On_ButtonPress follows each frame until
	/// Release.
	/// </summary>
	public void Press()
	{
		if (gameObject.activeInHierarchy)
		{
			held = true;
			Raise(On_ButtonDown);
		}
	}

	public void Release()
	{
		if (held)
		{
			held = false;
			Raise(On_ButtonUp);
		}
	}

	void Update()
	{
		if (held)
		{
			Raise(On_ButtonPress);
		}
	}

	void Raise(ButtonHandler handler)
	{
		if (handler != null)
		{
			handler(name);
		}
	}
}
