using UnityEngine;

namespace AldaRix.GameEngine.SilverLight
{
    /// <summary>
    /// A list of parts, one row each, ItemHeight apart from the top down. A click on a row selects
    /// it; SelectionChanged is raised (sender the list) with the new and the last selected row.
    /// </summary>
    public class ListBox : MonoBehaviour
    {
        public float ItemHeight = 50f;
        public MouseLeftButtonUpEventHandler SelectionChanged;
        [System.NonSerialized] public GameObject SelectedItem;
        [System.NonSerialized] public GameObject LastSelectedItem;
        private ObservableCollection itemsSource;

        public ObservableCollection ItemsSource
        {
            get { return itemsSource ?? (itemsSource = new ObservableCollection(this)); }
        }

        /// <summary>
        /// The row of the selected item, -1 when none; setting it selects that row.
        /// </summary>
        public int SelectedIndex
        {
            get { return ItemsSource.IndexOf(SelectedItem); }
            set { Select(value >= 0 && value < ItemsSource.Count ? ItemsSource[value] : null); }
        }

        public int Length()
        {
            return ItemsSource.Count;
        }

        /// <summary>
        /// Removes and destroys every row.
        /// </summary>
        public void Clear()
        {
            ItemsSource.Clear();
        }

        public GameObject getChildAt(int index)
        {
            return ItemsSource[index];
        }

        internal void Select(GameObject item)
        {
            LastSelectedItem = SelectedItem;
            SelectedItem = item;
            if (null != SelectionChanged)
            {
                SelectionChanged(this, new MouseEvent());
            }
        }

        /// <summary>
        /// Puts the rows in their places, the first at the top.
        /// </summary>
        internal void Layout()
        {
            for (int i = 0; i < ItemsSource.Count; i++)
            {
                Transform t = ItemsSource[i].transform;
                t.localPosition = new Vector3(0f, -i * ItemHeight, t.localPosition.z);
            }
        }
    }
}
