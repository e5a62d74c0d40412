using AldaRix.Drawing;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;
using UnityEngine;

namespace AldaRix.GameEngine.GoodsPack
{
    /// <summary>
    /// Goods dropped on the map, waiting to be picked up.
    /// </summary>
    public class GGoodsPack : IObject
    {
        /// <summary>
        /// World units a second at which a picked-up pack flies to its picker.
        /// </summary>
        private const float PickUpSpeed = 10f;

        private int x;
        private int y;

        public string Name { get; set; }

        public int cx
        {
            get { return x; }
            set { x = value; Place(); }
        }

        public int cy
        {
            get { return y; }
            set { y = value; Place(); }
        }

        /// <summary>
        /// The map point in pixels.
        /// </summary>
        public Point Coordinate
        {
            get { return new Point(x, y); }
            set { x = value.X; y = value.Y; Place(); }
        }

        public int GoodsID;
        public int Lucky;
        public int ExcellenceInfo;
        public int AppendPropLev;
        public int ForgeLevel;

        /// <summary>
        /// The section of the pack that takes clicks (four values).
        /// </summary>
        public int[] EfficaciousSection;

        /// <summary>
        /// Whether the goods name shows over the pack.
        /// </summary>
        public bool TextVisible;

        public GameObject The3DGameObject { get; private set; }

        public void Start()
        {
            if (The3DGameObject != null)
            {
                return;
            }
            The3DGameObject = new GameObject(Name);
            // Taps find it on the "Sprites" layer.
            The3DGameObject.layer = LayerMask.NameToLayer("Sprites");
            The3DGameObject.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
            Place();
        }

        public void ShowObject()
        {
            if (The3DGameObject != null)
            {
                The3DGameObject.SetActive(true);
            }
        }

        public void HideObject()
        {
            if (The3DGameObject != null)
            {
                The3DGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The pack flies to the sprite that picked it up and leaves the scene there.
        /// </summary>
        public void PickUpGoodsPackByAnimation(GSprite sprite)
        {
            if (The3DGameObject == null || sprite.Trans == null)
            {
                ObjectsManager.Remove(this);
                if (The3DGameObject != null)
                {
                    Object.Destroy(The3DGameObject);
                }
                return;
            }
            ObjectFly fly = The3DGameObject.AddComponent<ObjectFly>();
            fly.Owner = this;
            fly.Follow = sprite.Trans;
            fly.Speed = PickUpSpeed;
        }

        private void Place()
        {
            if (The3DGameObject != null)
            {
                The3DGameObject.transform.position = new Vector3(x / 100f, 0f, y / 100f);
            }
        }
    }
}
