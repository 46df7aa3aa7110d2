using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsMainMenuWithTheLevelGridBehindIt()
	{
		string shown = Play.Fresh("wait 2", "show");
		Assert.Contains("MainMenu [New: New game] [Levels] [Reset: Reset progress] [Quit]", shown);
		Assert.Contains("LevelMenu hidden: 1(0 chickens) 2(locked)", shown);
		Assert.Equal(32, GameObject.Find("LevelHolder").transform.childCount);
		Assert.Null(GameObject.Find("Loader"));
	}
}
