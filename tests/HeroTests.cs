/*
 * Checks that the hero has no Cible until the mouse draws the fairy close, then targets it facing
 * "droit" and walks right after Follow.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
	public HeroTests() { Host.Clear(); }

	[Fact]
	public void Job06_HeroNoticesTheFairyAndFollowsIt()
	{
		P2DynamicPlayerScript hero = Scene.Hero(0, 0);
		P2DynamicFeeScript fee = Scene.Fairy(5, 1);
		Scene.Frames(2);
		Assert.Null(hero.Cible);
		Scene.Mouse(1.5f, 1);
		Scene.Frames(30);
		Assert.Same(fee.gameObject, hero.Cible);
		Assert.Equal("droit", hero.AngleTete);
		hero.SendMessage("Follow");
		Scene.Frames(30);
		Assert.True(hero.transform.position.x > 1);
	}
}
