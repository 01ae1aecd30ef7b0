/*
 * Draws the end marker of one task. On Start it takes the end and start sprites from the task's
 * Kind. Each frame it tints the marker by the task's subkind and the Faint flag. Once the task has
 * a path, it shows the Back sprite in the subkind colour, with alpha scaled by PavedPathAlpha.
 */
using UnityEngine;
using Model;

namespace Representation
{
    public class EndRep : MonoBehaviour
    {
        // Sub Objects
        public SpriteRenderer Hole;
        public SpriteRenderer Back;

        // Settings
        public TaskMdl Task;
        public bool Faint;
        #region Unity Methods
        SpriteRenderer renderer;

        public void Awake()
        {
            renderer = GetComponent<SpriteRenderer>();
        }

        public void Start()
        {
            renderer.sprite = Kind.GetKindEnd(Task.Kind);
            Hole.sprite = Kind.GetKindStart(Task.Kind);
        }

        public void Update()
        {
            renderer.color = Kind.GetSubkindColor(Task.Subkind, Faint);

            if (Task.Path != null)
            {
                Back.gameObject.SetActive(true);
                Color c = Kind.GetSubkindColor(Task.Subkind);
                c.a *= Configuration.GameplaySettings.Instance.PavedPathAlpha;
                Back.color = c;
            }
        }
        #endregion
    }
}
