/*
 * Shakes this object for a set time: run Shake with StartCoroutine, it sets a random x and y each
 * frame, then puts the start position back.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour{

    public IEnumerator Shake (float duration, float magnitude) {
        Vector3 originPos = transform.localPosition;
 
        float elapsed = 0.0f;
 
        while (elapsed < duration) {
            float x = Random.Range (-1f, 1f) * magnitude;
            float y = Random.Range (-1f, 1f) * magnitude;
 
            transform.localPosition = new Vector3(x, y, originPos.z);
 
            elapsed += Time.deltaTime;
 
            yield return null;
        }
 
        transform.localPosition = originPos;
    }
}
