// Stand-in for DragonBones (the skeletal animation runtime, Unity edition): an armature component plays a
// named animation over frames and raises "complete" to its listeners when its plays are done. Animation
// data is not loaded, so each play lasts PlayDuration seconds; nothing is drawn.
// (The project's own src/DragonBones/DragonBonesDefines.cs holds DragonBones' enums and interfaces.)
using System;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        private string playing;
        private int playTimes;
        private float playedTime;
        private Action<string, EventObject> onComplete;

        public Animation animation
        {
            // A new Animation each read here; DragonBones gives the armature's one Animation.
            get { return new Animation(this); }
        }

        // The animation playing (or played last).
        public string animationName
        {
            get { return playing; }
        }

        // Only "complete" is ever raised here.
        public void AddEventListener(string type, Action<string, EventObject> listener)
        {
            if (type == EventObject.COMPLETE)
                onComplete += listener;
        }

        internal void Play(string animationName, int playTimes)
        {
            playing = animationName;
            this.playTimes = playTimes;
            playedTime = 0f;
        }

        private void Update()
        {
            if (playTimes <= 0)
                return;
            playedTime += Time.deltaTime;
            if (playedTime < Animation.PlayDuration * playTimes)
                return;
            playTimes = 0;
            // The data of an armature is named like the object that shows it.
            Armature armature = new Armature { armatureData = new ArmatureData { name = name, parent = new DragonBonesData { name = name } } };
            onComplete?.Invoke(EventObject.COMPLETE, new EventObject { type = EventObject.COMPLETE, armature = armature, animationState = new AnimationState { name = playing } });
        }
    }

    public class Animation
    {
        public const float PlayDuration = 1f;

        private readonly UnityArmatureComponent component;

        internal Animation(UnityArmatureComponent component)
        {
            this.component = component;
        }

        // playTimes: n > 0 plays n times, then completes; 0 loops; -1 (the data's own count, unknown here) loops.
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            // A null name is stored here; DragonBones plays the default animation instead.
            component.Play(animationName, playTimes);
            return new AnimationState { name = animationName };
        }
    }

    public class AnimationState
    {
        public string name;
    }

    public class EventObject
    {
        public const string COMPLETE = "complete";

        public string type;
        public Armature armature;
        public AnimationState animationState;
    }

    public class Armature
    {
        public ArmatureData armatureData;
    }

    public class ArmatureData
    {
        public string name;
        public DragonBonesData parent;
    }

    public class DragonBonesData
    {
        public string name;
    }

    // Named by DragonBonesDefines.cs (IAnimateble.clock); here each armature advances in its component's Update.
    public class WorldClock
    {
    }
}
