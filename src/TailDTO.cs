/*
 * Unity component exposing X and Y float magnitudes in the inspector.
 */
using UnityEngine;

public class TailDTO : MonoBehaviour
{
    public TailDTO()
    {
    }
    public float XMAGNITUDE;
    public float YMAGNITUDE;
}
