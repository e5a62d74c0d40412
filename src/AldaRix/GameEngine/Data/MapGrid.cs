using System.Collections.Generic;
using AldaRix.GameEngine.Interface;

namespace AldaRix.GameEngine.Data
{
    /// <summary>
    /// Which objects stand on which grid cell of a map.
    /// </summary>
    public class MapGrid
    {
        private readonly int gridSizeX;
        private readonly int gridSizeY;
        private readonly Dictionary<(int, int), List<IObject>> cells = new Dictionary<(int, int), List<IObject>>();

        public MapGrid(int gridSizeX, int gridSizeY)
        {
            this.gridSizeX = gridSizeX;
            this.gridSizeY = gridSizeY;
        }

        /// <summary>
        /// Moves an object between the cells of two pixel points; an old point of (-1, -1) puts it in.
        /// </summary>
        public void MoveObject(int oldX, int oldY, int newX, int newY, IObject obj)
        {
            MoveObjectEx(oldX < 0 ? -1 : oldX / gridSizeX, oldY < 0 ? -1 : oldY / gridSizeY,
                newX < 0 ? -1 : newX / gridSizeX, newY < 0 ? -1 : newY / gridSizeY, obj);
        }

        /// <summary>
        /// Moves an object between two grid cells; a negative old cell puts it in, a negative new cell takes it out.
        /// </summary>
        public void MoveObjectEx(int oldGridX, int oldGridY, int newGridX, int newGridY, IObject obj)
        {
            List<IObject> list;
            if (oldGridX >= 0 && oldGridY >= 0 && cells.TryGetValue((oldGridX, oldGridY), out list))
            {
                list.Remove(obj);
            }
            if (newGridX >= 0 && newGridY >= 0)
            {
                if (!cells.TryGetValue((newGridX, newGridY), out list))
                {
                    list = new List<IObject>();
                    cells[(newGridX, newGridY)] = list;
                }
                list.Add(obj);
            }
        }
    }
}
