/*
 * Measures the real frame rate over intervals of about 1.5 seconds and feeds a smoothed value back
 * into Application.targetFrameRate, capped at FPS, so the target drifts down when the device can't
 * keep up. In Debug or Alpha test builds it also draws the last measured rate at the top right,
 * colored green, yellow or red by threshold.
 */
using FrameWork;
using UnityEngine;

namespace DevelopTool
{
    public class FPSControllor : MonoSingleton<FPSControllor>
    {
        /// <summary>
        /// Upper bound for the target frame rate, and also the first target set in Start.
        /// </summary>
        public static int FPS = 35;//想要的FPS
        private bool showFPS;
        private float updateInterval = 1.5f;
        private float lastInterval;//上一次统计帧率的时间
        private int frames = 0;
        private float fps;
        private float lastFPS = 0;
        private GUIStyle bb = new GUIStyle();
        void Start()
        {
            showFPS = (Define.VERSION_TYPE == VersionType.Debug || Define.VERSION_TYPE == VersionType.Alpha) && Define.IsTest;
            bb.normal.background = null;
            // Font scales with screen height, e.g. 1080 px gives size 36.
            bb.fontSize = Screen.height / 30;
            bb.alignment = TextAnchor.UpperRight;
            lastInterval = Time.realtimeSinceStartup;
            frames = 0;
            lastFPS = Application.targetFrameRate = FPS;
        }

        /// <summary>
        /// Assigns only when the value differs from the current target.
        /// </summary>
        void FPSChange(int changing)
        {
            if (Application.targetFrameRate != changing)
            {
                Application.targetFrameRate = changing;
            }
        }

        void OnGUI()
        {
            if (showFPS)
            {
                if (fps > 24)
                {
                    bb.normal.textColor = Color.green;
                }
                else if (fps > 10)
                {
                    bb.normal.textColor = Color.yellow;
                }
                else
                {
                    bb.normal.textColor = Color.red;
                }

                GUILayout.Label(string.Format("FPS:{0:F3}", fps), bb, GUILayout.Width(Screen.width));
            }
        }

        void Update()
        {
            ++frames;
            float timeNow = Time.realtimeSinceStartup;
            if (timeNow > lastInterval + updateInterval)
            {
                fps = (frames / (timeNow - lastInterval));//平均值
                frames = 0;
                lastInterval = timeNow;
                // Moves the target one sixteenth of the way toward the measured rate, adds a small
                // upward bias, then clamps it to [0, FPS]. With lastFPS 35 and fps 20: (525 + 20 +
                // 4) / 16 = 34.31, so the new target is 34.
                lastFPS = Mathf.Clamp((lastFPS * 15 + fps + 4) / 16, 0, FPS);

                FPSChange((int)lastFPS);
            }
        }
    }
}
