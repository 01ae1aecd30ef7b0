using System;
using Configuration;

namespace Model {
	/// <summary>
	/// A live task, driven by LevelMdl.Update. Without a path it expires after the level's
	/// TaskExpireTime; once it has one, it completes after TaskCompleteTime and frees the path's cells.
	/// </summary>
	public class TaskMdl {
		readonly LevelMdl level;
		readonly TaskConfig config;
		PathMdl path;
		float time;

		public event Action OnExpire;
		public event Action OnComplete;

		public TaskMdl (LevelMdl level, TaskConfig config) {
			this.level = level;
			this.config = config;
		}

		public int Kind { get { return config.Kind; } }
		public int Subkind { get { return config.Subkind; } }
		public IntVec2 Start { get { return config.Start; } }
		public IntVec2 End { get { return config.End; } }

		public bool Expired { get; private set; }

		/// <summary>
		/// Setting it paves the path's cells.
		/// </summary>
		public PathMdl Path {
			get { return path; }
			set {
				path = value;
				time = 0f;
				Pave(true);
			}
		}

		void Pave (bool occupied) {
			foreach (var point in path.GetPoints()) {
				level.GetCell(point).Occupied = occupied;
			}
		}

		/// <summary>
		/// Returns true once the task has expired or completed.
		/// </summary>
		internal bool Update (float dt) {
			time += dt;
			if (time < (path == null ? level.Config.TaskExpireTime : level.Config.TaskCompleteTime)) {
				return false;
			}
			if (path == null) {
				Expired = true;
			} else {
				Pave(false);
			}
			level.GetCell(Start).Start = null;
			ActionInvoker.Invoke(path == null ? OnExpire : OnComplete);
			return true;
		}
	}
}
