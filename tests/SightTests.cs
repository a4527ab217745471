/*
 * Checks the sight. Show sends the green sight from a start transform to a car, after which it is
 * parented to the car, follows it and shrinks. The red range line keeps x 0 and takes the car's z.
 * Attacking needs the car within 1 in x and ahead by less than 150. A car behind the start hides
 * the red line and asks for a target change. The last test covers road segment widths and how
 * segments return to SafeObjPool.
 */
using IceEngine.Utils;
using UnityEngine;
using Xunit;

public class SightTests : SceneTest
{
	/// <summary>
	/// Found once per test, from the sight built for that test.
	/// </summary>
	readonly Transform Green, Red;

	public SightTests()
	{
		Green = s.sight.transform.Find("SightGreen");
		Red = s.sight.transform.Find("SightRed");
	}

	[Fact]
	public void SightLocksOnTheCarFollowsItAndShowsTheRangeLine()
	{
		Assert.False(Green.gameObject.active);
		s.sight.Show(s.start.transform, s.nearCar);
		Host.Run(0.2f);
		Assert.Equal(new Vector3(0, 0, 50), Green.position);
		Host.Run(0.3f);
		// By 0.5 s the green sight has arrived and is parented to the car.
		Assert.Same(s.nearCar.transform, Green.parent);
		Assert.True(Red.gameObject.active);
		Assert.True(s.sight.isShouldAttacking());
		Host.Run(0.7f);
		Assert.True(Green.localScale.x < 1);
		s.nearCar.transform.position = new Vector3(3, 0, 60);
		Host.Run(0.02f);
		Assert.Equal(new Vector3(3, 0, 60), Green.position);
		// The red line keeps x at 0 while taking the car's z of 60.
		Assert.Equal(new Vector3(0, 0, 60), Red.position);
		s.nearCar.transform.position = new Vector3(3, 0, -5);
		Host.Run(0.02f);
		Assert.False(Red.gameObject.active);
		Assert.True(s.sight.isShouldChangeTarget());
	}

	[Fact]
	public void AttackNeedsTheCarWithinOneInXAndAheadUnder150()
	{
		s.sight.Show(s.start.transform, s.nearCar);
		bool At(float x, float z)
		{
			s.nearCar.transform.position = new Vector3(x, 0, z);
			return s.sight.isShouldAttacking();
		}
		// Both bounds are exclusive: x of 1, z of 150 and z of 0 all fail.
		Assert.True(At(0.99f, 149.9f));
		Assert.True(At(-0.99f, 0.01f));
		Assert.False(At(1, 100));
		Assert.False(At(0, 150));
		Assert.False(At(0, 0));
	}

	[Fact]
	public void ResetKeepsThePreviousTargetAndAFarCarIsOutOfRange()
	{
		s.sight.Show(s.start.transform, s.nearCar);
		Host.Run(1f);
		s.sight.Reset();
		// Reset keeps the last car and transform as previous, clears MoveTarget, and takes the
		// green sight back from the car and hides it.
		Assert.Same(s.nearCar, s.sight.MoveTargetCarPrevious);
		Assert.Same(s.nearCar.transform, s.sight.MoveTargetPrevious);
		Assert.Null(s.sight.MoveTarget);
		Assert.Same(s.sight.transform, Green.parent);
		Assert.False(Green.gameObject.active);
		s.sight.Show(s.start.transform, s.farCar);
		Host.Run(1.5f);
		Assert.Same(s.farCar.transform, Green.parent);
		// The far car is reached, but it lies outside the range, so the red line stays hidden.
		Assert.False(Red.gameObject.active);
		Assert.False(s.sight.isShouldAttacking());
		s.sight.SetActiveRecursively(false);
		// Deactivating the sight also clears its target car.
		Assert.Null(s.sight.MoveTargetCar);
	}

	[Fact]
	public void SegmentWidthFallsBackToRoadObjectAndResetReturnsItToItsStart()
	{
		Assert.Equal(300, s.meshSegment.Width);
		Assert.Equal(250, s.roadSegment.Width);
		s.roadSegment.Init();
		Assert.False(s.roadSegment.gameObject.active);
		// Init deactivates the segment and pools it under key 1001 (SCENE_OBJ + 1). Get removes it
		// from the pool, so the later Get proves that Dispose pooled it again.
		Assert.Same(s.roadSegment, SafeObjPool<SceneObject>.Get((int)ObjType.SCENE_OBJ + 1));
		s.roadSegment.gameObject.SetActiveRecursively(true);
		s.roadSegment.transform.position = new Vector3(0, 0, 10);
		s.roadSegment.Reset();
		// Reset moves the segment from z 10 back to its starting z of 300.
		Assert.Equal(new Vector3(0, 0, 300), s.roadSegment.transform.position);
		s.roadSegment.Dispose();
		Assert.False(s.roadSegment.gameObject.active);
		Assert.Same(s.roadSegment, SafeObjPool<SceneObject>.Get((int)ObjType.SCENE_OBJ + 1));
	}
}
