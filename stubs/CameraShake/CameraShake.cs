// Stand-in for the Camera Shake package: shakes its object's local position for a moment, then puts it back.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        private const float Duration = 0.3f;
        private const float Amount = 0.1f;

        private bool m_shaking;
        private float m_timeLeft;
        private int m_step;
        private Vector3 m_restPosition;

        public void Shake()
        {
            if (!m_shaking)
            {
                m_restPosition = transform.localPosition;
                m_shaking = true;
                m_step = 0;
            }
            m_timeLeft = Duration;
        }

        void Update()
        {
            if (!m_shaking)
            {
                return;
            }

            m_timeLeft -= Time.deltaTime;
            if (m_timeLeft <= 0f)
            {
                StopShake();
                return;
            }

            // Side to side, fading out as the time runs down.
            float strength = Amount * m_timeLeft / Duration;
            float side = (m_step % 2 == 0) ? 1f : -1f;
            m_step++;
            transform.localPosition = m_restPosition + new Vector3(side * strength, -side * strength * 0.5f, 0f);
        }

        void OnDisable()
        {
            StopShake();
        }

        private void StopShake()
        {
            if (m_shaking)
            {
                transform.localPosition = m_restPosition;
                m_shaking = false;
            }
        }
    }
}
