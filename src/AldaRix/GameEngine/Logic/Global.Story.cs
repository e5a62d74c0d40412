using System.Linq;
using System.Xml.Linq;
using Server.Utils;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Dramas: their config (Config/Drama.xml), the camera they are seen through, and web paths.
    /// </summary>
    public static partial class Global
    {
        private static Camera dramaCamera;

        /// <summary>
        /// The drama's camera, made (switched off) on first use.
        /// </summary>
        public static Camera DramaCamera
        {
            get
            {
                if (null == dramaCamera)
                {
                    GameObject go = new GameObject("DramaCamera");
                    dramaCamera = go.AddComponent<Camera>();
                    go.SetActive(false);
                }
                return dramaCamera;
            }
        }

        public static XElement GetDramaItemByID(int id)
        {
            XElement xml = GetGameResXml("Config/Drama.xml");
            return null == xml ? null : xml.Elements("Drama").FirstOrDefault(d => (int)d.Attribute("ID") == id);
        }

        /// <summary>
        /// The id of the drama that the game event (Mode) plays at its parameter (Time); -1 = none.
        /// </summary>
        public static int GetDramaItemByMode(int mode, int timeParameters)
        {
            XElement xml = GetGameResXml("Config/Drama.xml");
            XElement item = null == xml ? null : xml.Elements("Drama").FirstOrDefault(d => (int)d.Attribute("Mode") == mode && (int)d.Attribute("Time") == timeParameters);
            return null == item ? -1 : (int)item.Attribute("ID");
        }
    }
}
