/*
 * Builds a scene hierarchy under one static root: inactive prefabs for a cell, a task start, a
 * task end and a path, then a Level object with its Grid, an audio player whose clips are filled
 * by reflection, and a hidden rate-us popup with its pause fader. The root stays inactive until
 * every reference is set, and then one frame runs. Do turns a text command into a mouse call on a
 * cell, input flags, a popup click or a wait, and then runs frames with Loop.RunFrame. Board reads
 * the result back into text from the cell states, the live TaskReps and the drawn path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Configuration;
using Representation;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the scene as the Unity scene and its prefabs would hold it, and plays the host's part: the
/// frames and the input. A new scene destroys the one before it.
/// </summary>
public class Scene {
	/// <summary>
	/// Each command ends with one frame of this length, and wait turns its seconds into a count of
	/// such frames.
	/// </summary>
	public const float FrameTime = 0.1f;
	public const string Usage = "usage: down X Y | over X Y | up | wait S | show | close | notnow | rate | escape";
	// Indexed by CellType: None, Block, Clear.
	const string CellChars = " #.";

	/// <summary>
	/// Single-word commands. Input flags set here are read by the frame that Do runs next and are
	/// cleared at that frame's end. The popup clicks go through Click, so they act only while the
	/// popup is active.
	/// </summary>
	static readonly Dictionary<string, Action<Scene>> actions = new Dictionary<string, Action<Scene>> {
		{ "up", s => Input.MouseButtonUp = true },
		{ "escape", s => Input.KeyDown = KeyCode.Escape },
		{ "show", s => s.PopUp.Show() },
		{ "close", s => s.Click(s.PopUp.CloseClick) },
		{ "notnow", s => s.Click(s.PopUp.NotNowClick) },
		{ "rate", s => s.Click(s.PopUp.RateClick) }
	};

	/// <summary>
	/// Static, so that the next Scene can find and destroy the one before it.
	/// </summary>
	static GameObject root;

	public readonly LevelRep Level;
	public readonly GridRep Grid;
	public readonly RateUsPopUp PopUp;

	public Scene () {
		if (root != null) {
			Object.Destroy(root);
			// Destroy only queues the old root. This empty frame removes it and drops its
			// behaviours from the loop before the new scene adds its own.
			Loop.RunFrame(0f);
		}
		root = new GameObject("Scene");
		// Kept inactive while the parts are wired, because each AddComponent tries to wake
		// behaviours and would otherwise run Awake before their fields are set.
		root.SetActive(false);

		var cell = Prefab("Cell");
		var cellRep = cell.AddComponent<CellRep>();
		cellRep.NoneState = Child(cell, "None");
		cellRep.BlockState = Child(cell, "Block");
		cellRep.ClearState = Child(cell, "Clear");
		cellRep.HighlightedState = Child(cell, "Highlighted");

		var start = Prefab("Start");
		start.AddComponent<SpriteRenderer>();

		var end = Prefab("End");
		end.AddComponent<SpriteRenderer>();
		var endRep = end.AddComponent<EndRep>();
		endRep.Hole = Child(end, "Hole").AddComponent<SpriteRenderer>();
		endRep.Back = Child(end, "Back").AddComponent<SpriteRenderer>();
		endRep.Back.gameObject.SetActive(false);

		var path = Prefab("Path");
		path.AddComponent<LineRenderer>();
		path.AddComponent<PathRep>().RadiusNormalized = 0.2f;

		// Unity sets no order among the Starts of one execution order, so the board's parts are added
		// each before the one whose Start feeds it.
		var level = Child(root, "Level");
		var grid = Child(level, "Grid");
		var back = Child(grid, "Back");
		back.AddComponent<MeshFilter>();
		back.AddComponent<MeshRenderer>();
		var gridBack = back.AddComponent<GridBack>();
		gridBack.InnerRect = new Rect(0.25f, 0.25f, 0.5f, 0.5f);
		Grid = grid.AddComponent<GridRep>();
		Grid.GridBack = gridBack;
		Grid.CellPrefab = cell;
		Grid.CellContainer = Child(grid, "Cells").transform;

		Level = level.AddComponent<LevelRep>();
		Level.GridRep = Grid;
		Level.StartPrefab = start;
		Level.EndPrefab = end;
		Level.PathPrefab = path;
		Level.TaskContainer = Child(level, "Tasks").transform;
		Level.PathContainer = Child(level, "Paths").transform;
		Level.Size = new Vector2(7f, 5f);
		Level.NormalPathSortingLayer = "Paths";
		Level.Config = CreateConfig();

		var audio = Child(root, "Audio");
		var player = audio.AddComponent<AudioPlayer>();
		player.Source = audio.AddComponent<AudioSource>();
		// Fills every public AudioClip field with a clip named after the field without "Clip". For
		// example, TaskSpawnClip gives a clip named TaskSpawn, so each played sound can be told
		// apart in the output.
		foreach (var field in typeof(AudioPlayer).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			field.SetValue(player, new AudioClip { name = field.Name.Replace("Clip", "") });
		}

		var fader = Child(root, "PauseFader");
		fader.SetActive(false);
		PopUp = Child(root, "RateUsPopUp").AddComponent<RateUsPopUp>();
		PopUp.PauseFader = fader.AddComponent<PauseFader>();
		// The popup and its fader start inactive, and the show command calls Show.
		PopUp.gameObject.SetActive(false);
		PopUp.OnHide = () => Console.WriteLine("popup hidden");

		root.SetActive(true);
		// Activating the root wakes all behaviours in one pass, and this first frame then runs
		// their Start and a first Update.
		Loop.RunFrame(FrameTime);
	}

	/// <summary>
	/// A small level with holes, blocks and three tasks at different times.
	/// </summary>
	static LevelConfig CreateConfig () {
		return new LevelConfig {
			Map = ParseMap(
				"...#...",
				".#.....",
				".......",
				". .#. .",
				"...  .."),
			TaskExpireTime = 10f,
			TaskCompleteTime = 3f,
			Tasks = new[] {
				new TaskConfig { SpawnTime = 0f, Start = new IntVec2(0, 2), End = new IntVec2(6, 2), Kind = 0, Subkind = 0 },
				new TaskConfig { SpawnTime = 1f, Start = new IntVec2(0, 4), End = new IntVec2(0, 0), Kind = 1, Subkind = 1 },
				new TaskConfig { SpawnTime = 2f, Start = new IntVec2(2, 4), End = new IntVec2(4, 4), Kind = 0, Subkind = 2 }
			}
		};
	}

	/// <summary>
	/// Rows are top first: ' ' no cell, '#' block, '.' clear.
	/// </summary>
	public static Sheet<CellType> ParseMap (params string[] rows) {
		// Width comes from the first row and height from the number of rows.
		var map = new Sheet<CellType>(new IntVec2(rows[0].Length, rows.Length));
		foreach (var c in IntVec2.RangeYX(map.Size)) {
			// Row strings are read bottom-up so that y grows upward: on the 5-row level, cell (0,
			// 4) reads the first character of the first string. A character's index in CellChars
			// is its CellType.
			map[c] = (CellType)CellChars.IndexOf(rows[rows.Length - 1 - c.Y][c.X]);
		}
		return map;
	}

	static GameObject Child (GameObject parent, string name) {
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// Prefabs hang inactive under the root, so their own behaviours never wake or update, while
	/// Instantiate gives active copies.
	/// </summary>
	static GameObject Prefab (string name) {
		var prefab = Child(root, name);
		prefab.SetActive(false);
		return prefab;
	}

	void Click (Action click) {
		// Outside the popup the click is dropped, but Do still runs its frame and returns true.
		if (PopUp.gameObject.activeSelf) {
			click();
		}
	}

	public IntVec2 Size {
		get { return Level.Config.Map.Size; }
	}

	public CellRep Cell (int x, int y) {
		// Expects the cells to be children in row order starting from the bottom row: on the
		// 7-wide level, (2, 1) is child 9.
		return Grid.CellContainer.GetChild(y * Size.X + x).GetComponent<CellRep>();
	}

	public IEnumerable<TaskRep> Tasks () {
		for (int i = 0; i < Level.TaskContainer.childCount; i++) {
			yield return Level.TaskContainer.GetChild(i).GetComponent<TaskRep>();
		}
	}

	public PathRep DrawnPath {
		// Expects the path being drawn to be the first child of the path container.
		get { return Level.PathContainer.GetChild(0).GetComponent<PathRep>(); }
	}

	/// <summary>
	/// Runs one command and the frames after it; false when the line is not a command.
	/// </summary>
	public bool Do (string line) {
		// Repeated spaces are skipped.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Action<Scene> action;
		int x, y;
		float seconds;
		// Coordinates are checked against the map before Cell is used, so an off-board cell makes
		// the line not a command.
		if (words.Length == 3 && (words[0] == "down" || words[0] == "over")
			&& int.TryParse(words[1], out x) && int.TryParse(words[2], out y)
			&& x >= 0 && y >= 0 && x < Size.X && y < Size.Y) {
			if (words[0] == "down") {
				Cell(x, y).OnMouseDown();
			} else {
				Cell(x, y).OnMouseOver();
			}
		} else if (words.Length == 2 && words[0] == "wait"
			&& float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds > 0f) {
			// Together with the frame at the end of Do, a wait lasts round(seconds / 0.1) frames,
			// with at least one. So wait 1 runs 9 frames here plus that final one, and wait 0.02
			// runs only the final one. The seconds are parsed with the invariant culture, so a dot
			// is the decimal mark.
			for (int i = 1; i < Math.Round(seconds / FrameTime); i++) {
				Loop.RunFrame(FrameTime);
			}
		} else if (words.Length == 1 && actions.TryGetValue(words[0], out action)) {
			action(this);
		} else {
			return false;
		}
		// Every accepted command, wait included, ends with this frame, which also consumes and
		// clears the input flags.
		Loop.RunFrame(FrameTime);
		return true;
	}

	static string Format (IntVec2 c) {
		return string.Format("({0}, {1})", c.X, c.Y);
	}

	/// <summary>
	/// The board, top row first, then the live tasks as their TaskReps show them and the path being
	/// drawn.
	/// </summary>
	public string Board () {
		var text = new StringBuilder();
		// The tasks are the models of the TaskReps under the task container.
		var tasks = Tasks().Select(t => t.Model).ToList();
		var drawn = DrawnPath.Model;
		var drawnPoints = drawn == null ? new IntVec2[0] : drawn.GetPoints();
		for (int y = Size.Y - 1; y >= 0; y--) {
			for (int x = 0; x < Size.X; x++) {
				var c = new IntVec2(x, y);
				var cell = Cell(x, y);
				// The base character comes from whichever state object is active. Marks then
				// override it in this order: task start S, task end E, drawn path *, covered cell
				// o.
				char ch = cell.BlockState.activeSelf ? '#' : cell.NoneState.activeSelf ? ' ' : '.';
				if (tasks.Any(t => t.Start == c)) {
					ch = 'S';
				} else if (tasks.Any(t => t.End == c)) {
					ch = 'E';
				} else if (drawnPoints.Contains(c)) {
					ch = '*';
				} else if (cell.Model.Occupied) {
					ch = 'o';
				}
				text.Append(ch);
			}
			text.AppendLine();
		}
		foreach (var t in tasks) {
			text.AppendLine(string.Format("task kind {0} subkind {1} start {2} end {3} {4}", t.Kind, t.Subkind,
				Format(t.Start), Format(t.End), t.Path != null ? "paved" : "not paved"));
		}
		if (drawn != null) {
			// The drawn path counts as correct when its line's start colour equals the settings'
			// correct path colour.
			bool correct = DrawnPath.GetComponent<LineRenderer>().startColor.Equals(GameplaySettings.Instance.CorrectPathColor);
			text.AppendLine("path " + string.Join(" ", drawnPoints.Select(Format)) + (correct ? " correct" : " incorrect"));
		}
		return text.ToString();
	}
}
