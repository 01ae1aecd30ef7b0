using System;
using System.Collections.Generic;
using System.Linq;
using Configuration;

namespace Model {
	public class LevelMdl {
		readonly LevelConfig config;
		readonly Sheet<CellMdl> cells;
		readonly List<TaskConfig> pending;
		readonly List<TaskMdl> tasks = new List<TaskMdl>();
		float time;

		public event Action<TaskMdl> OnTaskSpawned;

		public LevelMdl (LevelConfig config) {
			this.config = config;
			cells = new Sheet<CellMdl>(config.Map.Size);
			foreach (var c in IntVec2.RangeYX(config.Map.Size)) {
				cells[c] = new CellMdl { Type = config.Map[c] };
			}
			pending = new List<TaskConfig>(config.Tasks);
		}

		public LevelConfig Config {
			get { return config; }
		}

		public CellMdl GetCell (IntVec2 c) {
			return cells[c];
		}

		/// <summary>
		/// Runs the live tasks, then spawns each configured task whose SpawnTime has come.
		/// </summary>
		public void Update (float dt) {
			time += dt;
			tasks.RemoveAll(t => t.Update(dt));
			var due = pending.FindAll(t => t.SpawnTime <= time);
			pending.RemoveAll(due.Contains);
			foreach (var taskConfig in due) {
				var task = new TaskMdl(this, taskConfig);
				GetCell(task.Start).Start = task;
				tasks.Add(task);
				ActionInvoker.Invoke(OnTaskSpawned, task);
			}
		}

		/// <summary>
		/// Every point must be a clear cell that no accepted path covers.
		/// </summary>
		public bool GetIsPathCorrect (PathMdl path) {
			return path.GetPoints().All(p => cells[p].Type == CellType.Clear && !cells[p].Occupied);
		}
	}
}
