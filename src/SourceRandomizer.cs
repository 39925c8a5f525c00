using System;
using UnityEngine;

/// <summary>
/// Scatters the source's child points around the position of its first child.
/// </summary>
public class SourceRandomizer : MonoBehaviour
{
    public RandomMovement sourceContainer;
	
	// Use this for initialization
	void Start ()
	{
       sourceContainer = GetComponent<RandomMovement>();
       Transform source = sourceContainer.source.transform;
       // save the first child position as our start position
       Vector3 firstChildPosition = source.GetChild(0).position;
       // set the rest of positions to it relatively
       for(int n = 1; n < source.childCount; n++)	{
           // Range(100,200) yields 100 to 199; an even roll flips the sign, so 150 becomes -150
           // while 137 stays +137.
           int randomX = UnityEngine.Random.Range(100,200);
		   int signX = (randomX%2 == 0) ? -1 : 1;
		   randomX = randomX*signX;
           int randomY = UnityEngine.Random.Range(100,200);
		   int signY = (randomY%2 == 0) ? -1 : 1;
           randomY = randomY*signY;
           // Z is kept, so only the 2D layout changes.
           source.GetChild(n).position = new Vector3(firstChildPosition.x + randomX , firstChildPosition.y + randomY , source.GetChild(n).position.z);
       }
	}
	
}
