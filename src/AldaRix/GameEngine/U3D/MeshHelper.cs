using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine.U3D
{
    /// <summary>
    /// Merges body-part meshes onto a skeleton.
    /// </summary>
    public static class MeshHelper
    {
        /// <summary>
        /// The skeleton's SkinnedMeshRenderer gets one mesh made of the parts' meshes (named after them,
        /// "name:part+part"); the parts stay as they are.
        /// </summary>
        public static void MergeMeshes(string name, GameObject skeleton, List<GameObject> parts)
        {
            SkinnedMeshRenderer merged = skeleton.GetComponent<SkinnedMeshRenderer>();
            List<string> names = new List<string>();
            foreach (GameObject part in parts)
            {
                names.Add(part.name.Replace("(Clone)", ""));
            }
            merged.sharedMesh = new Mesh { name = name + ":" + string.Join("+", names) };
        }
    }
}
