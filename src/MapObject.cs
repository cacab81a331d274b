/*
 * Plain holder pairing a UI Image icon with the GameObject it marks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObject
{
	public Image icon{ get; set;}
	public GameObject owner{get; set;}

}
