/*
 * Plays steam puffs at random. A looping coroutine waits two seconds, plays one randomly chosen
 * particle source and stops it two seconds later, so each cycle takes four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SteamController : MonoBehaviour
{
    public List<ParticleSystem> steamSources;

    void Start()
    {
        StopAllCoroutines();
        StartCoroutine(EmitSteam());
    }

    public void Enable()
    {
        gameObject.Enable();
        StopAllCoroutines();
        // Deactivating the GameObject stops its coroutines, so Enable restarts the loop after
        // reactivation.
        StartCoroutine(EmitSteam());
    }

    public void Disable()
    {
        gameObject.Disable();
    }

    IEnumerator EmitSteam()
    {
        while (true)
        {
            yield return new WaitForSeconds(2);
            var randomIndex = Random.Range(0, steamSources.Count);
            steamSources[randomIndex].Play();
            
            yield return new WaitForSeconds(2);
            
            steamSources[randomIndex].Stop();
        }
    }
}
