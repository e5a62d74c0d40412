using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The story's practice controls: the skills and joystick the tutorial puts on the "other
    /// stage" in place of the real ones; a practice skill press goes to onSkillClick.
    /// </summary>
    public class StageCtrlInstance
    {
        static StageCtrlInstance instance;
        public Action<int, Action> onSkillClick;
        readonly List<int> otherSkills = new List<int>();
        bool skillSim, jokOther;

        public static StageCtrlInstance Instance
        {
            get { return instance ?? (instance = new StageCtrlInstance()); }
        }

        public void AddSkill2OtherStage(int id)
        {
            otherSkills.Add(id);
        }

        public void OpenSkillSim()
        {
            skillSim = otherSkills.Count > 0;
        }

        public void AddSkill2RealStage()
        {
            otherSkills.Clear();
            skillSim = false;
        }

        public void AddJok2OtherStage()
        {
            jokOther = true;
        }

        public void AddJok2RealStage()
        {
            jokOther = false;
        }
    }
}
