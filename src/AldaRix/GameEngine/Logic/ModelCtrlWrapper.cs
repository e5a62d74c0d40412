/*
 * Holds every story model in one dictionary keyed by its id string and drives them frame by frame.
 * Commands such as ModelWalk, CastSkill and ChangeAction only set a model's target, speed or
 * remaining action time and store a callback; Update then moves the model or counts the time down
 * and, when it is done, stands the model and fires that callback once. Damage goes through Hurt,
 * which clamps life at zero, reports through onHurt and calls onDead when life reaches zero.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Sprite;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The story's models in the story scene (the "bridge"): made, walked, cast, hurt and killed by
    /// id ("0" is the leader's double, other ids are enemies), each reporting back through the
    /// callbacks it was made with.
    /// </summary>
    public class ModelCtrlWrapper : MonoBehaviour
    {
        /// <summary>One story model and its callbacks.</summary>
        public class StoryModel
        {
            public GSprite sprite;
            public bool enemy;
            public Action onDead;
            public Action<int, int, int> onHurt;
            /// <summary>
            /// What this model takes from each target when it casts; 1 until SetCurDamage changes
            /// it.
            /// </summary>
            public int damage = 1;
            public Queue<string> skills = new Queue<string>();
            public List<int> equips = new List<int>();
            /// <summary>
            /// A speed above 0 means a walk is under way; actionLeft is a countdown in seconds that
            /// Update runs only while the model is not walking.
            /// </summary>
            internal Vector3 walkTo;
            internal float speed, actionLeft;
            /// <summary>
            /// Shared by walks and casts: a new walk or cast replaces a callback still waiting,
            /// which then never runs.
            /// </summary>
            internal Action onWalkEnd;
        }

        static ModelCtrlWrapper instance;
        readonly Dictionary<string, StoryModel> models = new Dictionary<string, StoryModel>();

        public static ModelCtrlWrapper Instance
        {
            // Made on first use on a new GameObject, so that its Update runs each frame.
            get { return instance != null ? instance : (instance = new GameObject("ModelCtrlWrapper").AddComponent<ModelCtrlWrapper>()); }
        }

        /// <summary>
        /// Makes model data ("0" the leader's double) at pos/rot "x,y,z"; list[0], when given, is
        /// its life.
        /// </summary>
        public void CreateRole(string data, string pos, string rot, Action onCreated, Action onDead, Action<int, int, int> onHurt, List<int> list)
        {
            GSprite leader = Global.Data.GameScene.GetLeader();
            // The "0" model copies the leader's shown name and occupation; any other id shows the
            // id itself and occupation 0.
            GSprite sprite = new GSprite { Name = "Story_" + data, ShowName = data == "0" ? leader.ShowName : data, Occupation = data == "0" ? leader.Occupation : 0 };
            // list {500} gives 500 life, full; a null or empty list gives 100.
            sprite.VLifeMax = list != null && list.Count > 0 ? list[0] : 100;
            sprite.VLife = sprite.VLifeMax;
            sprite.Start();
            sprite.Trans.position = StringUtil.StringToVec3(pos);
            sprite.Trans.eulerAngles = StringUtil.StringToVec3(rot);
            // An earlier model with the same id is destroyed and dropped first, so this one
            // replaces it.
            HideModel(data);
            models[data] = new StoryModel { sprite = sprite, enemy = data != "0", onDead = onDead, onHurt = onHurt };
            if (onCreated != null)
            {
                onCreated();
            }
        }

        public StoryModel GetDicSprite(string id)
        {
            StoryModel m;
            return models.TryGetValue(id, out m) ? m : null;
        }

        /// <summary>
        /// Walks (or runs, twice as fast) to pos "x,y,z" or to the last point of path
        /// "x,y,z_x,y,z"; walkParam is the speed, a positive time (ms) sets the speed instead.
        /// </summary>
        public void ModelWalk(string id, string pos, string walkParam, bool isRun, Action onEnd, string path, int timeMs)
        {
            StoryModel m = GetDicSprite(id);
            if (m == null)
            {
                return;
            }
            // For path "1,0,2_3,0,4" the target is "3,0,4"; the model goes there in a straight
            // line.
            m.walkTo = StringUtil.StringToVec3(string.IsNullOrEmpty(path) ? pos : path.Split('_')[path.Split('_').Length - 1]);
            float distance = Vector3.Distance(m.sprite.Trans.position, m.walkTo);
            // Distance 5 with timeMs 2000 gives 5*1000/2000 = 2.5 units a second; timeMs 0 with
            // walkParam "3" and isRun gives 6. If the speed comes out 0, Update skips the walk, so
            // onEnd runs only when an action countdown ends.
            m.speed = timeMs > 0 ? distance * 1000f / timeMs : Global.SafeConvertToInt32(walkParam) * (isRun ? 2f : 1f);
            m.onWalkEnd = onEnd;
            m.sprite.Action = GActions.Run;
        }

        public void ForceMove(string id, string pos, string rot, string seconds)
        {
            StoryModel m = GetDicSprite(id);
            if (m != null)
            {
                m.sprite.Trans.eulerAngles = StringUtil.StringToVec3(rot);
                // "1.5" becomes 1500 ms, so the time sets the speed and the walkParam "1" has no
                // effect.
                ModelWalk(id, pos, "1", false, null, null, (int)(float.Parse(seconds) * 1000));
            }
        }

        /// <summary>
        /// The caster casts (the next of its skill queue when skillId is "-1") on toId, or on every
        /// enemy when toId is empty; each target loses the caster's damage. onEnd comes when the
        /// cast is over, onSuccess at once.
        /// </summary>
        public void CastSkill(string castId, string skillId, string loop, string toId, Action onEnd, Action onSuccess = null)
        {
            StoryModel caster = GetDicSprite(castId);
            if (caster == null)
            {
                return;
            }
            if (skillId == "-1" && caster.skills.Count > 0)
            {
                // Dequeue then Enqueue rotates the queue: [a,b,c] casts a and leaves [b,c,a]. On
                // an empty queue skillId stays "-1".
                caster.skills.Enqueue(skillId = caster.skills.Dequeue());
            }
            caster.sprite.Action = GActions.Magic;
            // The loop count is counted down as seconds in Update, at least 1: "0" gives 1 second.
            caster.actionLeft = Math.Max(1, Global.SafeConvertToInt32(loop));
            caster.onWalkEnd = onEnd;
            // A copy is walked because onHurt or onDead may add or remove models.
            foreach (KeyValuePair<string, StoryModel> p in new List<KeyValuePair<string, StoryModel>>(models))
            {
                // A named toId is hit even when it is the caster or the leader's double; an empty
                // toId hits each enemy but the caster.
                if (p.Key == toId || (string.IsNullOrEmpty(toId) && p.Value.enemy && p.Value != caster))
                {
                    Hurt(p.Key, p.Value, caster.damage);
                }
            }
            if (onSuccess != null)
            {
                onSuccess();
            }
        }

        void Hurt(string id, StoryModel m, int damage)
        {
            // A dead model takes no more damage and sends no more callbacks, so onDead comes once
            // per death.
            if (m.sprite.VLife <= 0)
            {
                return;
            }
            // Life 3 hit for int.MaxValue gives a negative value, clamped to 0.
            m.sprite.VLife = Math.Max(0, m.sprite.VLife - damage);
            if (m.onHurt != null)
            {
                // onHurt gets the id as a number, the life maximum and the life left.
                m.onHurt(Global.SafeConvertToInt32(id), (int)m.sprite.VLifeMax, (int)m.sprite.VLife);
            }
            if (m.sprite.VLife <= 0 && m.onDead != null)
            {
                m.onDead();
            }
        }

        /// <summary>
        /// Model idx plays the action for loops seconds, then stands.
        /// </summary>
        public void ChangeAction(int idx, GActions act, float loops)
        {
            StoryModel m = GetDicSprite(idx.ToString());
            if (m != null)
            {
                m.sprite.Action = act;
                // loops is counted down as seconds in Update, only once the model is no longer
                // walking.
                m.actionLeft = loops;
            }
        }

        /// <summary>
        /// Every enemy dies (dropping dropId).
        /// </summary>
        public void ProcessDead(int dropId)
        {
            KillAllInbridge(dropId);
        }

        public void KillAllInbridge(int mode)
        {
            foreach (KeyValuePair<string, StoryModel> p in new List<KeyValuePair<string, StoryModel>>(models))
            {
                if (p.Value.enemy)
                {
                    // int.MaxValue takes any living enemy to 0 in one hit.
                    Hurt(p.Key, p.Value, int.MaxValue);
                }
            }
        }

        /// <summary>
        /// Enemies within effectRange (cm) of the point die.
        /// </summary>
        public void Fire(Vector3 pos, int shockDistance, int effectRange)
        {
            foreach (KeyValuePair<string, StoryModel> p in new List<KeyValuePair<string, StoryModel>>(models))
            {
                // Distance in units times 100 is set against the range in cm: 1.5 units gives 150,
                // killed when effectRange is 150 or more.
                if (p.Value.enemy && Vector3.Distance(p.Value.sprite.Trans.position, pos) * 100 <= effectRange)
                {
                    Hurt(p.Key, p.Value, int.MaxValue);
                }
            }
        }

        public int GetInBridgeEnemysCount()
        {
            int n = 0;
            foreach (StoryModel m in models.Values)
            {
                // Only living enemies count; dead ones stay in the dictionary until HideModel.
                n += m.enemy && m.sprite.VLife > 0 ? 1 : 0;
            }
            return n;
        }

        public void HideModel(string id)
        {
            StoryModel m = GetDicSprite(id);
            if (m != null)
            {
                // Removed from the dictionary before its object is destroyed, so no later loop
                // reaches it.
                models.Remove(id);
                Destroy(m.sprite.The3DGameObject);
            }
        }

        /// <summary>
        /// The leader's double takes the leader's present look (name, occupation, equipment).
        /// </summary>
        public void GetTopLevel()
        {
            StoryModel m = GetDicSprite("0");
            GSprite leader = Global.Data.GameScene.GetLeader();
            if (m != null)
            {
                m.sprite.ShowName = leader.ShowName;
                m.sprite.Occupation = leader.Occupation;
                // The stored equipment list is emptied.
                m.equips.Clear();
            }
        }

        public void create_DieModel(int id, Vector3 pos, Vector3 rot)
        {
            // Made with life 1 and then set to 0, so it is dead from the start: Hurt skips it, it
            // sends no callbacks and GetInBridgeEnemysCount leaves it out.
            CreateRole(id.ToString(), pos.x + "," + pos.y + "," + pos.z, rot.x + "," + rot.y + "," + rot.z, null, null, null, new List<int> { 1 });
            models[id.ToString()].sprite.VLife = 0;
        }

        public void StopAction(int id)
        {
            StoryModel m = GetDicSprite(id.ToString());
            if (m != null)
            {
                // With both zeroed Update never finishes the walk or action, so a stored onWalkEnd
                // is not called; it waits until the next walk or cast replaces it.
                m.speed = 0;
                m.actionLeft = 0;
                m.sprite.Action = GActions.Stand;
            }
        }

        public void StopAllEnemyInBridge()
        {
            foreach (KeyValuePair<string, StoryModel> p in models)
            {
                if (p.Value.enemy)
                {
                    // Keys are turned back into numbers because StopAction takes an int id.
                    StopAction(Global.SafeConvertToInt32(p.Key));
                }
            }
        }

        public void ChangeWeapon(int roleId, List<int> goodsIds, int param, Action onEnd)
        {
            StoryModel m = GetDicSprite(roleId.ToString());
            if (m != null)
            {
                // The caller's list itself is stored, so later changes to it show here.
                m.equips = goodsIds;
            }
            // onEnd is called at once, also for an unknown id.
            if (onEnd != null)
            {
                onEnd();
            }
        }

        public void InitSkillQueue(int modelIdx, string csvSkills)
        {
            StoryModel m = GetDicSprite(modelIdx.ToString());
            if (m != null)
            {
                // Empty entries are dropped: "a,,b" gives the queue [a,b].
                m.skills = new Queue<string>(csvSkills.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        public void SetCurDamage(int idx, int dmg)
        {
            StoryModel m = GetDicSprite(idx.ToString());
            if (m != null)
            {
                m.damage = dmg;
            }
        }

        public void SetLayer(int layer)
        {
            // Only models present now change; ones made later keep their own layer.
            foreach (StoryModel m in models.Values)
            {
                m.sprite.The3DGameObject.layer = layer;
            }
        }

        /// <summary>
        /// Walks move on; an action or walk that is over stands the model and calls its callback.
        /// </summary>
        void Update()
        {
            // A copy is walked because a callback may create or hide models.
            foreach (StoryModel m in new List<StoryModel>(models.Values))
            {
                bool done = false;
                if (m.speed > 0)
                {
                    m.sprite.Trans.position = Vector3.MoveTowards(m.sprite.Trans.position, m.walkTo, m.speed * Time.deltaTime);
                    // MoveTowards lands on the target exactly once it is within one step, so the
                    // equality check ends the walk.
                    done = m.sprite.Trans.position == m.walkTo;
                    m.speed = done ? 0 : m.speed;
                }
                else if (m.actionLeft > 0)
                {
                    m.actionLeft -= Time.deltaTime;
                    done = m.actionLeft <= 0;
                }
                if (done)
                {
                    m.sprite.Action = GActions.Stand;
                    Action end = m.onWalkEnd;
                    // Cleared before the call, so a callback that starts a new walk or cast keeps
                    // the callback it sets.
                    m.onWalkEnd = null;
                    if (end != null)
                    {
                        end();
                    }
                }
            }
        }
    }
}
