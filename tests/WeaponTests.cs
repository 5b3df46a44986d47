/*
 * Fires the player's weapon in Level001 and checks damage, ammo counts, fire modes, recoil,
 * scatter and the spawned flash, bullet, effects and decal. Tests read the static ClipCount and
 * CurShotCount counters, the sound counts and objects found by clone name. Because the counters
 * are static, asserted values depend on the state Open leaves them in.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
	static void Fire()
	{
		Key(KeyCode.Mouse0);
		Frames(5);
	}

	[Fact]
	public void AShotDamagesTheDestructibleInLineAndLeavesOneOutOfLine()
	{
		// Out of line at x 3, Enemy 2 stays at 15 while Enemy 1 drops to 10 and one of 30 shots is
		// spent.
		Open("Level001", () => Find("Enemy 2").transform.position = new Vector3(3, 1, 12));
		Fire();
		Assert.Equal(10, Get<FX_Object_Properties>("Enemy 1").Condition);
		Assert.Equal(15, Get<FX_Object_Properties>("Enemy 2").Condition);
		Assert.Equal(29, FX_Weapon_Linecast.CurShotCount);
		Assert.Equal(1, Count("sound Shot"));
	}

	[Fact]
	public void AnEmptiedClipClicksAndReloadsFromASpareClipAndAnEmptyWeaponOnlyClicks()
	{
		Open("Level001");
		// An empty clip clicks, reloads once and spends a spare clip, taking 5 spares to 4 with 30
		// shots. After the reload, both counters at 0 make firing click only.
		FX_Weapon_Linecast.CurShotCount = 0;
		Fire();
		Assert.Equal(1, Count("sound Empty Click"));
		Assert.Equal(1, Count("sound Reload"));
		Assert.Equal((4, 30), (FX_Weapon_Linecast.ClipCount, FX_Weapon_Linecast.CurShotCount));
		Frames(75);
		FX_Weapon_Linecast.ClipCount = 0;
		FX_Weapon_Linecast.CurShotCount = 0;
		Fire();
		Assert.Equal(2, Count("sound Empty Click"));
		Assert.Equal(1, Count("sound Reload"));
		Assert.Equal(0, Count("sound Shot"));
	}

	[Fact]
	public void AutoFireEmptiesThirtyShotsAClipAndRecoilStopsAtMaxPull()
	{
		Open("Level001", () => Gun.ShootingStyle = FX_Weapon_Linecast.shootingStyle.Auto);
		// With no spare clips, auto fire stops after the loaded clip's 30 shots; recoil sits
		// within 0.5 of MaxPull and returns to zero with no shake after release.
		FX_Weapon_Linecast.ClipCount = 0;
		Input.Press(KeyCode.Mouse0);
		Frames(250);
		Assert.Equal(30, Count("sound Shot"));
		Assert.InRange(Gun.RecoilAmount, Gun.MaxPull - 0.5f, Gun.MaxPull + 0.5f);
		Assert.NotEqual(0f, Player.Shake.y);
		Input.Release(KeyCode.Mouse0);
		Frames(60);
		Assert.Equal(0f, Gun.RecoilAmount);
		Assert.Equal(Vector2.zero, Gun.Shake);
	}

	[Fact]
	public void MWithNAndOHeldCyclesTheModesAndABurstFiresThree()
	{
		Open("Level001");
		// With N and O held, each M steps Single to Burst_X3 to Auto and back to Single; one burst
		// trigger gives three shots.
		Input.Press(KeyCode.N);
		Input.Press(KeyCode.O);
		Key(KeyCode.M);
		Assert.Equal(FX_Weapon_Linecast.shootingStyle.Burst_X3, Gun.ShootingStyle);
		Fire();
		Frames(10);
		Assert.Equal(3, Count("sound Shot"));
		Key(KeyCode.M);
		Assert.Equal(FX_Weapon_Linecast.shootingStyle.Auto, Gun.ShootingStyle);
		Key(KeyCode.M);
		Input.Release(KeyCode.N);
		Input.Release(KeyCode.O);
		Assert.Equal(FX_Weapon_Linecast.shootingStyle.Single, Gun.ShootingStyle);
	}

	[Fact]
	public void RightMouseTightensTheScatter()
	{
		Open("Level001");
		float scatter = Field<float>(Gun, "ShotScatter");
		Input.Press(KeyCode.Mouse1);
		Frames(1);
		Assert.Equal(scatter / 2, Field<float>(Gun, "ShotScatter"));
		Input.Release(KeyCode.Mouse1);
	}

	[Fact]
	public void HitEffectAndDecalFollowTheMaterialHit()
	{
		Open("Level001");
		// Checked on the same step as the shot: the decal is parented to Enemy 1 at z 9.5, and the
		// blood effect is gone 30 frames later.
		Key(KeyCode.Mouse0);
		var decal = Find("Blood Decal(Clone)");
		Assert.NotNull(Find("Blood Effect(Clone)"));
		Assert.Same(Find("Enemy 1").transform, decal.transform.parent);
		Assert.Equal(9.5f, decal.transform.position.z, 1);
		Frames(30);
		Assert.Null(Find("Blood Effect(Clone)"));
		// Aiming down hits a surface with no HitDecal, so only the generic hit effect appears.
		Look(0, -100);
		Fire();
		Assert.NotNull(Find("Hit Effect(Clone)"));
		Assert.Null(Field<GameObject>(Gun, "HitDecal"));
	}

	[Fact]
	public void MuzzleFlashProjectileAndLaserDot()
	{
		Open("Level001");
		// The laser dot sits at z 9.5, the same depth as the decal on Enemy 1.
		Assert.Equal(9.5f, Find("Laser Dot").transform.position.z, 2);
		Input.Press(KeyCode.Mouse0);
		Frames(1);
		Input.Release(KeyCode.Mouse0);
		Assert.Same(Find("Weapon").transform, Find("Muzzle Flash(Clone)").transform.parent);
		Assert.NotNull(Find("Bullet(Clone)"));
		Frames(5);
		Assert.Null(Find("Muzzle Flash(Clone)"));
		Assert.Null(Find("Bullet(Clone)"));
	}
}
