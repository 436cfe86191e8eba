/*
 * Spawns copies of the blood splatter prefab at a given position, keeping the prefab's x and y
 * rotation and setting its z angle to 180 times -1 raised to a random integer.
 */
using System;
using UnityEngine;

public class BloodSplatterManager : MonoBehaviour
{
	public GameObject BloodSplatter;
	
	public GameObject SpawnNewBloodSplatter(Vector3 pos)
	{
		Quaternion currentRot = BloodSplatter.transform.rotation;
		var rnd = UnityEngine.Random.Range(0, 1);
		currentRot.eulerAngles = new Vector3(currentRot.eulerAngles.x, currentRot.eulerAngles.y, (float)(180*Math.Pow(-1, rnd)));
		return Instantiate(BloodSplatter, pos, currentRot);
		
	}

}
