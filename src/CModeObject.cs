using UnityEngine;

/// <summary>
/// A mode under ModeControl: CModeControl.Set closes the current one and inits the next.
/// </summary>
public abstract class CModeObject : MonoBehaviour {
	public abstract void Init();
	public abstract void Close();
	public abstract void Pause(bool isPause);
}
