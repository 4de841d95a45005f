/*
 * Plays a feedback effect. PlaySound starts a child particle system if one exists, plays the clip
 * through the SoundManager singleton, then sets the shake values. Update moves the ShakePanel
 * object to random points within shake_intensity of its recorded position, lowering the intensity
 * from 0.03 by 0.003 per frame, so the shake lasts about ten frames.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class AchievementBehaviour : MonoBehaviour
    {
        public bool shakeBackground = true;
        public AudioClip sound;

        private GameObject _shakingObject;
        private Vector3 originPosition;
        private float shake_decay;
        private float shake_intensity;

        public void PlaySound()
        {
            ShowParticle();
            
            Framework.MonoSingleton<Framework.SoundManager>.Instance.Play(sound);
            
            Shake();
        }

        void Awake()
        {
            // Requires an object tagged ShakePanel when Awake runs, because Update dereferences it
            // every frame.
            _shakingObject = GameObject.FindGameObjectWithTag("ShakePanel");
        }
        
        void Update()
        {
            if (shake_intensity > 0)
            {
                _shakingObject.transform.position =
                    originPosition + Random.insideUnitSphere * shake_intensity;
                shake_intensity -= shake_decay;
            }
            else
            {
                // This runs on every idle frame, so the panel's local position stays pinned at
                // zero even though the shake origin is recorded in world space.
                _shakingObject.transform.localPosition = Vector3.zero;
            }
        }

        private void Shake()
        {
            if (shakeBackground)
            {
                originPosition = _shakingObject.transform.position;
                shake_intensity = 0.03f;
                shake_decay = 0.003f;
            }
        }

        private void ShowParticle()
        {
            var particles = gameObject.GetComponentInChildren<ParticleSystem>();
            if (particles != null)
            {
                particles.Play();
            }
        }

    }
}
