// Stand-in for the native dialog plug-in and its event dispatcher: it prints the dialog
// ("dialog: …") and the player answers it with "dialog yes" or "dialog no".
// Written for this project from the game's calls.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object dispatcher;
		public object data;
	}

	public class EventDispatcher
	{
		readonly List<KeyValuePair<string, Action<CEvent>>> listeners = new List<KeyValuePair<string, Action<CEvent>>>();

		public void addEventListener(string type, Action<CEvent> listener)
		{
			listeners.Add(new KeyValuePair<string, Action<CEvent>>(type, listener));
		}

		public void removeEventListener(string type, Action<CEvent> listener)
		{
			listeners.RemoveAll(l => l.Key == type && l.Value == listener);
		}

		public void dispatch(string type, object data)
		{
			foreach (KeyValuePair<string, Action<CEvent>> l in listeners.ToArray())
				if (l.Key == type)
					l.Value(new CEvent { dispatcher = this, data = data });
		}
	}
}

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog : UnionAssets.FLE.EventDispatcher
{
	/// <summary>The dialog on screen, if any.</summary>
	public static AndroidDialog open;

	public static AndroidDialog Create(string title, string message)
	{
		Console.WriteLine("dialog: " + title + " " + message);
		open = new AndroidDialog();
		return open;
	}

	/// <summary>The person's answer: "complete" with the result.</summary>
	public static void Answer(AndroidDialogResult result)
	{
		AndroidDialog dialog = open;
		open = null;
		if (dialog != null)
			dialog.dispatch("complete", (int)result);
	}
}
