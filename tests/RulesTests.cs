/*
 * Checks the level rules on tiny maps without a scene: path finding, the two path drawers and task
 * timing. Rows run top to bottom, so the last row is y = 0 and Down lowers y.
 */
using System.Collections.Generic;
using Configuration;
using Model;
using Representation.PathDrawing;
using Xunit;

public class RulesTests {
	static LevelMdl Level (params string[] rows) {
		return new LevelMdl(new LevelConfig { Map = Scene.ParseMap(rows), Tasks = new TaskConfig[0] });
	}

	[Fact]
	public void FindTakesTheShortestRouteAroundClosedCellsOrNone () {
		var level = Level(
			".#.",
			".#.",
			"...");
		// The # cells at x = 1 close the top two rows, so the route goes down, along y = 0 and
		// back up, which makes 6 steps.
		var path = PathFinder.Find(new IntVec2(0, 2), new IntVec2(2, 2), level, Predicates.MapAndContents);
		Assert.Equal(6, path.GetSteps().Length);
		Assert.Equal(new IntVec2(2, 2), path.End);
		Assert.True(level.GetIsPathCorrect(path));

		// (1, 0) is the one open cell joining the two sides, so occupying it leaves no route
		// unless contents are ignored.
		level.GetCell(new IntVec2(1, 0)).Occupied = true;
		Assert.Null(PathFinder.Find(new IntVec2(0, 2), new IntVec2(2, 2), level, Predicates.MapAndContents));
		Assert.NotNull(PathFinder.Find(new IntVec2(0, 2), new IntVec2(2, 2), level, Predicates.MapOnly));
		Assert.Empty(PathFinder.Find(new IntVec2(0, 2), new IntVec2(0, 2), level, Predicates.MapAndContents).GetSteps());
	}

	[Fact]
	public void PathFinderDrawerCutsBackOrKeepsThePathWhenTheRouteCrossesIt () {
		var level = Level("....");
		var drawer = new PathFinderDrawer();
		var path = drawer.DrawTo(new PathMdl(new IntVec2(1, 0)), level, Predicates.MapOnly, new IntVec2(3, 0));
		Assert.Equal(new[] { Direction.Right, Direction.Right }, path.GetSteps());

		// (2, 0) already lies on the path, so the drawer cuts the path back to it rather than
		// extending it.
		var cut = drawer.DrawTo(path, level, Predicates.MapOnly, new IntVec2(2, 0));
		Assert.Equal(new[] { Direction.Right }, cut.GetSteps());

		// The only route from (3, 0) to (0, 0) runs back over the path, so Combine refuses it.
		Assert.Same(path, drawer.DrawTo(path, level, Predicates.MapOnly, new IntVec2(0, 0)));
	}

	[Fact]
	public void AdjacentOnlyDrawerStepsToAnOpenNeighbourOnly () {
		var level = Level(
			"..#",
			"...");
		var drawer = new AdjacentOnlyDrawer();
		var path = new PathMdl(new IntVec2(1, 1));
		// (2, 1) is closed and (2, 0) is diagonal, so both leave the path unchanged; only the open
		// cell straight below is taken.
		Assert.Empty(drawer.DrawTo(path, level, Predicates.MapOnly, new IntVec2(2, 1)).GetSteps());
		Assert.Empty(drawer.DrawTo(path, level, Predicates.MapOnly, new IntVec2(2, 0)).GetSteps());
		Assert.Equal(new[] { Direction.Down }, drawer.DrawTo(path, level, Predicates.MapOnly, new IntVec2(1, 0)).GetSteps());
	}

	[Fact]
	public void TasksSpawnAtTheirTimeExpireWithoutAPathAndFreeTheirPavedCellsOnCompletion () {
		var level = new LevelMdl(new LevelConfig {
			Map = Scene.ParseMap(
				"...",
				".#."),
			TaskExpireTime = 2f,
			TaskCompleteTime = 1f,
			Tasks = new[] {
				new TaskConfig { SpawnTime = 1f, Start = new IntVec2(0, 1), End = new IntVec2(2, 1) },
				new TaskConfig { SpawnTime = 0f, Start = new IntVec2(0, 0), End = new IntVec2(2, 0) }
			}
		});
		var spawned = new List<TaskMdl>();
		level.OnTaskSpawned += spawned.Add;
		// Only the task whose SpawnTime is 0 is due after 0.5 s, so the first task spawned comes
		// from the second config.
		level.Update(0.5f);
		var first = Assert.Single(spawned);
		Assert.Same(first, level.GetCell(new IntVec2(0, 0)).Start);

		level.Update(0.5f);
		var second = spawned[1];
		var path = new PathMdl(second.Start);
		path.Add(Direction.Right);
		path.Add(Direction.Right);
		Assert.True(level.GetIsPathCorrect(path));
		second.Path = path;
		Assert.True(level.GetCell(new IntVec2(1, 1)).Occupied);
		Assert.False(level.GetIsPathCorrect(path));
		var blocked = new PathMdl(first.Start);
		blocked.Add(Direction.Right);
		Assert.False(level.GetIsPathCorrect(blocked));

		bool expired = false, completed = false;
		first.OnExpire += () => expired = true;
		second.OnComplete += () => completed = true;
		// At 2 s the second task has held its path for 1 s, its TaskCompleteTime; the first,
		// spawned in the update ending at 0.5 s, has had 1.5 s of its 2 s TaskExpireTime.
		level.Update(1f);
		Assert.True(completed);
		Assert.False(level.GetCell(new IntVec2(1, 1)).Occupied);
		Assert.Null(level.GetCell(second.Start).Start);
		Assert.False(expired);

		level.Update(0.5f);
		Assert.True(expired && first.Expired);
		Assert.Null(level.GetCell(first.Start).Start);
	}
}
