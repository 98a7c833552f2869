/*
 * Simulates footstep sounds. While not stopped, it takes a step every curDelay seconds, casting a
 * ray 4 units down and playing a random clip from the group that matches the surface's tag.
 * SetWalkDelay and SetRunDelay start stepping at their pace, and Stop halts it.
 */
using UnityEngine;

public class StepsImitation : MonoBehaviour {
	public float runDelay = 0.25f;
	public float walkDelay = 0.5f;

	public PlaySound playSound;
	public bool isStoped = true;
	public float curDelay;

	private float stepLast;
	private Ray tmpRay;
	private StringSet empty = new StringSet();
	private StringSet _floorTags;

	void Start () {
		curDelay = walkDelay;
	}
	
	void Update () {
		if (!isStoped) {
			float curTime = Time.time;

			// After a step at 10.0 with the 0.5 s walk delay, the next fires on the first frame at
			// or after 10.5; running at 0.25 s doubles the rate.
			if (curTime >= stepLast + curDelay) {
				MakeStep();
				stepLast = curTime;
			}
		}
	}

	private StringSet floorTags {
		get {
			if (_floorTags == null) {
				_floorTags = new StringSet();
				_floorTags.Add("Grass");
				_floorTags.Add("Stairs");
				_floorTags.Add("Floor");
				_floorTags.Add("FloorB");
			}
			return _floorTags;
		}
	}
	
	public void StepCastAndPlay() {
		tmpRay.origin = transform.position;
		tmpRay.direction = Vector3.down;
		RaycastHit hit;
        if (Physics.Raycast(tmpRay, out hit, 4f)) {
			// A surface with any other tag, or no hit within 4 units, plays nothing.
			string tag = hit.collider.tag;
			{
				if (tag == "Grass")
				{
					playSound.PlayRand("grass");
				}
				else if (tag == "Stairs")
				{
					playSound.PlayRand("stairs");
				}
				else if (tag == "Floor")
				{
					playSound.PlayRand("floor");
				}
				else if (tag == "FloorB")
				{
					playSound.PlayRand("floorB");
				}
			}
		}

	}

	public void MakeStep() {
		StepCastAndPlay();
	}

	public void SetRunDelay() {
		curDelay = runDelay;
		isStoped = false;
	}

	public void SetWalkDelay() {
		curDelay = walkDelay;
		isStoped = false;
	}

	public void Stop() {
		isStoped = true;
	}
}
