// Stand-in for the ProCamera2D camera plug-in: the camera follows its target transform, kept inside
// the numeric boundaries on the same object, and a shake offsets and rolls it for the shake's duration.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public Transform target;

        public void MoveCameraInstantlyToPosition(Vector2 position) { place(position.x, position.y); }

        public void Move(float deltaTime = 0f)
        {
            if (target != null) place(target.position.x, target.position.y);
        }

        void place(float x, float y)
        {
            ProCamera2DNumericBoundaries boundaries = GetComponent<ProCamera2DNumericBoundaries>();
            if (boundaries != null)
            {
                x = Mathf.Clamp(x, boundaries.LeftBoundary + Screen.width / 2, boundaries.RightBoundary - Screen.width / 2);
                y = Mathf.Clamp(y, boundaries.BottomBoundary + Screen.height / 2, boundaries.TopBoundary - Screen.height / 2);
            }
            ProCamera2DShake shake = GetComponent<ProCamera2DShake>();
            Vector2 offset = shake != null ? shake.offset : Vector2.zero;
            transform.position = new Vector3(x + offset.x, y + offset.y, transform.position.z);
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public float TopBoundary;
        public float BottomBoundary;
        public float LeftBoundary;
        public float RightBoundary;
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public Vector2 offset;
        private Vector2 strength;
        private Vector3 rotation;
        private float duration;
        private float timeLeft;
        private bool ignoreTimeScale;

        /// <summary>The stand-in knows one preset: a half-second shake of strength 10.</summary>
        public void ShakeUsingPreset(string presetName)
        {
            // Every preset name gives this same shake, where the plug-in's ShakeUsingPreset looks
            // up the settings of the named preset.
            Shake(0.5f, new Vector2(10f, 10f), 10, 0.1f, -1f, Vector3.zero, 0.1f, false);
        }

        /// <summary>
        /// Only duration, strength, rotation.z and ignoreTimeScale shape the shake here; vibrato,
        /// randomness, initialAngle and smoothness, which the plug-in applies, are not read.
        /// </summary>
        public void Shake(float duration, Vector2 strength, int vibrato, float randomness, float initialAngle,
            Vector3 rotation, float smoothness, bool ignoreTimeScale)
        {
            this.duration = timeLeft = duration;
            this.strength = strength;
            this.rotation = rotation;
            this.ignoreTimeScale = ignoreTimeScale;
        }

        void Update()
        {
            if (timeLeft <= 0)
            {
                offset = Vector2.zero;
                if (duration > 0) transform.localEulerAngles = Vector3.zero;
                duration = 0;
                return;
            }
            timeLeft -= ignoreTimeScale ? Engine.FrameTime : Time.deltaTime;
            float fade = Mathf.Max(0, timeLeft) / duration;
            offset = new Vector2(Random.Range(-strength.x, strength.x) * fade, Random.Range(-strength.y, strength.y) * fade);
            transform.localEulerAngles = new Vector3(0, 0, Random.Range(-rotation.z, rotation.z) * fade);
        }
    }
}
