using UnityEngine;
using Xunit;
using static Session;

// Two mended faults: the Level Complete button stays shut until a star is lit, and a zone counts
// the seats taken.
public class FaultTests
{
	[Fact]
	public void LevelCompleteButtonOpensOnceAStarIsLit()
	{
		Level(1, "click Seesaw", "tap Slot_1_1", "click Start", "click LevelComplateButton", "wait 5");
		Assert.False(Shown("LevelCompleteMenu"));

		Then("wait 15");
		Assert.True(Shown("Star_1"));
		Then("click LevelComplateButton", "wait 4.5");
		Assert.True(Shown("LevelCompleteMenu"));
	}

	[Fact]
	public void HumanCountIsTheSeatsTaken()
	{
		Level(1, "click Seesaw", "tap Slot_1_1", "click Start");
		Zone zone = Find<Zone>("Zone_1");
		Assert.Equal(0, zone.GetHumanCount());
		for (int i = 0; i < 60 && zone.m_SpawnedObject[0].GetComponent<ParkObject>().m_TempCapacity > 0; i++)
			Then("wait 1");
		Assert.Equal(2, zone.GetHumanCount());

		// Seats fill from the front: the first visitor takes Seat_1, the next Seat_2.
		Then("wait 8");
		Transform seats = zone.m_SpawnedObject[0].transform.GetChild(0);
		Assert.Equal("Boy", seats.GetChild(0).GetChild(0).name);
		Assert.Equal(1, seats.GetChild(1).childCount);
	}
}
