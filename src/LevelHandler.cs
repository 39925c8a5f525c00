/*
 * Plain holder exposing a single public BulletFactory field.
 */
using UnityEngine;

public class LevelHandler
{
	public BulletFactory mBulletFactory;
}
