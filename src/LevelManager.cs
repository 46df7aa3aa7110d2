/*
 * Declares an empty singleton, with aliases for MenuManager's LevelPack and GamePlayType types.
 */
using UnityEngine;
using LevelPack = MenuManager.LevelPack;
using GamePlayType = MenuManager.GamePlayType;

public class LevelManager : Singleton<LevelManager> 
{

}
