/*
 * Class with only an empty parameterless constructor and no other members.
 */
using UnityEngine;
using LitJson;

public class LitJsonParser
{
	public LitJsonParser ()
	{
	}
}
