/*
 * Fades the attached tk2d sprite in from fully transparent and back out, then destroys its object;
 * the alpha rises and falls by intensity per second.
 */
using UnityEngine;

public class Boss5GlowHandler : MonoBehaviour {
 
    tk2dSprite target;
    Color color;
    float offset = 1;
    public float intensity = 1;
	// Use this for initialization
	void Start () {
        target = GetComponent<tk2dSprite > ();
        color = target.color;
        color.a = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // When alpha passes 1 it is clamped and offset flips so it falls; with intensity 1 the
        // object lives about two seconds.
        color.a += offset * intensity * Time.deltaTime;
        if (color.a > 1)
        {
            color.a = 1;
            offset *= -1;
        }
        else if (color.a < 0)
            Destroy(gameObject);
        target.color = color;
	}
}
