/*
 * Holds one BubbleState, reached through the static current that Awake sets; RandomizeState sets
 * it to Red or Blue with equal odds and logs it.
 */
using UnityEngine;

/// <summary>
/// The names are the bubbles' tags.
/// </summary>
public enum BubbleState {
	Red,
	Blue
}

public class BubbleStateTracker : MonoBehaviour {

	public static BubbleStateTracker current;

	public BubbleState currentBubbleState;

	void Awake()
	{
		current = this;
	}

	public void RandomizeState()
	{
		currentBubbleState = (BubbleState)UnityEngine.Random.Range (0, 2);
		Debug.Log ("New bubble state: " + currentBubbleState);
	}
}
