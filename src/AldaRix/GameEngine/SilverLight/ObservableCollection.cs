using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// The rows of a ListBox: an added part becomes a row under the list, and the list lays the rows
    /// out again when they change (at once, or at DelayUpdate after AddNoUpdate).
    /// </summary>
    public class ObservableCollection
    {
        private readonly ListBox owner;
        private readonly List<GameObject> items = new List<GameObject>();

        public ObservableCollection(ListBox owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public GameObject this[int index]
        {
            get { return items[index]; }
        }

        public int IndexOf(GameObject item)
        {
            return null == item ? -1 : items.IndexOf(item);
        }

        /// <summary>
        /// Adds the part as the last row without laying the list out.
        /// </summary>
        public void AddNoUpdate(Component item)
        {
            GameObject go = item.gameObject;
            go.transform.parent = owner.transform;
            go.transform.localScale = Vector3.one;
            UIEventListener.Get(go).onClick += owner.Select;
            items.Add(go);
        }

        public void AddNoUpdate(Component item, bool select)
        {
            AddNoUpdate(item);
        }

        public void Update()
        {
            owner.Layout();
        }

        /// <summary>
        /// Adds the part as the last row and lays the list out.
        /// </summary>
        /// <summary>
        /// Adds the part as the last row and lays the list out.
        /// </summary>
        public void Add(Component item)
        {
            AddNoUpdate(item);
            owner.Layout();
        }

        public GameObject GetAt(int index)
        {
            return index >= 0 && index < items.Count ? items[index] : null;
        }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Length
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Lays the list out after rows were added without it.
        /// </summary>
        public void DelayUpdate()
        {
            owner.Layout();
        }

        public void RemoveAt(int index)
        {
            Drop(items[index]);
            items.RemoveAt(index);
            owner.Layout();
        }

        /// <summary>
        /// Removes and destroys every row.
        /// </summary>
        public void Clear()
        {
            foreach (GameObject go in items)
            {
                Drop(go);
            }
            items.Clear();
        }

        private void Drop(GameObject go)
        {
            if (owner.SelectedItem == go)
            {
                owner.SelectedItem = null;
            }
            if (owner.LastSelectedItem == go)
            {
                owner.LastSelectedItem = null;
            }
            go.transform.parent = null;
            Object.Destroy(go);
        }
    }
}
