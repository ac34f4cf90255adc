/*
 * Each time the set is enabled, places a red and a blue bubble in one of two fixed position
 * pairings, randomises the tracked bubble state and tweens the set to the center. When the set is
 * disabled, it is parked off screen on a random side.
 */
using UnityEngine;

public class NewBubbleSetScript : MonoBehaviour {

	

	public GameObject redBubble;
	public GameObject blueBubble;

	/// <summary>
	/// Must hold at least four entries, because indices 0 to 3 are read.
	/// </summary>
	public Transform[] positions;

	public float offScreenPosition;

	void OnEnable()
	{
		SetupBubbles ();
	}

	void OnDisable()
	{
		ResetPosition ();
	}

	public void SetupBubbles()
	{
		RandomizeBubblePositions ();
		BubbleStateTracker.current.RandomizeState ();

		TweenManager.current.MoveBubbleSetToCenter ();
	}

	public void RandomizeBubblePositions()
	{
		//random bubbles positions
		int randomNumber = UnityEngine.Random.Range (0, 2);
		switch (randomNumber) 
		{
		case 0:
			redBubble.transform.position = positions [0].position;
			blueBubble.transform.position = positions [3].position;
			break;
		case 1:
			redBubble.transform.position = positions [2].position;
			blueBubble.transform.position = positions [1].position;
			break;
		default:
			Debug.Log ("FATAL ERROR. CODE SHOULD NOT ENTER HERE");
			break;
		}
	}

	public void ResetPosition()
	{
		//make position reset to a random position on either left or right
		int randomNumber = UnityEngine.Random.Range (0, 2);
		// With offScreenPosition 10, the set lands at x=10 or x=-10, with y and z at zero.
		transform.position = (randomNumber == 0) ? new Vector3 (offScreenPosition, 0, 0) : new Vector3 (-offScreenPosition, 0, 0);
	}
}
