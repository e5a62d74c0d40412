using System;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using UnityEngine;

namespace AldaRix.GameEngine.Decoration
{
    /// <summary>
    /// An effect in the scene (lock marker, buff, hit or story effect), on the map or hung on a sprite.
    /// </summary>
    public class GDecoration : IObject
    {
        private int x;
        private int y;

        private string name;

        /// <summary>
        /// Its name, also its model's.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                if (The3DGameObject != null)
                {
                    The3DGameObject.name = value;
                }
            }
        }

        /// <summary>
        /// The map point in pixels; setting it moves the model there.
        /// </summary>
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
        /// When the effect ends, in the ticks of Global.GetCorrectLocalTime (ms); 0 = never.
        /// </summary>
        public long LifeTicks;

        /// <summary>
        /// 1 = hung on the sprite (moves with it), else left on the map where it was made.
        /// </summary>
        public int HangPos;

        public GameObject The3DGameObject { get; private set; }

        public DecorationDestroyNotifyHandler DecorationDestroyNotify;

        /// <summary>
        /// Called when the effect's life is over (a story effect plays again from it).
        /// </summary>
        public Action PlayEnd;

        /// <summary>
        /// The scene point in hundredths of a unit; sets the map point and the model's height.
        /// </summary>
        public Vector3 Position3D
        {
            set
            {
                x = (int)value.x;
                y = (int)value.z;
                Place();
                if (The3DGameObject != null)
                {
                    The3DGameObject.transform.position = value / 100f;
                }
            }
        }

        public void Start()
        {
            if (The3DGameObject != null)
            {
                return;
            }
            The3DGameObject = new GameObject(Name);
            The3DGameObject.AddComponent<DecorationEnd>().Owner = this;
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
        /// Flies the effect to a world point at speed units a second; there it leaves the scene.
        /// </summary>
        /// <summary>
        /// Takes the decoration off the scene; its model goes.
        /// </summary>
        public void Destroy()
        {
            Global.RemoveObject(this, true);
        }

        public void AddFly(Vector3 target, float speed)
        {
            ObjectFly fly = The3DGameObject.AddComponent<ObjectFly>();
            fly.Owner = this;
            fly.Target = target;
            fly.Speed = speed;
        }

        private void Place()
        {
            if (The3DGameObject != null)
            {
                The3DGameObject.transform.position = new Vector3(x / 100f, 0f, y / 100f);
            }
        }

        /// <summary>
        /// Raises DecorationDestroyNotify when the decoration's model is destroyed.
        /// </summary>
        private class DecorationEnd : MonoBehaviour
        {
            internal GDecoration Owner;

            /// <summary>
            /// A decoration with a life ends when it is over.
            /// </summary>
            private void Update()
            {
                if (Owner.LifeTicks > 0 && Global.GetCorrectLocalTime() >= Owner.LifeTicks)
                {
                    ObjectsManager.Remove(Owner);
                    Destroy(gameObject);
                    if (Owner.PlayEnd != null)
                    {
                        Owner.PlayEnd();
                    }
                }
            }

            private void OnDestroy()
            {
                if (Owner.DecorationDestroyNotify != null)
                {
                    Owner.DecorationDestroyNotify(Owner, EventArgs.Empty);
                }
            }
        }
    }
}
