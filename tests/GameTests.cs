using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void firstRunStoresDefaultsAndShowsTotalsOnTheCarsPage()
	{
		string screen = Player.screen();
		Assert.Contains("TotalExp=\"0\" TotalMoney=\"1000\"", screen);
		Assert.Contains(" CarsPage ", screen);
		Assert.Contains("Install", NativeController.trackedEvents);
		Assert.Equal("Fast", PlayerModel.instance.getSensetivity());
		Assert.Equal(GameSettings.speedUnits.KMH, GameSettings.getSpeedUnits());
	}
}
