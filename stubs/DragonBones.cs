/*
 * STAND-IN of the DragonBones runtime, which is not served here: an armature component that plays
 * the animations of its data file (JSON under Resources: frameRate, armature[0].animation[] with
 * name, duration in frames, playTimes (0 loops) and frame[] with duration and events[].name) in
 * time each frame, and raises FRAME_EVENT for each frame event it passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public const string FRAME_EVENT = "frameEvent";
        public string name;
    }

    public class Animation
    {
        public float timeScale = 1;
        readonly JsonElement data;
        readonly float frameRate;
        List<(float position, string name)> events = new List<(float, string)>();
        float time, duration;
        int playTimes, played;
        bool running;

        internal Animation(string file)
        {
            data = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            frameRate = data.GetProperty("frameRate").GetSingle();
        }

        //播放: playTimes -1 取数据中的次数, 0 循环
        public void Play(string animationName, int playTimes)
        {
            JsonElement playing = data.GetProperty("armature")[0].GetProperty("animation").EnumerateArray().First(a => a.GetProperty("name").GetString() == animationName);
            duration = playing.GetProperty("duration").GetSingle();
            this.playTimes = playTimes >= 0 ? playTimes : playing.TryGetProperty("playTimes", out JsonElement p) ? p.GetInt32() : 1;
            events = new List<(float, string)>();
            float position = 0;
            if (playing.TryGetProperty("frame", out JsonElement frames))
                foreach (JsonElement frame in frames.EnumerateArray())
                {
                    if (frame.TryGetProperty("events", out JsonElement list))
                        foreach (JsonElement e in list.EnumerateArray()) events.Add((position, e.GetProperty("name").GetString()));
                    position += frame.GetProperty("duration").GetSingle();
                }
            time = 0;
            played = 0;
            running = duration > 0;
        }

        //推进时间, 经过的帧事件逐个发出
        internal void Advance(float seconds, Action<string> raise)
        {
            float left = seconds * timeScale * frameRate;
            while (running && left > 0)
            {
                float step = Math.Min(left, duration - time);
                foreach ((float position, string name) in events.Where(e => e.position >= time && e.position < time + step).ToList()) raise(name);
                time += step;
                left -= step;
                if (time >= duration)
                {
                    played++;
                    if (playTimes == 0 || played < playTimes) time = 0;
                    else running = false;
                }
            }
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        //动画数据文件, Resources 下的相对路径
        public string dataFile;
        readonly List<(string type, ListenerDelegate<EventObject> listener)> listeners = new List<(string, ListenerDelegate<EventObject>)>();
        Animation current;

        public Animation animation => current ??= new Animation(Path.Combine(AppContext.BaseDirectory, "Resources", dataFile));

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener) => listeners.Add((type, listener));

        void Update()
        {
            animation.Advance(Time.deltaTime, name =>
            {
                // Listeners of any type other than FRAME_EVENT are stored but never called in this
                // stub. The DragonBones runtime also raises events such as START, COMPLETE and
                // LOOP_COMPLETE.
                foreach ((string type, ListenerDelegate<EventObject> listener) in listeners.Where(l => l.type == EventObject.FRAME_EVENT).ToList())
                    listener(type, new EventObject { name = name });
            });
        }
    }
}
