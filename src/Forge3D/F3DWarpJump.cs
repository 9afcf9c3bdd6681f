using System;
using System.Collections.Generic;
using MEC;
using UnityEngine;

namespace Forge3D
{
    /// <summary>
    /// A warp effect that carries Ship from ShipJumpStartPoint to ShipJumpEndPoint over WarpTime.
    /// The ship is InWarp meanwhile (its logical position is already the end point); a warp-in
    /// (isWarpIn) gives it back to Battle on arrival, a warp-out leaves it InWarp until the next
    /// warp-in. The arrival callback runs once, then the effect goes back to its pool.
    /// </summary>
    public class F3DWarpJump : MonoBehaviour, IFastPoolItem
    {
        public bool isWarpIn = true;
        public float WarpTime = 1f;
        public AudioSampleDescriptor JumpSFX;
        public float SFXDelay;

        [HideInInspector]
        public ShipRoot Ship;
        [HideInInspector]
        public Vector3 ShipJumpStartPoint;
        [HideInInspector]
        public Vector3 ShipJumpEndPoint;

        private bool arrived;
        private FastPool itsPool;

        public void StartWarp(Action onArrive)
        {
            arrived = false;
            Ship.WarpInPosition = ShipJumpEndPoint;
            Ship.SetState(ShipRoot.ShipStates.InWarp);
            Ship.transform.position = ShipJumpStartPoint;
            Timing.RunCoroutine(Warp(onArrive));
        }

        private IEnumerator<float> Warp(Action onArrive)
        {
            ShipRoot ship = Ship;
            Vector3 from = ShipJumpStartPoint;
            Vector3 to = ShipJumpEndPoint;
            float time = 0f;

            while (time < WarpTime)
            {
                yield return Timing.WaitForOneFrame;
                // A newer warp of the same ship (it died and was spawned again) takes over.
                if (ship.WarpInPosition != to)
                {
                    Finish();
                    yield break;
                }
                time += Time.deltaTime;
                ship.transform.position = Vector3.Lerp(from, to, Mathf.SmoothStep(0f, 1f, time / WarpTime));
            }

            ship.transform.position = to;
            if (isWarpIn)
            {
                ship.SetState(ShipRoot.ShipStates.Battle);
            }

            if (onArrive != null)
            {
                onArrive();
            }
            Finish();
        }

        private void Finish()
        {
            arrived = true;
            itsPool.FastDestroy(gameObject);
        }

        /// <summary>
        /// Ends when the ship has arrived.
        /// </summary>
        public IEnumerator<float> CheckArrive()
        {
            while (!arrived)
            {
                yield return Timing.WaitForOneFrame;
            }
        }

        /// <summary>
        /// Plays the jump sound at the effect, SFXDelay seconds after the call.
        /// </summary>
        public IEnumerator<float> PlaySFX()
        {
            Vector3 pos = transform.position;
            if (SFXDelay > 0f)
            {
                yield return Timing.WaitForSeconds(SFXDelay);
            }
            if (JumpSFX != null && JumpSFX.Clip != null)
            {
                AudioManager.Instance.PlayJumps(JumpSFX, pos);
            }
        }

        public void OnFastInstantiate(FastPool pool)
        {
            itsPool = pool;
            arrived = false;
        }

        public void OnFastDestroy()
        {
            Ship = null;
        }
    }
}
