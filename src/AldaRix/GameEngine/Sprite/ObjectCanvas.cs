using System.Collections.Generic;
using AldaRix.GameEngine.Interface;
using UnityEngine;

namespace AldaRix.GameEngine.Sprite
{
    /// <summary>
    /// The objects hung on a sprite (lock markers, buff and hit effects): their models are children of its model.
    /// </summary>
    public class ObjectCanvas
    {
        private readonly GSprite owner;
        private readonly List<IObject> children = new List<IObject>();

        public ObjectCanvas(GSprite owner)
        {
            this.owner = owner;
            Children = new ChildCollection(this);
        }

        public ChildCollection Children { get; private set; }

        /// <summary>
        /// The hung object of that name whose model is still there; null when there is none.
        /// </summary>
        public IObject FindName(string name)
        {
            children.RemoveAll(obj => obj.The3DGameObject == null);
            return children.Find(obj => obj.Name == name);
        }

        /// <summary>
        /// Puts the models of the hung objects on the sprite's model, as its children at its feet, keeping their local turn.
        /// </summary>
        internal void Attach()
        {
            if (owner.Trans == null)
            {
                return;
            }
            foreach (IObject obj in children)
            {
                if (obj.The3DGameObject != null && obj.The3DGameObject.transform.parent != owner.Trans)
                {
                    obj.The3DGameObject.transform.SetParent(owner.Trans, false);
                    obj.The3DGameObject.transform.localPosition = Vector3.zero;
                }
            }
        }

        public class ChildCollection
        {
            private readonly ObjectCanvas canvas;

            internal ChildCollection(ObjectCanvas canvas)
            {
                this.canvas = canvas;
            }

            public void Add(IObject obj)
            {
                canvas.children.Add(obj);
                canvas.Attach();
            }
        }
    }
}
