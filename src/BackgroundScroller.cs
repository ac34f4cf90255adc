/*
 * Slides the sprite rightward from its start position and jumps back after each full sprite width,
 * so a tiled background seems to scroll without end.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
	#region Public Variables


    public float scrollSpeed;


    #endregion


    #region Private Variables


    private float tileSize;
    private Vector3 startPosition;


    #endregion


    #region Unity Methods


    // Use this for initialization
    void Start () 
    {

        startPosition = transform.position;
        tileSize = GetComponent<SpriteRenderer>().bounds.size.x;

    }
	

    // Update is called once per frame
    void Update () 
    {
		
        // Mathf.Repeat wraps the offset into [0, tileSize): with speed 2 and width 10, at 6
        // seconds 12 becomes offset 2.
        float new_position = Mathf.Repeat (Time.time * scrollSpeed, tileSize);
        transform.position = startPosition + Vector3.right * new_position;
	
    }


    #endregion
}
