// Stand-in for UnityEngine.Audio: a mixer whose snapshots can be moved to and read back.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, AudioMixerSnapshot> snapshots = new Dictionary<string, AudioMixerSnapshot>();

        public AudioMixerSnapshot CurrentSnapshot { get; internal set; }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            if (!snapshots.ContainsKey(name))
                snapshots[name] = new AudioMixerSnapshot { name = name, audioMixer = this };
            return snapshots[name];
        }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }

        public void TransitionTo(float timeToReach)
        {
            audioMixer.CurrentSnapshot = this;
        }
    }
}
