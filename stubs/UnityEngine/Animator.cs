// Stand-in for UnityEngine's Animator, AnimatorStateInfo and StateMachineBehaviour. Triggers and bools are
// recorded; Play(state) enters the state and calls the StateMachineBehaviours the host added for it.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return stateName != null && stateName == name; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        AnimatorStateInfo current;

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }

        /// <summary>
        /// Enters the state and calls OnStateEnter at once, whereas Unity switches state and sends
        /// OnStateEnter on the Animator's next update.
        /// </summary>
        public void Play(string stateName)
        {
            current = new AnimatorStateInfo { stateName = stateName };
            List<StateMachineBehaviour> list;
            if (!behaviours.TryGetValue(stateName, out list)) return;
            foreach (var b in list.ToArray()) b.OnStateEnter(this, current, 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }
        /// <summary>
        /// Returns the current state, whereas Unity describes a running transition's target and
        /// returns an empty info otherwise.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return current; }

        // Host part: what the controller asset would attach to a state.
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            List<StateMachineBehaviour> list;
            if (!behaviours.TryGetValue(stateName, out list)) behaviours[stateName] = list = new List<StateMachineBehaviour>();
            list.Add(behaviour);
        }
    }
}
