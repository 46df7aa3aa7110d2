/*
 * Starts the level whose number is this object's name, counted from 1; for example, the name "3"
 * plays index 2.
 */
using System;

using UnityEngine;

public class LevelButton : MonoBehaviour 
{
	public void OnClick() 
	{
		int l = Convert.ToInt32(name) - 1;
		GameObject.Find("MenuManager").GetComponent<MenuManager>().PlayLevel(l);
	}
}
