using System;
using AldaRix.Drawing;
using AldaRix.GameEngine.Interface;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using UnityEngine;

namespace AldaRix.GameEngine.Sprite
{
    /// <summary>
    /// A sprite of the scene: the leader, another role, a monster, an NPC, a pet or a fake role.
    /// </summary>
    public class GSprite : IObject
    {
        private int x;
        private int y;
        private double vLife;
        private GActions action = GActions.Stand;
        private Quaternion rotation = Quaternion.identity;

        public GSprite()
        {
            Root = new ObjectCanvas(this);
            AnimationMgr = new SpriteAnimationMgr();
        }

        public string Name { get; set; }

        /// <summary>
        /// The map point in pixels; setting cx or cy moves the model there.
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
        /// The map point in pixels; setting it moves the model and raises CoordinateChanged.
        /// </summary>
        public Point Coordinate
        {
            get { return new Point(x, y); }
            set
            {
                x = value.X;
                y = value.Y;
                Place();
                if (CoordinateChanged != null)
                {
                    CoordinateChanged(this);
                }
            }
        }

        public event CoordinateEventHandler CoordinateChanged;

        /// <summary>
        /// Raised when the sprite's life falls to zero.
        /// </summary>
        public event EventHandler SpriteDead;

        /// <summary>
        /// The sprite's centre on the map, where effects on it are placed.
        /// </summary>
        public int CenterX
        {
            get { return x; }
        }

        public int CenterY
        {
            get { return y; }
        }

        public Point OrigCoordinate;
        public Point EnemyTarget;

        /// <summary>
        /// The grid cell the sprite was last seen on in the map grid; -1 before it is put in.
        /// </summary>
        public int OldGridX = -1;
        public int OldGridY = -1;

        public int RoleID;
        public int RoleSex;
        public int FactionID;
        public int Occupation;
        public int ExtensionID;
        public int BattleWhichSide;
        public int CurrentMagic;
        public int EquipmentBody;
        public int EquipmentWeapon;
        public int Direction;
        public int WaitingDirection;
        public int VPK;

        /// <summary>
        /// The team flag: 0 none, 1 team leader, 2 member.
        /// </summary>
        public int FlagsType;

        public GSpriteTypes SpriteType;
        public MonsterTypes MonsterType;
        public FakeRoleType FakeRoleType;
        public GPKModes PKMode;
        public GSkillMoveType SkillMoveType;
        public ExtActionTypes ExtAction;
        public NPCTaskStates TaskState;

        /// <summary>
        /// Taken off while the sprite is in a safe region (see ChangeWeaponsPosition).
        /// </summary>
        public GWeaponStates WeaponState { get; private set; }

        public bool IsInSafeRegion { get; private set; }

        /// <summary>
        /// The name of the sprite this one has locked as its target.
        /// </summary>
        public string LockObject;
        public string VFaction;
        public string VOtherName;
        public string VSName;
        public string ShowName;
        public string PKKingSpriteName;
        public string StallName;
        public string PathString;
        public string VTalk;
        public string otherGoodsList;
        public string wing;
        public string Flypet;
        public string ChengjiuFlag;
        public string JunxianFlag;
        public string LingDiWordImageURL;
        public string BattleNameImageURL;
        public string LittleVIPImageURL;
        public string JieriWordImageURL;
        public string ChuanQiJingMaiImageURL;
        public string ChanQiWuXueImageURL;
        public string HuangChengNameImageURL;

        public bool FlagsVisible;
        public bool LingDiWordVisible;
        public bool BattleNameVisible;
        public bool LittleVIPVisible;
        public bool JieriWordVisible;
        public bool ChuanQiJingMaiVisible;
        public bool ChanQiWuXueVisible;
        public bool HuangChengNameVisible;
        public bool ShadowVisible;
        public bool IsMagicMove;
        public bool IsAutoFindRoad;

        public SolidColorBrush FactionBrush;
        public SolidColorBrush OtherNameBrush;
        public SolidColorBrush SNameBrush;

        /// <summary>
        /// A tint over the sprite (poison and the like) until MaskTicks.
        /// </summary>
        public SolidColorBrush MaskBrush;
        public long MaskTicks;

        public long LastInjuredTicks;
        public long LastActionTicks;

        public double VLifeMax;
        public double LifeWidth;
        public double LifeTotalWidth;
        public double SpriteMoveSpeed;

        /// <summary>
        /// Opacity, 1 = opaque.
        /// </summary>
        public double TransparentVisible = 1.0;

        public GSprite Pet;
        public GSprite BiaoChe;

        public Vector2 LastJoyPosition;

        /// <summary>
        /// The objects hung on this sprite.
        /// </summary>
        public ObjectCanvas Root { get; private set; }

        public SpriteAnimationMgr AnimationMgr { get; private set; }

        public GameObject The3DGameObject { get; private set; }

        public Transform Trans
        {
            get { return The3DGameObject != null ? The3DGameObject.transform : null; }
        }

        /// <summary>
        /// Whether the sprite is shown.
        /// </summary>
        public bool CurrentObjectState { get; private set; }

        public Quaternion Rotation
        {
            get { return rotation; }
            set
            {
                rotation = value;
                if (Trans != null)
                {
                    Trans.rotation = value;
                }
            }
        }

        /// <summary>
        /// The facing in degrees about the vertical axis.
        /// </summary>
        public float YAngle
        {
            get { return rotation.eulerAngles.y; }
        }

        /// <summary>
        /// The life; falling to zero puts the sprite in the death pose and raises SpriteDead, rising from it stands it up.
        /// </summary>
        public double VLife
        {
            get { return vLife; }
            set
            {
                bool dies = vLife > 0 && value <= 0;
                vLife = value;
                UpdateHead();
                if (dies)
                {
                    Action = GActions.Death;
                    if (SpriteDead != null)
                    {
                        SpriteDead(this, EventArgs.Empty);
                    }
                }
                else if (value > 0 && action == GActions.Death)
                {
                    Action = GActions.Stand;
                }
            }
        }

        /// <summary>
        /// What the sprite does; a change keeps the one before in LastAction and plays the new one.
        /// A dead sprite stays in the death pose until its life comes back.
        /// </summary>
        public GActions Action
        {
            get { return action; }
            set
            {
                if (action == GActions.Death && vLife <= 0)
                {
                    return;
                }
                if (value != action)
                {
                    LastAction = action;
                    LastActionTicks = Global.GetCorrectLocalTime();
                }
                action = value;
                AnimationMgr.Play(value);
            }
        }

        public GActions LastAction { get; private set; }

        /// <summary>
        /// Makes the sprite's model at its map point; does nothing when it is there already.
        /// </summary>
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
            Trans.rotation = rotation;
            Place();
            CurrentObjectState = true;
            Root.Attach();
            UpdateHead();
        }

        /// <summary>
        /// The name plate over the sprite: its name and life.
        /// </summary>
        private void UpdateHead()
        {
            if (The3DGameObject == null)
            {
                return;
            }
            Transform head = Trans.Find("Head");
            UILabel label = head != null ? head.GetComponent<UILabel>() : new GameObject("Head").AddComponent<UILabel>();
            label.transform.parent = Trans;
            label.text = ShowName + " " + vLife + "/" + VLifeMax;
        }

        /// <summary>
        /// Moves the model by delta (local), stopping at target rather than passing it.
        /// </summary>
        public void Move3D(Vector3 delta, Vector3 target)
        {
            Vector3 to = Trans.localPosition + delta;
            Trans.localPosition = Vector3.Distance(Trans.localPosition, target) <= delta.magnitude ? target : to;
        }

        public void ShowObject()
        {
            CurrentObjectState = true;
            if (The3DGameObject != null)
            {
                The3DGameObject.SetActive(true);
            }
        }

        public void HideObject()
        {
            CurrentObjectState = false;
            if (The3DGameObject != null)
            {
                The3DGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Whether the sprite can cast now: alive and not attacking or casting already.
        /// </summary>
        public bool CanMagic()
        {
            return vLife > 0 && action != GActions.Death && action != GActions.Attack && action != GActions.Magic;
        }

        /// <summary>
        /// Ends an attack whose play is over: the sprite stands again, with the attack as its LastAction.
        /// </summary>
        public void CheckAttackAction()
        {
            if (action == GActions.Attack && AnimationMgr.IsContinuePlay(action))
            {
                Action = GActions.Stand;
            }
        }

        /// <summary>
        /// In a safe region the weapons are taken off (on the back); outside they are held.
        /// </summary>
        public void ChangeWeaponsPosition(bool inSafeRegion)
        {
            IsInSafeRegion = inSafeRegion;
            WeaponState = inSafeRegion ? GWeaponStates.TakeOff : GWeaponStates.TakeOn;
        }

        /// <summary>
        /// Plays a sound file from the sprite's model, looping or once.
        /// </summary>
        public void PlaySpriteSound(string path, bool loop)
        {
            if (The3DGameObject == null)
            {
                return;
            }
            AudioSource source = The3DGameObject.GetComponent<AudioSource>();
            if (source == null)
            {
                source = The3DGameObject.AddComponent<AudioSource>();
            }
            source.clip = Resources.Load<AudioClip>(path);
            source.loop = loop;
            source.Play();
        }

        /// <summary>
        /// The NPC's greeting, named after its NPC id.
        /// </summary>
        public void PlayNpcTalkSound()
        {
            PlaySpriteSound("Audio/NPC/" + ExtensionID + ".mp3", false);
        }

        private void Place()
        {
            if (The3DGameObject != null)
            {
                Trans.position = new Vector3(x / 100f, 0f, y / 100f);
            }
        }
    }
}
