/*
 * Plays the sample level through text commands and checks the board, the task and path objects,
 * and the printed sounds, analytics and URL. Each test builds a new scene after TestBase has reset
 * the profile.
 */
using System.IO;
using System.Linq;
using Configuration;
using Representation;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs, through the example's scene and commands, with the frame loop and the real components.
/// </summary>
public class SceneTests : TestBase {
	readonly Scene scene;

	public SceneTests () {
		scene = new Scene();
	}

	/// <summary>
	/// Fails on the first refused command; the text returned includes anything printed since the
	/// last Output call, including what was printed while the scene was built.
	/// </summary>
	string Run (params string[] commands) {
		foreach (var command in commands) {
			Assert.True(scene.Do(command), command);
		}
		return Output();
	}

	// A TaskRep's children: its start, its end and its paved path.
	static T Part<T> (TaskRep task, int index) {
		return task.transform.GetChild(index).GetComponent<T>();
	}

	TaskRep Task (int startX, int startY) {
		// Throws unless exactly one of the scene's tasks starts at that cell.
		return scene.Tasks().Single(t => t.Model.Start == new IntVec2(startX, startY));
	}

	[Fact]
	public void TheBoardHasANamedCellPerMapCellOverItsBackMesh () {
		// 7 × 5 cells, blank ones included; the back mesh has a quad only for the 31 non-blank
		// ones.
		Assert.Equal(35, scene.Grid.CellContainer.childCount);
		var block = scene.Cell(3, 1);
		// Cell (3, 1) is the block on the fourth board line; its name puts y before x.
		Assert.Equal("(01, 03)", block.gameObject.name);
		Assert.Equal((Vector3)scene.Level.Grid.GetCellCenter(3, 1), block.transform.localPosition);
		Assert.True(block.BlockState.activeSelf);
		Assert.False(block.ClearState.activeSelf || block.NoneState.activeSelf);
		Assert.StartsWith("...#...\n.#.....\nS.....E\n. .#. .\n...  ..\n", scene.Board());

		var vertices = scene.Grid.GridBack.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(31 * 4, vertices.Length);
		// The top left cell's quad is pushed out to the border on its left, not below it.
		Assert.Equal(new Vector3(-4f, 1.5f), vertices[0]);
	}

	[Fact]
	public void TasksAppearAtTheirTimeAndExpireWhenLeftAlone () {
		Assert.Contains("sound: TaskSpawn", Run("wait 0.7"));
		var first = Assert.Single(scene.Tasks());
		Assert.Equal(GameplaySettings.Instance.Subkinds[0], Part<SpriteRenderer>(first, 0).color);
		var end = Part<EndRep>(first, 1);
		Assert.Same(first.Model, end.Task);
		Assert.Equal((Vector3)scene.Level.Grid.GetCellCenter(6, 2), end.transform.localPosition);

		Assert.Contains("sound: TaskSpawn", Run("wait 0.4"));
		Assert.Equal(2, scene.Tasks().Count());

		// By 10.4 s the first task has expired; its rep was destroyed, so it compares equal to
		// null though still referenced.
		string output = Run("wait 9.3");
		Assert.Contains("sound: TaskExpire", output);
		Assert.DoesNotContain(first, scene.Tasks());
		Assert.True(first == null);
	}

	[Fact]
	public void ADrawnPathIsPavedAndCompletes () {
		// Row y = 2 is open from start to end, so the path has 7 points.
		Run("down 0 2", "over 6 2");
		Assert.Equal(7, scene.DrawnPath.Model.GetPoints().Length);
		var first = Task(0, 2);
		Assert.Contains("sound: PathEndCorrect", Run("up"));
		Assert.True(scene.Level.Model.GetCell(new IntVec2(3, 2)).Occupied);
		Assert.True(Part<EndRep>(first, 1).Back.gameObject.activeSelf);

		// Down the left edge the path must cross the paved row: it is drawn, but in the incorrect colour.
		Run("wait 1.5", "down 0 4");
		// Pressing on one task's start fades the other tasks' ends.
		Assert.True(Part<EndRep>(first, 1).Faint);
		Assert.False(Part<EndRep>(Task(0, 4), 1).Faint);
		Assert.Contains("sound: PathMoveIncorrect", Run("over 0 0"));
		var line = scene.DrawnPath.GetComponent<LineRenderer>();
		// Five points, from (0, 4) down to (0, 0), kept but in the incorrect colour.
		Assert.Equal(5, line.positionCount);
		Assert.Equal(GameplaySettings.Instance.IncorrectPathColor, line.startColor);

		// Completion frees the paved cells, so the drawn path turns correct without being redrawn.
		Assert.Contains("sound: TaskComplete", Run("wait 2"));
		Assert.False(scene.Level.Model.GetCell(new IntVec2(3, 2)).Occupied);
		Assert.True(first == null);
		Assert.Equal(GameplaySettings.Instance.CorrectPathColor, line.startColor);
		Run("up");
		Assert.NotNull(Task(0, 4).Model.Path);

		// The block between this task's start and end is routed around.
		Run("down 2 4", "over 4 4");
		// (3, 4) is a block, so the route dips to y = 3 and comes back, which makes four steps.
		Assert.Contains("path (2, 4) (2, 3) (3, 3) (4, 3) (4, 4) correct", scene.Board());
	}

	[Fact]
	public void StartsAwayFromATaskAndEndsAwayFromItsEndAreRefused () {
		// (1, 2) holds no task start and (3, 4) is a block.
		Assert.Contains("sound: PathStartIncorrect", Run("down 1 2"));
		Assert.Contains("sound: PathStartIncorrect", Run("down 3 4"));
		Assert.Null(scene.DrawnPath.Model);

		// (3, 2) is not the task's end, so releasing discards the path and paves nothing.
		Assert.Contains("sound: PathEndIncorrect", Run("down 0 2", "over 3 2", "up"));
		Assert.Null(Task(0, 2).Model.Path);
		Assert.Null(scene.DrawnPath.Model);
		Assert.False(scene.Level.Model.GetCell(new IntVec2(1, 2)).Occupied);
	}

	[Fact]
	public void SoundsPlayOnlyWhileAudioIsOn () {
		Profile.Instance.Audio = false;
		Output();
		// Muted, neither the task spawns nor the refused start print a sound.
		Assert.DoesNotContain("sound:", Run("wait 1.5", "down 1 2"));
		Profile.Instance.Audio = true;
		Assert.Contains("sound: PathStartIncorrect", Run("down 1 2"));
	}

	[Fact]
	public void ThePopUpAndItsFaderHideOnCloseNotNowAndTheBackKey () {
		var fader = scene.PopUp.PauseFader.gameObject;
		foreach (var hide in new[] { "close", "notnow", "escape" }) {
			Run("show");
			Assert.True(scene.PopUp.gameObject.activeSelf && fader.activeSelf);
			Assert.Contains("popup hidden", Run(hide));
			Assert.False(scene.PopUp.gameObject.activeSelf || fader.activeSelf);
		}
		// With the pop-up already hidden, the back key hides nothing.
		Assert.DoesNotContain("popup hidden", Run("escape"));
	}

	[Fact]
	public void RatingSendsTheEventSavesTheChoiceAndOpensTheStorePage () {
		string output = Run("show", "rate");
		Assert.Contains("analytics: PotentiallyRated", output);
		Assert.Contains("open url: market://details?id=com.Company.ProductName", output);
		Assert.Contains("popup hidden", output);
		Assert.False(scene.PopUp.gameObject.activeSelf);
		Assert.Contains("\"ShowRateApp\":false", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Profile")));
	}
}
