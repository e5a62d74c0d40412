using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The role's guild, and the rows of the guild windows' lists.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// True when the role is in a guild (its Faction is the guild's ID).
        /// </summary>
        public static bool IsHavingBangHui()
        {
            return Data.roleData.Faction > 0;
        }

        /// <summary>
        /// A new row of the list, named, with a label Text showing the text.
        /// </summary>
        public static Transform AddListRow(Transform list, string name, string text)
        {
            GameObject row = new GameObject(name);
            row.transform.parent = list;
            GameObject label = new GameObject("Text");
            label.transform.parent = row.transform;
            label.AddComponent<UILabel>().text = text;
            return row.transform;
        }

        /// <summary>
        /// A button of the row that runs the action when it is clicked.
        /// </summary>
        public static void AddRowButton(Transform row, string name, System.Action action)
        {
            GameObject button = new GameObject(name);
            button.transform.parent = row;
            button.AddComponent<AldaRix.GameEngine.SilverLight.GButton>().MouseLeftButtonUp = delegate(object s, AldaRix.GameEngine.SilverLight.MouseEvent e)
            {
                action();
            };
        }
    }
}
