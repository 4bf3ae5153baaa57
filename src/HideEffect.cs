/*
 * Deactivates this GameObject and its children once _holdTime real-time seconds have passed since
 * enabling; Show reactivates it and restarts the timer.
 */
using UnityEngine;

public class HideEffect : MonoBehaviour {

	public float _timer;
	public float _holdTime=5;

	void OnEnable () {
		_timer = Time.realtimeSinceStartup+_holdTime;
	}
	
	void Update () {
		if( _timer <= Time.realtimeSinceStartup )
		{
			this.transform.gameObject.SetActiveRecursively( false );
		}
	}

	[ContextMenu("Show")]
	public void Show()
	{
		this.transform.gameObject.SetActiveRecursively( true );
	}
}
