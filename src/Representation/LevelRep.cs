/*
 * Builds the level model from Config and a grid sized to the map. It routes GridRep's cell down,
 * over and up events to PathStart, PathMove and PathEnd. Each task the model spawns gets its own
 * TaskRep. One reused PathRep holds the path being dragged. A non-null currentPathRep.Model
 * together with currentTaskMdl marks an active drag, and PathReset clears both. Audio and the path
 * colour follow every step of the drag.
 */
using UnityEngine;
using System.Collections.Generic;
using Configuration;
using Model;
using System.Linq;
using System;
using Representation.PathDrawing;

namespace Representation
{
    /// <summary>
    /// Owns the level model, creates a TaskRep for each spawned task and handles the drag input
    /// through PathStart, PathMove and PathEnd.
    /// </summary>
    // Starts before GridRep, which reads the Grid and Level set here.
    [DefaultExecutionOrder(-1)]
    public class LevelRep : MonoBehaviour
    {
        // Sub Objects
        public GameObject StartPrefab;
        public GameObject EndPrefab;
        public Transform TaskContainer;

        // Settings
        public Vector2 Size;

        public GameObject PathPrefab;
        public Transform PathContainer;

        public string NormalPathSortingLayer;

        public GridRep GridRep;

        [Space]
        public LevelConfig Config;

        // Stats
        Model.LevelMdl model;
        public Model.LevelMdl Model { get { return model; } }

        Grid grid;
        public Grid Grid { get { return grid; } }

        /// <summary>
        /// Destroyed TaskReps stay in this list until Update prunes them.
        /// </summary>
        List<TaskRep> tasks;

        IDrawer pathDrawer;

        // State
        PathRep currentPathRep;
        TaskMdl currentTaskMdl;

        #region Unity Methods
        public void Awake()
        {
            // This drawer decides how a hovered cell extends the path: this one routes around
            // cells, while AdjacentOnlyDrawer adds single steps.
            pathDrawer = new PathFinderDrawer();
        }

        public void Start()
        {
            // The scale fits the whole map inside Size, so GetScale needs Config to be assigned
            // before Start.
            transform.localScale = GetScale();

            // Load level
            model = new Model.LevelMdl (Config);

            model.OnTaskSpawned += TaskSpawnedHandler;

            // Calculate grid
            grid = new Grid(Vector2.one,Config.Map.Size);
            // GridRep reads Grid and Level, which is why this component runs earlier in execution
            // order.
            GridRep.Grid = grid;
            GridRep.Level = model;
            GridRep.OnCellDown += PathStart;
            GridRep.OnCellOver += PathMove;
            GridRep.OnCellUp += PathEnd;

            // Setup level
            tasks = new List<TaskRep>();
            // A single path object is reused for every drag; its Model is null whenever no drag is
            // active.
            GameObject pathGO = Instantiate(PathPrefab);
            pathGO.name = "CurrentPath";
            pathGO.transform.SetParent(PathContainer,false);
            currentPathRep = pathGO.GetComponent<PathRep>();
            currentPathRep.Grid = grid;
            currentPathRep.RadiusNormalized = GameplaySettings.Instance.ActivePathRadiusNormalized;
            currentPathRep.EndCap = true;
            currentPathRep.SetSortingLayerName(GameplaySettings.Instance.ActivePathSortingLayer);
        }

        public void Update()
        {
            // Unity's overloaded equality treats destroyed components as null, so TaskReps whose
            // objects were destroyed are dropped before UpdateTasksFaint iterates the list.
            tasks.RemoveAll(t => t == null);
            model.Update(Time.deltaTime);
        }
        #endregion

        #region Signal Handling
        void TaskSpawnedHandler (TaskMdl taskMdl)
        {
            GameObject task = new GameObject("Task");
            task.transform.SetParent (TaskContainer, false);
            task.transform.localPosition = Vector3.zero;

            TaskRep taskRep = task.AddComponent<TaskRep>();
            taskRep.StartPrefab = StartPrefab;
            taskRep.EndPrefab = EndPrefab;
            taskRep.PathPrefab = PathPrefab;
            taskRep.PathSortingLayer = NormalPathSortingLayer;
            taskRep.Grid = grid;
            taskRep.Model = taskMdl;
            tasks.Add (taskRep);

            // The lambdas capture taskMdl, so each handler knows which task raised the event.
            taskMdl.OnExpire += () => TaskExpiredHandler(taskMdl);
            taskMdl.OnComplete += () => TaskCompletedHandler(taskMdl);
            AudioPlayer.TaskSpawn();

            // If a drag for another task is active, the new task appears faint right away.
            UpdateTasksFaint();
        }

        void TaskExpiredHandler (TaskMdl taskMdl)
        {
            AudioPlayer.TaskExpire();
        }

        void TaskCompletedHandler (TaskMdl taskMdl)
        {
            AudioPlayer.TaskComplete();
            // The level has changed, so any path being dragged is checked again and recoloured.
            UpdatePathColor();
        }
        #endregion

        #region Gameplay
        void UpdateTasksFaint()
        {
            // With no drag every task is drawn normally; during a drag every task except the
            // dragged one is faint.
            if (currentTaskMdl == null)
            {
                foreach (var t in tasks)
                    t.SetFaint(false);
            }
            else
            {
                foreach (var t in tasks)
                    t.SetFaint(t.Model != currentTaskMdl);
            }
        }

        public void PathStart(IntVec2 pos)
        {
            CellMdl cell = model.GetCell(pos);

            // A drag may only begin on a clear, unoccupied cell.
            if (cell.Type != CellType.Clear || cell.Occupied)
            {
                AudioPlayer.PathStartIncorrect();
                return;
            }

            TaskMdl task = cell.Start;

            // The cell must be a task's start, and that task must not already have a path.
            if (task == null || task.Path != null)
            {
                AudioPlayer.PathStartIncorrect();
                return;
            }

            currentTaskMdl = task;
            // The new path holds only the start cell until PathMove extends it.
            currentPathRep.Model = new PathMdl(pos);
            UpdateTasksFaint();
            UpdatePathColor();
            AudioPlayer.PathStartCorrect();
        }

        /// <summary>
        /// Holds the last hovered cell, so repeated events for the same cell do not replay the
        /// end-repeat or incorrect sounds.
        /// </summary>
        Nullable<IntVec2> lastPathMoveRequest;
        public void PathMove(IntVec2 pos)
        {
            // Hover events are ignored when no drag is active.
            if (currentPathRep.Model == null)
                return;

            try
            {
                // A path is allowed to finish over occupied cells.
                if (pos == currentPathRep.Model.End)
                {
                    if (!lastPathMoveRequest.HasValue || pos != lastPathMoveRequest.Value)
                        AudioPlayer.PathMoveCorrect();
                    return;
                }

                bool allOk = true;

                // The first try avoids occupied cells. If it cannot reach pos, the second try
                // starts from that result and allows occupied clear cells, and the move counts as
                // incorrect.
                currentPathRep.Model = pathDrawer.DrawTo(currentPathRep.Model, model, Predicates.MapAndContents, pos);
                if (currentPathRep.Model.End != pos)
                {
                    allOk = false;
                    currentPathRep.Model = pathDrawer.DrawTo(currentPathRep.Model, model, Predicates.MapOnly, pos);
                }

                if (allOk)
                    AudioPlayer.PathMoveCorrect();
                else
                {
                    if (!lastPathMoveRequest.HasValue || pos != lastPathMoveRequest.Value)
                        AudioPlayer.PathMoveIncorrect();
                }
            }
            finally
            {
                // The finally block also runs after the early return above, so the last request
                // and the colour stay current on every exit.
                lastPathMoveRequest = pos;
                UpdatePathColor();
            }
        }

        public void PathEnd()
        {
            if (currentPathRep.Model == null)
                return;

            // These are captured before PathReset clears them.
            PathMdl path = currentPathRep.Model;
            TaskMdl task = currentTaskMdl;

            PathReset();

            // A drag for a task that expired during the drag is dropped without a sound.
            if (task.Expired)
                return;

            // The path must end on the task's end cell and pass the model's check. Only then is it
            // stored on the task, which EndRep then shows as paved.
            bool isCorrect = path.End == task.End && model.GetIsPathCorrect(path);
            
            if (!isCorrect)
            {
                AudioPlayer.PathEndIncorrect();
                return;
            }

            task.Path = path;
            AudioPlayer.PathEndCorrect();
        }

        public void PathReset()
        {
            // Clears the drag state and restores normal opacity on all tasks.
            currentPathRep.Model = null;
            currentTaskMdl = null;
            lastPathMoveRequest = null;
            UpdateTasksFaint();
        }

        void UpdatePathColor()
        {
            PathMdl path = currentPathRep.Model;
            // Nothing is recoloured when no drag is active.
            if (path == null)
                return;

            bool isCorrect = model.GetIsPathCorrect (path);
            Color correctColor = GameplaySettings.Instance.CorrectPathColor;
            Color incorrectColor = GameplaySettings.Instance.IncorrectPathColor;
            currentPathRep.SetColor (isCorrect ? correctColor : incorrectColor);
        }

        Vector3 GetScale()
        {
            // The smaller ratio keeps the scale uniform. For example, Size (10,6) with a 20x10 map
            // gives min(0.5, 0.6) = 0.5.
            float minScaleF = Mathf.Min(Size.x/Config.Map.Size.X, Size.y/Config.Map.Size.Y);
            return new Vector3 (minScaleF,minScaleF,1f);
        }
        #endregion
    }
}
