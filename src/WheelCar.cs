/*
 * Animates one wheel being unscrewed or reattached. While open or close is set, Update spins the
 * wheel about its local x axis at 1000 degrees per second and slides it along local x, outward at
 * 0.25 units per second or back. The drill sound plays until an end test passes. The test depends
 * on the wheel's corner and on the word after the first space in the object name. Passing it
 * clears the flag and sets target to 1 after unscrewing or 0 after attaching.
 */
using UnityEngine;

public class WheelCar : MonoBehaviour {
	[HideInInspector]
	public bool open;

	[HideInInspector]
	public bool close;

	[HideInInspector]
	public int target = 0;

	public AudioSource drillSound;

	/// <summary>
	/// Chooses which corner's unscrew and attach routines run.
	/// </summary>
	public WeelPosition weelPosition;

	private Vector3 defaultPosition;
	private bool isPlaying;

    private float distance = 0;
    private string uniqueName;

    // Use this for initialization
    void Start () {
		// The name must contain a space with text after it; for example, "Wheel Gazel" gives
		// Gazel.
		uniqueName = this.name.Split (' ') [1];
		distance = 0;
		// Each recognised model gets its own unscrew threshold, and any other name falls back to
		// -0.5.
		if (uniqueName == "2107")
			distance = -5;
		else if (uniqueName == "21099")
			distance = -500;
		else if (uniqueName == "Gazel")
			distance = 0.3f;
		else if (uniqueName == "Volga") {
			distance = 1f;
		} else
			distance = -0.5f;
		target = 0;
		// The starting local position is the reference for both the unscrew limit and the attach
		// stop.
		defaultPosition = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Both run every frame, so open and close set together would cancel each other's spin and
		// slide.
		_Unscrew ();
		_Attach ();
    }

	private void _Unscrew(){
		if (open) {
			// isPlaying keeps the sound from restarting every frame and is cleared only when an
			// end test passes.
			if (drillSound && !isPlaying) {
				isPlaying = true;
				Debug.Log ("Play");
				drillSound.Play ();
			}
			switch (weelPosition) {
			case WeelPosition.LEFT_FORWARD:
				_UnscrewLF ();
				break;
			case WeelPosition.LEFT_BACK:
				_UnscrewLB ();
				break;
			case WeelPosition.RIGHT_FORWARD:
				_UnscrewRF ();
				break;
			case WeelPosition.RIGHT_BACK:
				_UnscrewRB ();
				break;
			}
		}
	}

	private void _Attach(){
		if (close) {
			if (drillSound && !isPlaying) {
				isPlaying = true;
				drillSound.Play ();
			}
			switch (weelPosition) {
			case WeelPosition.LEFT_FORWARD:
				_AttachLF ();
				break;
			case WeelPosition.LEFT_BACK:
				_AttachLB ();
				break;
			case WeelPosition.RIGHT_FORWARD:
				_AttachRF ();
				break;
			case WeelPosition.RIGHT_BACK:
				_AttachRB ();
				break;
			}
		}
	}

	private void _UnscrewLF(){
		transform.Rotate(new Vector3(1000 * Time.deltaTime, 0f, 0f));
		// Example: at 60 fps each frame turns about 16.7 degrees and moves about 0.0042 units.
		transform.Translate (new Vector3(-0.25f * Time.deltaTime, 0f, 0f));

		bool reached = false;
		// Gazel and Volga stop once the wheel is more than distance from its start on either side,
		// which for Gazel at 0.3 takes 1.2 seconds. Other models stop once start minus current x
		// drops below distance.
		if (uniqueName == "Gazel" || uniqueName == "Volga")
			reached = System.Math.Abs(defaultPosition.x - transform.localPosition.x) > distance;
		else
			reached = defaultPosition.x - transform.localPosition.x < distance;
		Debug.Log(defaultPosition.x - transform.localPosition.x);
		Debug.Log(distance);
		if (reached) {
			// Clearing open stops any further motion on later frames.
			open = false;
			target = 1;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	/// <summary>
	/// Same motion and end test as the left front wheel, without logging.
	/// </summary>
	private void _UnscrewLB(){
		transform.Rotate(new Vector3(1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(-0.25f * Time.deltaTime, 0f, 0f));
		bool reached = false;
		if (uniqueName == "Gazel" || uniqueName == "Volga")
			reached = System.Math.Abs(defaultPosition.x - transform.localPosition.x) > distance;
		else
			reached = defaultPosition.x - transform.localPosition.x < distance;
		if (reached) {
			open = false;
			target = 1;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	private void _UnscrewRF(){
		transform.Rotate(new Vector3(1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(-0.25f * Time.deltaTime, 0f, 0f));

		bool reached = false;
		// Right-side wheels use mirrored tests: Gazel stops below -distance, Volga above distance,
		// and others above -distance, so the default -0.5 means exceeding 0.5.
		if (uniqueName == "Gazel")
			reached = defaultPosition.x - transform.localPosition.x < -distance;
		else if (uniqueName == "Volga")
			reached = defaultPosition.x - transform.localPosition.x > distance;
		else
			reached = defaultPosition.x - transform.localPosition.x > -distance;
		Debug.Log(defaultPosition.x - transform.localPosition.x);
		Debug.Log(distance);
		if (reached) {
			open = false;
			target = 1;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	/// <summary>
	/// Same as the right front routine, without logging.
	/// </summary>
	private void _UnscrewRB(){
		transform.Rotate(new Vector3(1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(-0.25f * Time.deltaTime, 0f, 0f));
		
		bool reached = false;
		if (uniqueName == "Gazel")
			reached = defaultPosition.x - transform.localPosition.x < -distance;
		else if (uniqueName == "Volga")
			reached = defaultPosition.x - transform.localPosition.x > distance;
		else
			reached = defaultPosition.x - transform.localPosition.x > -distance;
		if (reached) {
			open = false;
			target = 1;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	/// <summary>
	/// Attaching reverses the spin and slide and stops once x crosses the start position, with
	/// Gazel using the opposite sign. The wheel can overshoot by up to one frame's step and is not
	/// snapped back.
	/// </summary>
	private void _AttachLF(){
		transform.Rotate(new Vector3(-1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(0.25f * Time.deltaTime, 0f, 0f));
		bool reached = false;
		if (uniqueName == "Gazel")
			reached = defaultPosition.x - transform.localPosition.x < 0;
		else
			reached = defaultPosition.x - transform.localPosition.x > 0;
		if (reached) {
			close = false;
			// target returns to 0, the value Start gives it.
			target = 0;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	private void _AttachLB(){
		transform.Rotate(new Vector3(-1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(0.25f * Time.deltaTime, 0f, 0f));
		bool reached = false;
		if (uniqueName == "Gazel")
			reached = defaultPosition.x - transform.localPosition.x < 0;
		else
			reached = defaultPosition.x - transform.localPosition.x > 0;
		if (reached) {
			close = false;
			target = 0;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	/// <summary>
	/// Right-side attach flips the left side's comparisons, again with Gazel reversed.
	/// </summary>
	private void _AttachRF(){
		transform.Rotate(new Vector3(-1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(0.25f * Time.deltaTime, 0f, 0f));
		bool reached = false;
		if (uniqueName == "Gazel")
			reached = defaultPosition.x - transform.localPosition.x > 0;
		else
			reached = defaultPosition.x - transform.localPosition.x < 0;
		if (reached) {
			close = false;
			target = 0;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}

	/// <summary>
	/// Same as the right front attach.
	/// </summary>
	private void _AttachRB(){
		transform.Rotate(new Vector3(-1000 * Time.deltaTime, 0f, 0f));
		transform.Translate (new Vector3(0.25f * Time.deltaTime, 0f, 0f));
		bool reached = false;
		if (uniqueName == "Gazel")
			reached = defaultPosition.x - transform.localPosition.x > 0;
		else
			reached = defaultPosition.x - transform.localPosition.x < 0;
		if (reached) {
			close = false;
			target = 0;
			if (drillSound && isPlaying) {
				isPlaying = false;
				drillSound.Stop ();
			}
		}
	}
}
