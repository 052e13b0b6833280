/*
 * Removes a dead enemy by sinking it and then recycles it to its pool. Init leaves the component
 * disabled, and StartSinking enables it and runs Sink. If the animation controller has a
 * trLocalDieRotate transform, Sink lets physics take over for sinkTime seconds; otherwise it
 * slides the object down for sinkTime seconds. StartFallingBeforeSinking hands the body to gravity
 * by turning off the NavMeshAgent and making the Rigidbody dynamic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Enemies
{
    public class EnemySinkController : EnemyController
    {
        private bool isSinking;

        private bool isFalling;

        [SerializeField]
        private float sinkTime = 2.0f;
        [SerializeField]
        private float sinkSpeed = 2.5f;

        public override void Init()
        {
            base.Init();
            isSinking = false;
            isFalling = true;
            enabled = false;
        }

        public void StartSinking()
        {
            isSinking = true;
            enabled = true;
            StartCoroutine(Sink());
        }

        public void StartFallingBeforeSinking()
        {
            Debug.Log(gameObject.name + " start falling before sinking");
            GetComponent<NavMeshAgent>().enabled = false;
            Rigidbody rb = GetComponent<Rigidbody>();
            rb.isKinematic = false;
            rb.useGravity = true;
            isFalling = true;
        }

        private IEnumerator Sink()
        {
            Rigidbody addedRigidbody = null;
            // Physics branch: hides the die-rotate object and frees the body so it can tumble. A
            // Rigidbody with mass 40 is added only when none exists, and it is remembered in
            // addedRigidbody.
            if (gameObject.GetComponent<EnemyAnimationController>().trLocalDieRotate != null)
            {
                gameObject.GetComponent<EnemyAnimationController>().trLocalDieRotate.gameObject.SetActive(false);
                Rigidbody rb = gameObject.GetComponent<Rigidbody>();
                if (rb == null)
                {
                    rb = addedRigidbody = gameObject.AddComponent<Rigidbody>();
                    rb.mass = 40;
                }
                // Any exception from these two steps is swallowed, so a missing NavMeshObstacle
                // does not stop the sinking.
                try
                {
                    rb.constraints = RigidbodyConstraints.None;
                    GetComponent<NavMeshObstacle>().enabled = false;
                }
                catch (System.Exception)
                {
                }
                yield return new WaitForSeconds(sinkTime);
            }
            else
            {
                // Translate moves in local space by default. With the defaults of 2.5 units/s for
                // 2 s the body drops about 5 units, a little more because the last frame can pass
                // sinkTime.
                float elapsedTime = 0.0f;
                while (elapsedTime <= sinkTime)
                {
                    transform.Translate(-Vector3.up * sinkSpeed * Time.deltaTime);
                    yield return null;
                    elapsedTime += Time.deltaTime;
                }
            }
            // Only a Rigidbody added by Sink is removed, so the pooled object returns with the
            // components it had before.
            if (addedRigidbody != null)
            {
                Destroy(addedRigidbody);
            }
            gameObject.Recycle();
        }
    }
}
