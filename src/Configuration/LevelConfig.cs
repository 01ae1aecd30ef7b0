/*
 * Serializable data for one level: the cell map, the tasks each spawned at its SpawnTime between a
 * start and an end cell, and the two task timers.
 */
using System;

namespace Configuration {
	[Serializable]
	public class LevelConfig {
		public Sheet<CellType> Map;
		public TaskConfig[] Tasks;
		public float TaskExpireTime;
		public float TaskCompleteTime;
	}

	[Serializable]
	public class TaskConfig {
		public float SpawnTime;
		public IntVec2 Start;
		public IntVec2 End;
		public int Kind;
		public int Subkind;
	}
}
