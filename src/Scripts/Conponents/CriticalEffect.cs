/*
 * Plays two particle systems as one effect: the word particles start where they are, the shock
 * wave is first moved and sized by the caller's values, and then lifeTime is handed to an
 * AutoRecycle component's Recycle call.
 */
using UnityEngine;

public class CriticalEffect : MonoBehaviour
{
    [SerializeField] ParticleSystem word;
    [SerializeField] ParticleSystem shockWave;

    AutoRecycle recycleComponent;

    public void PlayCriticalEffect(Vector3 shockWaveSpawnPos, float shockWaveStartSize, float lifeTime)
    {
        this.word.Play();

        this.shockWave.transform.position = shockWaveSpawnPos;
        this.shockWave.startSize = shockWaveStartSize;
        this.shockWave.Play();

        // AutoRecycle is added on the first play only and then cached, so later plays of the same
        // object reuse it instead of adding another component.
        if(this.recycleComponent == null)
        {
            this.recycleComponent = gameObject.AddComponent<AutoRecycle>();
        }
        this.recycleComponent.Recycle(lifeTime);
    }

    System.Collections.IEnumerator PlayParticles(float lifeTime)
    {
        float elapsedTime = 0;
        while(elapsedTime < lifeTime)
        {
            this.word.Simulate(elapsedTime, true, false);
            this.shockWave.Simulate(elapsedTime, true, false);

            yield return null;
            elapsedTime += Time.unscaledDeltaTime;
        }
        gameObject.Recycle();
    }
}
