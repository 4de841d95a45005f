/*
 * MonoBehaviour whose Start and Update hooks have empty bodies, so attaching it adds no behaviour.
 */
using UnityEngine;


public class BobHeadAnimationController : MonoBehaviour {
    void Start () {
	
    }
	
    void Update () {
	
    }
}
