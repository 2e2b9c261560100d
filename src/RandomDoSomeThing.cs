/*
 * Calls the overridable DoStuff repeatedly, each time after a fresh random interval drawn from
 * intervalRange has passed.
 */
using UnityEngine;

public class RandomDoSomeThing : MonoBehaviour {

	[Header("Default configs")]
	public Vector2 intervalRange;

	protected float timeElapsed;
	protected float interval;

	protected void Start () {
		CalculateInterval();
	}

	protected void Update () {
		CheckingTimeThenDoStuffs();
		// The check runs before this frame's time is added, so after a call the counter restarts
		// at this frame's delta.
		timeElapsed += Time.deltaTime;
	}

	protected void CheckingTimeThenDoStuffs()
	{
		if(timeElapsed <= interval) { return; }
		
		CalculateInterval();
		timeElapsed = 0;
		DoStuff();
	}

	protected void CalculateInterval()
	{
		interval = UnityEngine.Random.Range(intervalRange.x, intervalRange.y);
	}

	protected virtual void DoStuff() { }
}
