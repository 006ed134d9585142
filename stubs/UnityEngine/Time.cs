// Stand-in for UnityEngine's Time, Screen and RenderSettings: values the Host sets and the scripts read.
namespace UnityEngine
{
    public static class Time
    {
        // Kept in double so long runs do not drift; read as float like Unity.
        internal static double timeD, unscaledTimeD;
        internal static float deltaTimeF, unscaledDeltaTimeF, timeScaleF = 1f;
        internal static int frameCountI;

        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get { return deltaTimeF; } }
        public static float timeScale { get { return timeScaleF; } set { timeScaleF = value < 0f ? 0f : value; } }
        /// <summary>
        /// The same as time here; Unity's fixedTime moves in fixedDeltaTime steps.
        /// </summary>
        public static float fixedTime { get { return (float)timeD; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad { get { return (float)timeD; } }   // time since Host.Reset
        public static float unscaledTime { get { return (float)unscaledTimeD; } }
        public static float unscaledDeltaTime { get { return unscaledDeltaTimeF; } }
        public static int frameCount { get { return frameCountI; } }

        internal static void Reset()
        {
            timeD = unscaledTimeD = 0;
            deltaTimeF = unscaledDeltaTimeF = 0f;
            timeScaleF = 1f;
            frameCountI = 0;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here, where Unity reports the real screen size.
        /// </summary>
        internal static int widthI = 1920, heightI = 1080;
        public static int width { get { return widthI; } }
        public static int height { get { return heightI; } }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = Color.black;
        public static float ambientIntensity { get; set; } = 1f;

        internal static void Reset()
        {
            ambientLight = Color.black;
            ambientIntensity = 1f;
        }
    }
}
