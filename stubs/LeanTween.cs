// Stand-in for the LeanTween tweening library: moveLocalX only. The tween is a component on the
// moved object that slides its local x to the target over the given time.
using System;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    float fromX, toX, duration, elapsed;

    public static void moveLocalX(GameObject gameObject, float to, float time)
    {
        var tween = gameObject.AddComponent<LeanTween>();
        tween.fromX = gameObject.transform.localPosition.x;
        tween.toX = to;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 position = transform.localPosition;
        position.x = fromX + (toX - fromX) * Math.Min(1, elapsed / duration);
        transform.localPosition = position;
        if (elapsed + 1e-4f >= duration) Destroy(this);
    }
}
