/*
 * On Start it instantiates the start, end and path prefabs as its own children, placed at the
 * task's cells, and subscribes to the model's expire and complete events so that it destroys
 * itself. Each Update copies the faint flag to the start and end and the model's path to the path
 * child. Model, Grid and the prefabs must be set before its first frame runs.
 */
using UnityEngine;
using Model;
using Configuration;

namespace Representation
{
    /// <summary>
    /// Shows a task's start, end and paved path, and destroys itself when the task expires or
    /// completes.
    /// </summary>
    public class TaskRep : MonoBehaviour
    {
        // Settings
        public GameObject StartPrefab;
        public GameObject EndPrefab;
        public GameObject PathPrefab;
        public string PathSortingLayer;
        public Grid Grid;
        public TaskMdl Model;

        bool faint;
        SpriteRenderer startRenderer;
        EndRep endRep;
        PathRep pathRep;

        #region Unity Methods
        public void Start()
        {
            // The start sprite is picked by the task's kind.
            startRenderer = Create(StartPrefab, Grid.GetCellCenter(Model.Start)).GetComponent<SpriteRenderer>();
            startRenderer.sprite = Kind.GetKindStart(Model.Kind);

            endRep = Create(EndPrefab, Grid.GetCellCenter(Model.End)).GetComponent<EndRep>();
            endRep.Task = Model;

            pathRep = Create(PathPrefab, Vector3.zero).GetComponent<PathRep>();
            pathRep.Grid = Grid;
            Color color = Kind.GetSubkindColor(Model.Subkind);
            // The paved path uses the subkind colour with its alpha scaled, so an opaque colour
            // ends at 0.4 alpha with the default settings.
            color.a *= GameplaySettings.Instance.PavedPathAlpha;
            pathRep.SetColor(color);
            pathRep.SetSortingLayerName(PathSortingLayer);

            // Destruction waits until the end of the frame and takes the created children with it.
            Model.OnExpire += () => Destroy(gameObject);
            Model.OnComplete += () => Destroy(gameObject);
        }

        public void Update()
        {
            startRenderer.color = Kind.GetSubkindColor(Model.Subkind, faint);
            endRep.Faint = faint;
            // Model.Path stays null until the task is paved, and until then the path child draws
            // nothing.
            pathRep.Model = Model.Path;
        }
        #endregion

        /// <summary>
        /// May come before Start, so it only keeps the flag for Update.
        /// </summary>
        public void SetFaint(bool faint)
        {
            this.faint = faint;
        }

        GameObject Create(GameObject prefab, Vector3 position)
        {
            GameObject go = Instantiate(prefab);
            // Parented without keeping world values, so the position set next is relative to the
            // task.
            go.transform.SetParent(transform, false);
            go.transform.localPosition = position;
            return go;
        }
    }
}
