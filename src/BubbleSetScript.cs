using System;
using System.Collections.Generic;

using UnityEngine;

public class BubbleSetScript : MonoBehaviour
{
	#region Public Variables


	public GameObject redBubble;
	public GameObject[] blueBubbles;
	public Transform[] positions;
	public float offScreenPosition;


    #endregion


    #region Private Variables


    /// <summary>
    /// Scratch list, emptied after each shuffle.
    /// </summary>
    public List<Transform> tempPosList;


    #endregion


    #region Unity Methods


    // Use this for initialization
	void Start() {
		tempPosList = new List<Transform> ();
	}


	// Called everytime bubble set is active
	void OnEnable() {
		SetupBubbles ();
	}


	// Called everytime bubble set is deactivated
	void OnDisable() {
		// Moves the set off screen, so the next OnEnable tweens it in from a side.
		ResetPosition();
	}

	
	#endregion


	#region Ball Set Methods


	/// <summary>
	/// Sets up the bubble set
	/// </summary>
	public void SetupBubbles () {

		RandomizeBubblePositions ();		
		BubbleStateTracker.current.RandomizeState();					//Randomizes the state of each bubble in the set (Ex. Red and Blue or Blue and Red)

		TweenManager.current.MoveBubbleSetToCenter ();					//Moves bubble set to the center of the screen

	}

	
	/// <summary>
	/// Randomizes the bubble set
	/// </summary>
	public void RandomizeBubblePositions () {

		// positions must be non-empty. blueBubbles needs at least positions.Length - 1 entries.
		for (int i = 0; i < positions.Length; i++) {
			tempPosList.Add(positions[i]);
		}
		
		int index = UnityEngine.Random.Range(0, tempPosList.Count);

		Transform newRandomPosition = tempPosList[index];
		redBubble.transform.position = newRandomPosition.position;

		// The remaining positions keep their order. With 3 positions and index 1, blue 0 goes to
		// position 0 and blue 1 to position 2.
		tempPosList.RemoveAt(index);

		for (int i = 0; i < tempPosList.Count; i++) {
			blueBubbles[i].transform.position = tempPosList[i].position;
		}
        
        // Without this, each call would add positions again and the list would keep growing.
        tempPosList.Clear();
		
		Debug.Log ("New red position: " + index);	//Debug

	}
	
	
	/// <summary>
	/// Resets the bubble set position
	/// </summary>
	public void ResetPosition () {

		// The int overload excludes the max, so this is 0 or 1.
		int rand = UnityEngine.Random.Range (0, 2);	//Get random number

		transform.position = rand == 0 ? new Vector3 (offScreenPosition, 0, 0) : new Vector3 (-offScreenPosition, 0, 0);

		Debug.Log (rand == 0 ? "Bubble set reset to the left" : "Bubble set reset to the right");

	}
	
	
	#endregion
}
