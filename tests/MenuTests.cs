/*
 * Checks two menu scenes: a partner toggle's state after clicks, and a map redraw triggered by a
 * flag set on the Util object.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void PartnersToggleStaysOffUntilClickedAgain() {
		string output = Play.Run("partners", "click McDonald's", "wait 0.2");
		Assert.Contains("gui: National Restaurants | [x] T.G.I. Friday's | [ ] McDonald's | [x] Pizza Hut | [x] IHOP | [x] Denny's", output);
		// The toggle is still off after 0.2 seconds, and only a second click turns it on.
		Assert.Contains("[ ] McDonald's", Play.Gui);
		Game.Do("click McDonald's");
		Assert.Equal("National Restaurants | [x] T.G.I. Friday's | [x] McDonald's | [x] Pizza Hut | [x] IHOP | [x] Denny's", Play.Gui);
	}

	[Fact]
	public void MapRedrawsOncePerSwitchOn() {
		string output = Play.Run("map", "set Util pixels 512,256", "set Util mapSize 2048,1024", "set Util action true", "wait 0.1");
		// Setting action gives exactly one redraw with the set sizes, and the flag is then
		// cleared.
		Assert.Single(output.Split('\n'), line => line == "OnlineMaps redraw: tileset 512 x 256, size (2048, 1024)");
		Assert.False(GameObject.Find("Util").GetComponent<Util>().action);
	}
}
